/*
 * Lets a signed-in user step one record at a time through claimers whose AgriCompStatus is false.
 * Each record is shown through Master.DisplayInfo, and its IDnumber is kept in the hidden txtId
 * box. The record index lives in pos: first resets it to 0 on the first request, and the previous
 * and next buttons move it and query the record at that index again. The download button needs an
 * access level above 1 and links to a PDF made by Master.Createpdf. The status button needs level
 * 3 and passes the claimer's status through AgriCompStatusValue to Master.change.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq;
using System.Data.SqlClient;

namespace telraria
{
    public partial class Pending : System.Web.UI.Page
    {
        // The position is kept in the page's view state, so each user browses on his own.
        int pos { get { return ViewState["pos"] == null ? 0 : (int)ViewState["pos"]; } set { ViewState["pos"] = value; } }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect with one argument ends the response, so an anonymous request goes
            // no further.
            if (!this.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Each request starts with these hidden, and the button handlers, which run after
            // Page_Load, show the buttons again. The ID box stays hidden, but its Text is what the
            // handlers read as the current claimer's IDnumber.
            txtId.Visible = false;
            cmddownload.Visible = false;
            UpdateStatus.Visible = false;

            // Only the first request loads record 0; on postbacks pos keeps its value from view
            // state.
            if (!this.Page.IsPostBack)
            {
               first();
            }
        }

        protected void cmddownload_Click(object sender, EventArgs e)
        {
            UpdateStatus.Visible = true;
            cmddownload.Visible = true;
            Master ms = new Master();
            //authenticate

            int accesslevel = ms.GetAccessLevel(User.Identity.Name);
            // Levels 2 and above may make the PDF, while the status change below needs exactly 3.
            if (accesslevel > 1)
            {
                cmddownload.Visible = false;
                String filename =ms.Createpdf(txtId.Text);
                // The returned file name is placed under the PDFs/ folder in a link that opens in
                // a new window.
                lbldownload.Text = "<a href=\"PDFs/" +filename +"\" target=\"_blank\">Download/View Pdf</a>";
            }
            else
            {
                // The alert script is written straight into the response, ahead of the page
                // markup.
                Response.Write("<script>alert('You do not have the sufficient privileges to complete this operation');</script>");
            }

        }

        protected void UpdateStatus_Click(object sender, EventArgs e)
        {
            UpdateStatus.Visible = true;
            cmddownload.Visible = true;
            Master ms = new Master();
            //authenticate
            int rights = ms.GetAccessLevel(User.Identity.Name);
            // Only level 3 may change the status; any other level gets the alert.
            if (rights == 3)
            {
                DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
                var comp = from hhc in dbclaimer.HHCLAIMERs
                           where hhc.IDnumber == txtId.Text
                           select new
                           {
                               thefirst = hhc.HHFirstName,
                               themiddle = hhc.HHMiddleName,
                               thefam = hhc.HHFamName,
                               theid=hhc.IDnumber,
                               status=hhc.AgriCompStatus
                              
                           };
                // The body runs once per claimer with this IDnumber, and not at all when none
                // matches, which leaves the page unchanged.
                foreach (var hhc in comp)
                {
                    // After the change the record is shown again and any earlier PDF link is
                    // cleared.
                    ms.change(txtId.Text, ms.AgriCompStatusValue(hhc.status));
                    ms.DisplayInfo(txtId.Text, "", lblView);
                    cmddownload.Visible = true;
                    lbldownload.Text = "";
                }
        }
        else
        {
            Response.Write("<script>alert('You do not have the sufficient privileges to complete this operation');</script>");
        }
        }
        private void first()
        {
            UpdateStatus.Visible = true;
            pos = 0;
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            // With pos 0, Skip(0).Take(1) yields the first claimer whose status is false. No
            // OrderBy is applied, so the database decides which row that is.
            var comp = dbclaimer.HHCLAIMERs.Where(person => person.AgriCompStatus == false).Skip(pos).Take(1);

            // Count() and the foreach each run the query against the database.
            if (comp.Count() > 0)
            {
                foreach (var hhc in comp)
                {
                    Master ms = new Master();
                    ms.DisplayInfo(hhc.IDnumber, "", lblView);
                    txtId.Text = hhc.IDnumber;
                }
                cmddownload.Visible = true;
                lbldownload.Text = "";
                UpdateStatus.Visible = true;
            }
            else
            {

                // The text is appended, so it follows whatever the label already holds.
                lblView.Text += "No record";

            }
        }
        

        protected void btnprev_Click(object sender, EventArgs e)
        {
            UpdateStatus.Visible = true;
            btnprev.Enabled = true;
            btnnext.Enabled = true;
            // At pos 0 there is no earlier record, so pos is raised to 1 so that the step below
            // leaves it at 0, and previous is disabled. From pos 3 the step gives 2.
            if (pos < 1)
            {
                pos = 1;
                btnprev.Enabled = false;
            }
            pos = pos-1;
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            var comp = dbclaimer.HHCLAIMERs.Where(person => person.AgriCompStatus == false).Skip(pos).Take(1);
            // If no row comes back, lblView and txtId keep the record shown before.
            if (comp.Count() > 0)
            {
                foreach (var hhc in comp)
                {
                    Master ms2 = new Master();
                    ms2.DisplayInfo(hhc.IDnumber, "", lblView);
                    txtId.Text = hhc.IDnumber;
                }
                
            }
            // These run whether or not a record was found.
            cmddownload.Visible = true;
            lbldownload.Text = "";
            UpdateStatus.Visible = true;
        }

        protected void btnnext_Click(object sender, EventArgs e)
        {
            UpdateStatus.Visible = true;
            btnnext.Enabled = true;
            btnprev.Enabled = true;
            // Step forward first, then check whether a record exists at the new index.
            pos =pos+ 1;
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();
            var comp = dbclaimer.HHCLAIMERs.Where(person => person.AgriCompStatus == false).Skip(pos).Take(1);
            if (comp.Count() > 0)
            {
                foreach (var hhc in comp)
                {
                    Master ms1 = new Master();
                    ms1.DisplayInfo(hhc.IDnumber, "", lblView);
                    txtId.Text = hhc.IDnumber;
                }
            }
            else
            {
                // Past the last pending record the step is undone. With 5 pending claimers at pos
                // 4, pos goes to 5, the query is empty, pos returns to 4 and next is disabled.
                pos = pos - 1;
                btnnext.Enabled = false;

            }
            cmddownload.Visible = true;
            lbldownload.Text = "";
            UpdateStatus.Visible = true;
        }
      }
    }
