/*
 * Shows the HTML-encoded "txtb" form value after "getting: " in Label1 on every load.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;

namespace telraria
{
    public partial class Test_dynatable2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Label1.Text = "getting: " + String.Format("{0}", HttpUtility.HtmlEncode(Request.Form["txtb"]));
        }
    }
}
