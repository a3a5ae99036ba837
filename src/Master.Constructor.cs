/*
 * Gives the partial Master class an empty public parameterless constructor.
 */
using System.Data.Linq;
using System.Data.SqlClient;

namespace telraria
{
    public partial class Master
    {
        public Master()
        {
        }
    }
}
