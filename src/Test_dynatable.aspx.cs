/*
 * Fills a text box with every village name from the database joined by "|" on each load, and
 * writes HTML-encoded request values into Label1 on button clicks. Button2_Click goes through
 * disp2, which reads the posted "example-select" field. SetDropDown expects items with Text and
 * Value properties, the shape GetVillagesForDropDown builds.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

namespace telraria
{
    public partial class Test_dynatable : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            jsvill.Text = getJSvillages();
        }

        private void SetDropDown(System.Web.UI.HtmlControls.HtmlSelect list, IQueryable source)
        {
            list.DataSource = source;
            list.DataTextField = "Text";
            list.DataValueField = "Value";
            list.DataBind();
        }

        private string getJSvillages()
        {
            string holder = "";
            DataFenberaDataContext dbFenbera = new DataFenberaDataContext();
            var query = from v in dbFenbera.VILLAGEs
                        select new { Name = v.Name};
            // Each name is followed by a separator, so villages A and B give "A|B|", and no
            // villages give "".
            foreach (var v in query)
                holder = holder + v.Name + "|";

            return holder; 
        }

        private IQueryable GetVillagesForDropDown()
        {
            DataFenberaDataContext dbFenbera = new DataFenberaDataContext();
            var query = from v in dbFenbera.VILLAGEs
                        select new
                            {
                                Text = v.Name,
                                Value = v.Name
                            };
            return query.OrderBy(x => x.Text);
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Label1.Text = HttpUtility.HtmlEncode(Request["txt1"]) + " " + HttpUtility.HtmlEncode(Request["country"]);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            disp2();
        }

        private void disp()
        {
            string[] entries;
            string[] cent;
            entries = Request["txt"].Split(',');
            cent = Request["country"].Split(',');
            // Length and Count() report the same number, so three entries show "3 & 3".
            Label1.Text = entries.Length + " & " + entries.Count();
            for (int i = 0; i <= entries.Length - 1; i++)
            {
                // cent is read at the same index i, so "country" needs at least as many
                // comma-separated parts as "txt".
                Label1.Text += "* " + HttpUtility.HtmlEncode(entries[i]) + " " + HttpUtility.HtmlEncode(cent[i]) + "<br/>";
            }
        }

        private void disp2()
        {
            // The ?? "" keeps Split off a null when the field is absent, and splitting "" yields
            // one empty element, so entries[0] always exists.
            string[] entries = (Page.Request.Form["example-select"] ?? "").Split(',');
            // Only the first value is appended, so "a,b" adds "* a<br/>" to what Label1 already
            // holds.
            Label1.Text = Label1.Text + "* " + HttpUtility.HtmlEncode(entries[0]) + "<br/>";
        }
    }//end of class
}// end of namespace
