/*
 * Looks up a user's access level in the SECURITY table and fills DropDownLists from queries that
 * return Text/Value pairs. The village and project queries use each name as both text and value,
 * sorted by text. SetDropDown binds such a query, and SetDropDownReloaded rebuilds a list with a
 * leading "0" entry before binding one the same way.
 */
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Web;

namespace telraria
{
    public partial class Master
    {
        private bool compstatus;

        public int GetAccessLevel(string username)
        {
            DataFenberaDataContext context = new DataFenberaDataContext();

            // A null or empty name returns -1 without running the query.
            if (username == "" || username == null)
            {
                return -1;
            }

            var query = (from x in context.SECURITies
                         where
                             x.Username == username
                         select new
                         {
                             accesslevel = x.AccessLevel
                         });

            // Returns the level of the first matching row only; if no user matches, the loop never
            // runs and -1 comes back.
            foreach (var item in query)
            {
                return item.accesslevel;
            }
            return -1;
        }

        public void SetDropDown(DropDownList ddl, System.Linq.IQueryable source)
        {
            ddl.AppendDataBoundItems = true;    //the blank item isnt overwritten
            ddl.DataSource = source;
            // Each item in the source must expose properties named Text and Value, as the village
            // and project queries below do.
            ddl.DataTextField = "Text";
            ddl.DataValueField = "Value";
            ddl.DataBind();
        }

        public void SetDropDownReloaded(DropDownList ddl, string FirstValue, System.Linq.IQueryable source)
        {
            // The choice is saved before Items.Clear, which drops it, and restored by value once
            // the new items are in. It only lands if it equals "0" or a name in the new source;
            // otherwise the default entry stays chosen.
            string selectedValue = ddl.SelectedValue;
            ddl.DataSource = null;
            ddl.Items.Clear();

            DataSet ds = new DataSet();
            DataRow row;
            DataTable table = new DataTable();
            table.Columns.Add("Value");
            table.Columns.Add("Text");
            row = table.NewRow();
            row[0] = "0";
            row[1] = FirstValue;
            table.Rows.Add(row);

            ds.Tables.Add(table);
            ddl.DataSource = ds;
            ddl.DataTextField = "Text";
            ddl.DataValueField = "Value";
            ddl.DataBind();

            // Because SetDropDown turns on AppendDataBoundItems, the source rows are added after
            // the "0" entry rather than replacing it.
            SetDropDown(ddl, source);
            ddl.SelectedValue = ddl.Items.FindByValue(selectedValue) != null ? selectedValue : "0";
        }

        public System.Linq.IQueryable GetVillagesForDropDown()
        {
            DataFenberaDataContext context = new DataFenberaDataContext();

            // The query is not run here; it runs when DataBind enumerates it.
            return
                from v in context.VILLAGEs
                select new
                {
                    Text = v.Name,
                    Value = v.Name
                }
                into x
                orderby x.Text
                select x;
        }

        public System.Linq.IQueryable GetProjectsForDropDown()
        {
            DataFenberaDataContext context = new DataFenberaDataContext();

            return
                from p in context.PROJECTs
                select new
                {
                    Text = p.Name,
                    Value = p.Name
                }
                into x
                orderby x.Text
                select x;
        }
    }
}
