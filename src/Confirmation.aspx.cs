/*
 * Confirms that a household's details were saved, naming it from the hhn and hhname query values,
 * and lets the user attach a photo. PhotoUploader.savephoto reports its outcome as a code in
 * Label1, and the click handler turns that code into a message. Codes "0" and "1" hide the upload
 * controls, while "-1" and "-2" leave them visible so the user can try again.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace telraria
{
    public partial class Confirmation : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both query values are HTML-encoded before they go into the labels.
            lblInfo.Text = "Household Number " + HttpUtility.HtmlEncode(Request.QueryString["hhn"]) + "'s details saved";
            lbladd.Text = "Add " + HttpUtility.HtmlEncode(Request.QueryString["hhname"]) + "'s photo";
        }

        protected void cmdsavephoto_Click(object sender, EventArgs e)
        {
            fileUploader.Visible = true;
            cmdsavephoto.Visible = true;
            lbladd.Visible = true;
            PhotoUploader pu = new PhotoUploader();
            // The household number from the query names the photo; the status code is read back
            // from Label1.Text.
            pu.savephoto(Label1,fileUploader,Request.QueryString["hhn"]);

            if (Label1.Text == "0"){
                Label1.ForeColor = System.Drawing.Color.Black;
                Label1.Text = "No photo attached";
                fileUploader.Visible = false;
                cmdsavephoto.Visible = false;
                lbladd.Visible = false;
            }
            if (Label1.Text == "1")
            {
                Label1.ForeColor = System.Drawing.Color.Black;
                Label1.Text = "Photo successfully saved";
                fileUploader.Visible = false;
                cmdsavephoto.Visible = false;
                lbladd.Visible = false;
            }
            if (Label1.Text == "-1")
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "File size cannot be larger than 3MB";
            }
            if (Label1.Text == "-2")
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "Only jpg/jpeg File Type is supported";
            }

            // Any code other than the four checked above is left in Label1 unchanged.
            lnkSkip.Text = "Capture another household";
        }
        protected void lnkSkip_Click(object sender, EventArgs e)
        {
            Response.Redirect("CaptureAgri.aspx");
        }
    }
}
