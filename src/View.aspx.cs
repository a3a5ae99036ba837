/*
 * Shows the record named by the "id" query value and offers a PDF download and a GPS status
 * update, each gated by the user's access level. Page_Load keeps the id in a hidden txtId for the
 * click handlers and passes id, proj and lblView to Master.DisplayInfo. Download needs a level
 * above 1; the status update needs level 3 and opens updatestatus.aspx in a popup.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace telraria
{
    public partial class View : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            txtId.Visible = false;

            // A missing proj is null, which also differs from "", so the buttons stay visible only
            // when the URL carries an empty proj value.
            if (Request.QueryString["proj"] != "")
            {
                //If the query string is from project page hide the 
                //following button
                updateGPSstatus.Visible = false;
                cmddownload.Visible = false;
            }


            // The click handlers read the id from txtId.Text rather than from the query string.
            txtId.Text = Request.QueryString["id"];

            Master masterClass = new Master();
            masterClass.DisplayInfo(Request.QueryString["id"], Request.QueryString["proj"], lblView);



        }



        //:::::::::::::::::::::::::::::::::::::::::::::::
        //This button calls the create pdf function to 
        //download
        //:::::::::::::::::::::::::::::::::::::::::::::::
        protected void cmddownload_Click(object sender, EventArgs e)
        {

            // Only an explicit empty proj matches here; a missing proj is null and leaves
            // visibility as Page_Load set it.
            if (Request.QueryString["proj"] == "")
            {
                //If the query string is not from project page show the 
                //following buttons
                updateGPSstatus.Visible = true;
                cmddownload.Visible = true;
            }

            Master masterClass = new Master();
            int accesslevel = masterClass.GetAccessLevel(User.Identity.Name);
            if (accesslevel > 1) //1 is for users and users do not have
                //download privileges
            {
                cmddownload.Visible = false;
                var outpdf2 = masterClass.Createpdf(txtId.Text);
                // The file name returned by Createpdf is attribute-encoded and linked under the
                // PDFs folder, opening in a new tab.
                lbldownload.Text = "<a href=\"PDFs/" + HttpUtility.HtmlAttributeEncode(outpdf2) + "\" target=\"_blank\">Download/View Pdf</a>";
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to complete this operation');</script>");
            }
        }

        protected void updateGPSstatus_Click(object sender, EventArgs e)
        {
            cmddownload.Visible = true;

            Master masterClass = new Master();
            int accesslevel = masterClass.GetAccessLevel(User.Identity.Name);

            if (accesslevel == 3)
            {              

                // The id is URL-encoded for the query string, then JavaScript-string-encoded
                // because it sits inside a quoted string literal in the script.
                ScriptManager.RegisterStartupScript(this, typeof(string), "OPEN_WINDOW",
                    "var Mleft = (screen.width/2)-(760/2);var Mtop = (screen.height/2)-(700/2);window.open( 'updatestatus.aspx?id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtId.Text)) +"', null, 'height=300,width=300,status=yes,toolbar=no,scrollbars=yes,menubar=no,location=no,top='+Mtop+', left='+Mleft+'' );",
                    true);
            }
            else
            {
            Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }   
        }
    }
}
