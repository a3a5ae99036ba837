/*
 * Shows one claimer at a time from HHCLAIMERs and lets the user step through them, turn the shown
 * claimer into a PDF, or open a status window for them. The offset pos lives in view state. Each
 * navigation step fetches the row at pos with Skip/Take, shows it through Master.DisplayInfo and
 * stores its IDnumber in the hidden txtId, which the PDF and status handlers read. Master access
 * levels gate both actions.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Timers;

using System.Data.SqlClient;
using System.Linq;


namespace telraria
{
    public class RepClaimerAll : System.Web.UI.Page
    {
        // The position is kept in the page's view state, so each user browses on his own.
        int pos { get { return ViewState["pos"] == null ? 0 : (int)ViewState["pos"]; } set { ViewState["pos"] = value; } }
        protected System.Web.UI.WebControls.Table tbldownload;
        protected System.Web.UI.WebControls.Button cmddownload;
        protected System.Web.UI.WebControls.Label lbldownload;
        protected System.Web.UI.WebControls.TextBox txtId;
        protected System.Web.UI.WebControls.Label lblView;
        protected System.Web.UI.WebControls.LinkButton updateGPSstatus;
        protected System.Web.UI.WebControls.Button btnprev;
        protected System.Web.UI.WebControls.Button btnnext;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            { Response.Redirect("~/Default.aspx"); }


            // txtId is never rendered, so the current ID reaches later postbacks through view
            // state. cmddownload is hidden here first, and the handlers that show a record turn it
            // back on later in the same request.
            txtId.Visible = false;
            cmddownload.Visible = false;
            if (!this.Page.IsPostBack)
            {
                first();


            }

        }

        protected void cmddownload_Click(object sender, EventArgs e)
        {
            cmddownload.Visible = true;
            Master m = new Master();

            // Only levels above 1 may create the PDF; Createpdf's return value is used as a file
            // name under PDFs/.
            int accesslevel = m.GetAccessLevel(User.Identity.Name);


            if (accesslevel > 1)
            {
                cmddownload.Visible = false;
        var file = m.Createpdf(txtId.Text);
        lbldownload.Text = "<a href=\"PDFs/" + file + "\" target=\"_blank\">Download/View Pdf</a>";
            }
            else
            {

                Response.Write("<script>alert('You do not have the sufficient privileges to complete this operation');</script>");

            }
        }
            protected void updateGPSstatus_Click(object sender, EventArgs e)
            {
                Master m = new Master();
                int accessLevel = m.GetAccessLevel(User.Identity.Name);

                if (accessLevel == 3)
                {
                    // Only level 3 gets the window. The ID is URL-encoded for the query string,
                    // then JavaScript-string-encoded because it sits inside a single-quoted script
                    // literal.
                    ScriptManager.RegisterStartupScript(this, typeof(string), "OPEN_WINDOW", "var Mleft = (screen.width/2)-(760/2);var Mtop = (screen.height/2)-(700/2);window.open( 'updatestatus.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtId.Text)) + "', null, 'height=300,width=300,status=yes,toolbar=no,scrollbars=yes,menubar=no,location=no,top='+Mtop+', left='+Mleft+'' );", true);
                }
                else
                {
                    Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
                }
            }
       

        void first()
        {
             // On the first request it shows the claimer at offset 0. With no claimers it appends
             // "No record" and hides the GPS status link.
             pos = 0;
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            var people = from person in dbclaimer.HHCLAIMERs select person;
            var onepers = people.Skip(pos).Take(1);
            if (onepers.Count() > 0)
            {

                foreach (var c in onepers)
                {
                    Master m = new Master();
                    m.DisplayInfo(c.IDnumber,"",lblView);
                   txtId.Text = c.IDnumber;



                }
            cmddownload.Visible = true;
            lbldownload.Text = "";
            }
            else
            {
                lblView.Text += "No record";
                updateGPSstatus.Visible = false;
            }
        }

       
        protected void prev_Click(object sender, EventArgs e)
        {
          
        }

        protected void next_Click(object sender, EventArgs e)
        {
           
        }
        protected void btnprev_Click(object sender, EventArgs e)
        {
            btnprev.Enabled = true;
            btnnext.Enabled = true;
            // Stepping back from pos 0 raises it to 1, and the next line lowers it to 0, so the
            // first record is reloaded and Previous is disabled. From pos 3 it simply becomes 2.
            if (pos < 1)
            {
                pos = 1;
                btnprev.Enabled = false;
            }
            pos = pos - 1;


            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            var people = from person in dbclaimer.HHCLAIMERs select person;
            var onepers = people.Skip(pos).Take(1);
            if (onepers.Count() > 0)
            {

                foreach (var c in onepers)
                {
                    Master m = new Master();
                    m.DisplayInfo(c.IDnumber, "", lblView);
                    txtId.Text = c.IDnumber;


                }
            }
            cmddownload.Visible = true;
            lbldownload.Text = "";
        }
        protected void btnnext_Click(object sender, EventArgs e)
        {
            btnnext.Enabled = true;
            btnprev.Enabled = true;
            // Stepping past the last claimer finds no row. The else branch then restores pos and
            // disables Next, leaving lblView as it was.
            pos = pos + 1;


            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            var people = from person in dbclaimer.HHCLAIMERs select person;
            var onepers = people.Skip(pos).Take(1);
            if (onepers.Count() > 0)
            {

                foreach (var c in onepers)
                {
                    Master m = new Master();
                    m.DisplayInfo(c.IDnumber, "", lblView);
                    txtId.Text = c.IDnumber;


                }
            }
            else
            {
                pos = pos - 1;
                btnnext.Enabled = false;
            }
            cmddownload.Visible = true;
            lbldownload.Text = "";
      }

    }
}
