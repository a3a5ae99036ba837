/*
 * Serves the page that records a new household and its claimer, with an optional photo. Page_Load
 * fills two hidden text boxes with pipe-separated village and interviewer lists for client script.
 * CheckId lets that script ask whether a claimer ID or household number already exists. On submit
 * the handler checks the date and the photo first, then writes a household row and a claimer row,
 * each in its own context. Last, it hands the photo to PhotoUploader, whose outcome decides which
 * message is shown or whether the page redirects.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Services;

namespace telraria
{
    public class CaptureClaimer : System.Web.UI.Page
    {
        protected Panel Panel2;
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected TextBox txtinterviewdate;
        protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected Panel Panel3;
        protected Panel Panel1;
        protected FileUpload fileUploader;
        protected Label Label1;
        protected Button serverbutton;
        protected TextBox jsvill;
        protected TextBox jsint;

        /// <summary>
        /// This runs on every request, postbacks included. Each list starts with a prompt entry and
        /// ends with a trailing pipe.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            jsvill.Text = "Select Village|" + this.getJSvillages();
            jsint.Text = "Select Interviewer|" + this.getJSinterview();
        }
        private string getJSvillages()
        {
            string s = "";
            DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
            var query = from v in fenbera1.VILLAGEs
                        select new { Name = v.Name };
            foreach (var item in query)
            {
                s = s + item.Name + '|';
                
            } return s;
        }
        private string getJSinterview()
        {
            string s = "";
            DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
            var query = from v in fenbera1.INTERVIEWERs
                        select new { Name = v.Name };
            foreach (var item in query)
            {
                s = s + item.Name + '|';

            }
            return s;
        }
        //////////////////THE AJAX METHOD
        [WebMethod]
        public static string CheckId(string args)
        {
            
            // Same contract as the agricultural page: it takes "id|hh" and returns "both", "id",
            // "hh" or an empty string.
            string[] id = args.Split('|');
            Master fenbera = new Master();
            bool idfound = fenbera.isinHHCLAIMER(id[0]);
            bool hhfound = fenbera.isinHOUSEHOLD(id[1]);
            
            if (idfound == true)
            {
                if (hhfound == true) { return "both"; }
            }
            if (idfound == true && hhfound == false)
            {
                return "id";
            }
            if(idfound==false){
                if (hhfound == true)
                {
                    return "hh";
                }
            }
            
            return "";
        }
        protected void serverbutton_Click(object sender, EventArgs e)
        {
            
            string village = Request["DropDownVillage"];
            string hhn = Request["txthhnumber"];
            string hhhead = Request["txthead"];
            DateTime interviewdate;
            // TryParse reads the date using the server's current culture.
            if (!DateTime.TryParse(this.txtinterviewdate.Text, out interviewdate))
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "Please enter the interview date (mm/dd/yyyy)";
                return;
            }
            // The photo is checked before anything is saved, so a refused photo leaves no rows behind.
            string type = System.IO.Path.GetExtension(fileUploader.FileName).ToLower();
            // The limit is 3 × 1024 × 1024 = 3,145,728 bytes, and a file of exactly that size is
            // refused. With no file attached this check passes and the rows are still saved.
            if (fileUploader.HasFile && (fileUploader.PostedFile.ContentLength >= 1024 * 1024 * 3 || (type != ".jpg" && type != ".jpeg")))
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "Only a jpg/jpeg photo smaller than 3MB can be saved";
                return;
            }
            SaveHousehold(village, hhn, hhhead, interviewdate);

            string id = Request["txtid"];
            string HHfname = Request["txtFirstName"];
            string HHmname = Request["txtMidname"];
            string HHfamname = Request["txtFamname"];
            string HHInterviewer = Request["DropDownInterviewer"];
            bool HHsupervisor=false;bool HHChef=false;
            if (Request["DropDownSupervisor"].Equals("Yes")) { HHsupervisor = true; }
            if (Request["DropDownChef"].Equals("Yes")) { HHChef = true; }
            SaveClaimer(id, HHfname, HHmname, HHfamname, hhn, HHInterviewer, HHsupervisor, HHChef);

            PhotoUploader up = new PhotoUploader();
            // savephoto reports its outcome through Label1.Text, and the branches below read that
            // text back as "0", "-1", "-2" or "1". Any other text stays on the label unchanged.
            up.savephoto(Label1, fileUploader, Request["txthhnumber"]);

            // By this point the household and claimer rows are already saved, so these branches
            // only set the message. Only code "1" leaves the page, by redirecting to SuccessPage.
            if (Label1.Text == "0")
            {
                Label1.ForeColor = System.Drawing.Color.Black;
                Label1.Text = "No photo attached";
                return;
            }
            if (Label1.Text == "-1")
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "File size cannot be larger than 3MB";
                return;
            }
            if (Label1.Text == "-2")
            {
                Label1.ForeColor = System.Drawing.Color.Red;
                Label1.Text = "Only jpg/jpeg File Type is supported";
                return;
            }
            if (Label1.Text == "1")
            {
                Label1.ForeColor = System.Drawing.Color.Black;
                Label1.Text = "Photo successfully saved";
                Response.Redirect("SuccessPage.aspx");
            }
        }
       

        private void SaveHousehold(string Village, string HHNumber, string HHhead, DateTime date)
        {
            using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
            {
                HOUSEHOLD hh = new HOUSEHOLD();
                if (Village != null || Village != "") { hh.Village = Village; }
                if (HHNumber != null || HHNumber != "") { hh.HHNumber = HHNumber; }
                if (HHhead != null || HHhead != "") { hh.HHhead = HHhead; }
                hh.InterviewDate = date;

                fenbera.HOUSEHOLDs.InsertOnSubmit(hh);
                fenbera.SubmitChanges();

            }
        }
        private void SaveClaimer(string id,string FirstName, string MiddleName, string FamilyName, string HHNumber,string Interviewer, bool Supervisor, bool Chief)
        {
            using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
            {
                HHCLAIMER claim = new HHCLAIMER();
                if (id != null || id != "") { claim.IDnumber = id; }
                if(FirstName!=null || FirstName!=""){claim.HHFirstName=FirstName;}
                if(MiddleName!=null || MiddleName!=""){claim.HHMiddleName=MiddleName;}
                if(FamilyName!=null || FamilyName!=""){claim.HHFamName=FamilyName;}
                if (HHNumber != null || HHNumber != "") { claim.HHNumber = HHNumber; }
                if(Interviewer!=null || Interviewer!=""){claim.Interviewer=Interviewer;}
                claim.Supervised = Supervisor;
                claim.Chiefed = Chief;
                // Here too, every new claimer starts with AgriCompStatus set to false.
                claim.AgriCompStatus = false;
                fenbera.HHCLAIMERs.InsertOnSubmit(claim);
                fenbera.SubmitChanges();
                
            }
        }
    }

   
}
