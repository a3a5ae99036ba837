/*
 * Serves a signed-in page that records a household's agricultural claim. On load it fills hidden
 * text boxes with pipe-separated lookup lists for client script. On submit it reads raw posted
 * form values and checks them. It then writes a household, a claimer, tree rows, field rows with
 * up to four crops each, and a further-info row, in that order. Each save method opens its own
 * DataFenberaDataContext and submits at once. Tree and field rows arrive as comma-joined parallel
 * lists that are paired by index, and CheckId is a static page method the client calls to test
 * whether an ID or household number already exists.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Services;
using System.Data.Linq;

namespace telraria
{
   public class CaptureAgri : System.Web.UI.Page
   {
       protected Panel Panel2;
       protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
       protected TextBox txtinterviewdate;
       protected AjaxControlToolkit.CalendarExtender CalendarExtender1;
       protected Panel Panel3;
       protected Panel Panel4;
       protected Panel Panel5;
       protected Panel Panel6;
       /// <summary>
       /// These text boxes carry the lookup lists: Page_Load writes each one as a prompt followed
       /// by pipe-separated names, for client script to split.
       /// </summary>
       protected TextBox jsvill;
       protected TextBox jsint;
       protected TextBox jsown;
       protected TextBox jsproj;
       protected TextBox jscrop;
       protected TextBox jstree;
       protected TextBox jstproj;
       protected Button Button1;
       protected Label Label1;

       /// <summary>
       /// This runs on every request, postbacks included, so the lists are queried again each time.
       /// Response.Redirect with one argument ends the response, so an anonymous user never reaches
       /// the queries. jsproj and jstproj get the same project list, one for trees and one for
       /// fields.
       /// </summary>
       protected void Page_Load(object sender, EventArgs e)
       {
           if (!User.Identity.IsAuthenticated)
           {
               Response.Redirect("~/Default.aspx");
           }
           // With villages A and B this yields "Select Village|A|B|". The loop appends a pipe
           // after every name, so the string always ends in one, and an empty table leaves only
           // the prompt and its pipe.
           jsvill.Text = "Select Village|" + this.getJSvillages();
           jsint.Text = "Select Interviewer|" + this.getJSinterview();

           jsown.Text = "Select Ownership|" + this.getJSownerships();
           jsproj.Text = "Affecting Project/Task (If any)|" + this.getJSprojects();
           jscrop.Text = "Select Crop|" + this.getJScrops();

           jstree.Text = "Select Tree|" + this.getJStrees();
           jstproj.Text = "Affecting Project/Task (If any)|" + this.getJSprojects();


       }
       /// <summary>
       /// Builds "Title|Title|" from every FIELDSOWNERSHIP row in query order. The other getJS
       /// methods follow the same pattern over their own tables.
       /// </summary>
       private string getJSownerships()
       {
           string s = "";
           DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
           var query = from v in fenbera1.FIELDSOWNERSHIPs
                      select new { Title = v.Title };
           foreach (var item in query)
           {
               s = s + item.Title + '|';

           }
           return s;
       }
       private string getJSprojects()
       {
           string s = "";
           DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
           var query = from v in fenbera1.PROJECTs
                       select new { Name = v.Name };
           foreach (var item in query)
           {
               s = s + item.Name + '|';

           }
           return s;
       }
       private string getJScrops()
       {
           string s = "";
           DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
           var query = from v in fenbera1.CROPs
                       select new { Name = v.Name };
           foreach (var item in query)
           {
               s = s + item.Name + '|';

           }
           return s;
       }
       private string getJStrees()
       {
           string s = "";
           DataFenberaDataContext fenbera1 = new DataFenberaDataContext();
           var query = from v in fenbera1.TREEs
                       select new { Name = v.Name };
           foreach (var item in query)
           {
               s = s + item.Name + '|';

           }
           return s;
       }

        /// <summary>
        /// Values are read straight from Request rather than from server controls, because the tree
        /// and field rows are built on the client. The household and claimer are written before the
        /// rows that carry the claimer ID, and the redirect comes last, so it happens only after
        /// every save has returned.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
       {
           string village = Request["DropDownVillage"];
           string hhn = Request["txthhnumber"];
           string hhhead = Request["txthead"];
           DateTime interviewdate;
           // Master supplies the row check: it is called with true when the notree flag is absent
           // and with false when the nofield flag is absent, so a section marked empty is not
           // checked.
           Master m = new Master();
           // Nothing is saved unless the date and every tree and field row can be, since each row
           // commits on its own.
           if (!DateTime.TryParse(this.txtinterviewdate.Text, out interviewdate)
               || (Request["notree"] == null && !m.PostedRowsValid(Request, true))
               || (Request["nofield"] == null && !m.PostedRowsValid(Request, false)))
           {
               Label1.ForeColor = System.Drawing.Color.Red;
               Label1.Text = "Please enter the interview date, a whole number of trees for each tree and a dimension for each field, without commas";
               return;
           }
           SaveHousehold(village, hhn, hhhead, interviewdate);

           string id = Request["txtid"];
           string HHfname = Request["txtFirstName"];
           string HHmname = Request["txtMidname"];
           string HHfamname = Request["txtFamname"];
           string HHInterviewer = Request["DropDownInterviewer"];
           bool HHsupervisor = false; bool HHChef = false;
           // Both dropdowns must be in the post, because Equals is called on the posted value
           // itself. Any value other than exactly "Yes" gives false.
           if (Request["DropDownSupervisor"].Equals("Yes")) { HHsupervisor = true; }
           if (Request["DropDownChef"].Equals("Yes")) { HHChef = true; }
           SaveClaimer(id, HHfname, HHmname, HHfamname, hhn, HHInterviewer, HHsupervisor, HHChef);

           string[] TreeNames;
           string[] TreeNumbers; string[] tgpsn, tgpse, tprojects;
           // Request joins repeated form fields of one name with commas, so trees1, numtrees1,
           // TgpsN1, TgpsE1 and Tproject1 split into parallel arrays where index i is one tree. A
           // comma inside a value would shift every later pairing, which is why the error message
           // forbids commas.
           if (Request["notree"] == null)
           {
               TreeNames = Request["trees1"].Split(',');
               TreeNumbers = Request["numtrees1"].Split(',');
               tgpsn = Request["TgpsN1"].Split(',');
               tgpse = Request["TgpsE1"].Split(',');
               tprojects = Request["Tproject1"].Split(',');

               for (int i = 0; i < TreeNames.Length; i++)
               {
                   string val = tprojects[i];
                   // A project value of "0" becomes an empty string, and SaveTree leaves
                   // ProjectTask unset when it gets an empty string, so that tree carries no
                   // project.
                   if (val.Equals("0")) { val = ""; }
                   this.SaveTree(id, TreeNames[i], Convert.ToInt32(TreeNumbers[i]), tgpsn[i], tgpse[i], val);
               }
           }

           if (Request["nofield"] == null)
           {
               string[] FOwner = Request["ownership1"].Split(',');
               string[] FDimens = Request["dimension1"].Split(',');
               string[] fcultiv = Request["clast1"].Split(','); string[] fgpsn, fgpse;
               fgpsn = Request["FgpsN1"].Split(',');
               fgpse = Request["FgpsE1"].Split(',');
               string[] fproject = Request["Fproject1"].Split(',');
               string[] cr1 = Request["C1-1"].Split(',');
               string[] cr2 = Request["C2-1"].Split(','); string[] cr3 = Request["C3-1"].Split(','); string[] cr4 = Request["C4-1"].Split(',');
               // The loop count comes from ownership1, and every other array is indexed by j, so
               // all of them must have the same number of entries.
               for (int j = 0; j < FOwner.Length; j++)
               {
                   // get unique field code for insertion
                   string fcode = GetUniqueFieldCode();
                   string val = fproject[j];
                   if (val.Equals("0")) { val = ""; }

                   bool cult = false;
                   if (fcultiv[j].Equals("Yes")) { cult = true; }
                   SaveField(id, fcode, FOwner[j], Convert.ToDouble(FDimens[j]), cult, fgpsn[j], fgpse[j], val);
                   // Each field has four crop slots, C1 to C4. SaveCrop skips a slot whose value
                   // is "0" or "none", so a field gets between zero and four crop rows, all tied
                   // to it by fcode.
                   SaveCrop(id, fcode, cr1[j]); SaveCrop(id, fcode, cr2[j]); SaveCrop(id, fcode, cr3[j]); SaveCrop(id, fcode, cr4[j]);
               }
           }


           string loca = Request["txtLocation"];
           string fieldcomm = Request["txtFieldCom"];
           string respcomm = Request["txtRespCom"];
           bool unres = true;
           // Browsers post a checkbox only when it is checked, so a missing CheckUnresearched
           // value means false.
           if (Request["CheckUnresearched"] == null) { unres = false; }
           SaveAdditional(id, unres, loca, respcomm, fieldcomm);

           // The values are URL-encoded so that spaces or ampersands in the household number or
           // head name survive the query string.
           Response.Redirect("Confirmation.aspx?hhn=" + HttpUtility.UrlEncode(hhn) + "&hhname=" + HttpUtility.UrlEncode(hhhead));
       }
        //////////////////GET JS STRINGS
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
           // args has the form "claimerId|householdNumber", and with no pipe id[1] throws. The
           // result is "both" when both exist, "id" when only the claimer ID exists, "hh" when
           // only the household number exists, and an empty string when neither does. For example,
           // a known ID with a new household number returns "id".
           string[] id = args.Split('|');
           telraria.Master fenbera = new Master();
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
           if (idfound == false)
           {
               if (hhfound == true)
               {
                   return "hh";
               }
           }

           return "";
       }
       //other methods
       private void SaveHousehold(string Village, string HHNumber, string HHhead, DateTime date)
       {
           // Inserts one HOUSEHOLD and submits it at once in its own context. This row links to
           // the claimer only through the shared household number.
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
       private void SaveClaimer(string id, string FirstName, string MiddleName, string FamilyName, string HHNumber, string Interviewer, bool Supervisor, bool Chief)
       {
           using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
           {
               HHCLAIMER claim = new HHCLAIMER();
               if (id != null || id != "") { claim.IDnumber = id; }
               if (FirstName != null || FirstName != "") { claim.HHFirstName = FirstName; }
               if (MiddleName != null || MiddleName != "") { claim.HHMiddleName = MiddleName; }
               if (FamilyName != null || FamilyName != "") { claim.HHFamName = FamilyName; }
               if (HHNumber != null || HHNumber != "") { claim.HHNumber = HHNumber; }
               if (Interviewer != null || Interviewer != "") { claim.Interviewer = Interviewer; }
               claim.Supervised = Supervisor;
               claim.Chiefed = Chief;
               // Every new claimer starts with AgriCompStatus set to false.
               claim.AgriCompStatus = false;
               fenbera.HHCLAIMERs.InsertOnSubmit(claim);
               fenbera.SubmitChanges();

           }
       }
       private void SaveTree(string id, string treename, int Number, string GpsN, string GpsE, string ProjectTask)
       {

           using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
           {
               
               COMP_TREE tree = new COMP_TREE();
               if (id != null || id != "") { tree.IDnumber = id; }
               if (treename != null || treename != "") { tree.Tree = treename; }
               // A count of zero leaves Number at its default value.
               if (Number != 0) { tree.Number = Number; }
               if(GpsN != null || GpsN != ""){
                   tree.GpsN = GpsN;
               }else if(GpsN==""){
                   tree.GpsN = null;
               }
               if (GpsE != null || GpsE != "")
               {
                   tree.GpsE = GpsE;
               }else if(GpsE==""){
                   tree.GpsE=null;
               }

               if (ProjectTask != "") { tree.ProjectTask = ProjectTask; }
                
               fenbera.COMP_TREEs.InsertOnSubmit(tree);
               fenbera.SubmitChanges();

           }
       }


       private string GetUniqueFieldCode()
       {
           // Draws a number from 0 to 999,999,998 as a decimal string and looks it up in
           // COMP_FIELDs; on a match it recurses for a new draw. The code is not reserved by this
           // lookup, and it is only taken once SaveField inserts the row.
           Random rnd = new Random(); string fieldcode = (rnd.Next(0, 999999999)).ToString();
           DataFenberaDataContext fenbera = new DataFenberaDataContext();
           bool check = fenbera.COMP_FIELDs.Any(x => x.FieldCode == fieldcode);
           if (check == true)
           {
              
               return GetUniqueFieldCode();
               
           }

           return fieldcode;
       }
       private void SaveField(string id,string FieldCode, string Ownership, double dimension, bool Cultiv, string GpsN, string GpsE, string ProjectTask)
       {

           using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
           {
               COMP_FIELD field = new COMP_FIELD();
               if (id != null || id != "") { field.IDnumber = id; }
               if (FieldCode != null || FieldCode != "") { field.FieldCode = FieldCode; }
               if (Ownership != null || Ownership != "") { field.Ownership = Ownership; }

               // A dimension of zero leaves Dimension at its default value.
               if (dimension != 0.0) { field.Dimension = dimension; }
               field.Cultiv = Cultiv;
               if (GpsN != null || GpsN != "")
               {
                   field.GpsN = GpsN;
               }else if(GpsN==""){
                   field.GpsN = null;
               }
               if (GpsE != null || GpsE != "")
               {
                   field.GpsE = GpsE;
               }else if(GpsE==""){
                   field.GpsE=null;
               }
               if (ProjectTask != "") { field.ProjectTask = ProjectTask; }
               
               fenbera.COMP_FIELDs.InsertOnSubmit(field);
               fenbera.SubmitChanges();

           }
       }

       private void SaveCrop(string id, string FieldCode, string cropname)
       {

           using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
           {
               COMP_CROP crop = new COMP_CROP();
               
               if (id != null || id != "") { crop.IDnumber = id; }
               if (FieldCode != null || FieldCode != "") { crop.FieldCode = FieldCode; }
               if (cropname != null || cropname != "") { crop.Crop = cropname; }
               // The crop row is built in every case, but it is inserted only when the name is
               // neither "0" nor "none".
               if (cropname != "0" && cropname !="none")
               {
                   fenbera.COMP_CROPs.InsertOnSubmit(crop);
                   fenbera.SubmitChanges();
               }
               
           }
       }
       private void SaveAdditional(string id, bool unresearched, string Location, string Respcomm, string Fieldcomm)
       {

           using (DataFenberaDataContext fenbera = new DataFenberaDataContext())
           {
               FURTHER_INFO info = new FURTHER_INFO();
 
               if (id != null || id != "") { info.IDnumber = id; }
               // Each submission writes one FURTHER_INFO row, linked by the claimer ID.
               info.FTunresearched = unresearched;
               if (Location != null || Location != "") { info.Location = Location; }
               if (Respcomm != null || Respcomm != "") { info.RespComm = Respcomm; }
               if (Fieldcomm != null || Fieldcomm != "") { info.FieldComm = Fieldcomm; }
               fenbera.FURTHER_INFOs.InsertOnSubmit(info);
               fenbera.SubmitChanges();

           }
       }
       
   }
}
