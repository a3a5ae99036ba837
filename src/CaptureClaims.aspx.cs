/*
 * Builds the claim capture page for a person identified by ID number: every load fills hidden text
 * boxes with pipe-delimited option lists from the database and hides the entry panels. Loading an
 * ID checks it against the claimer records, shows a photo and personal summary, and reveals the
 * panels only when the person lacks trees or fields. Saving reads the posted row values as
 * parallel comma-separated lists and writes each tree, field and crop row, plus one further-info
 * record. Rows whose GPS check fails are skipped and reported on the success page.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using System.Data.Linq;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;

namespace telraria
{
    public partial class CaptureClaims : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Anonymous visitors are sent to the home page before any database work below runs.
            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }
            // Each list starts with a placeholder caption and ends with a trailing pipe; with
            // ownership titles Owned and Rented the text is "Select Ownership|Owned|Rented|".
            jsown.Text = "Select Ownership|" + getJSownerships();
            jsproj.Text = "Affecting Project/Task (If any)|" + getJSprojects();
            jscrop.Text = "Select Crop|" + getJScrops();
            jstree.Text = "Select Tree|" + getJStrees();
            // The project list is built twice, once for fields and once for trees, and each one
            // costs its own query.
            jstproj.Text = "Affecting Project/Task (If any)|" + getJSprojects();

            // This runs on every request, postbacks included, so the panels start hidden each time
            // and only btnload_Click turns them back on.
            Panel4.Visible = false;
            Panel5.Visible = false;
            Panel6.Visible = false;
            Button1.Visible = false;
        }

        /// <summary>
        /// Joins every ownership title with a trailing pipe, giving an empty string when the table
        /// has no rows; the three helpers below do the same over projects, crops and trees.
        /// </summary>
        private string getJSownerships()
        {
            string str = "";
            DataFenberaDataContext db = new DataFenberaDataContext();
            var list = from s
                           in db.FIELDSOWNERSHIPs
                       select new { val = s.Title };
            foreach (var item in list)
            {
                str += item.val + "|";
            }
            return str;
        }

        private string getJSprojects()
        {
            string str = "";
            DataFenberaDataContext db = new DataFenberaDataContext();
            var list = from s
                           in db.PROJECTs
                       select new { val = s.Name };
            foreach (var item in list)
            {
                str += item.val + "|";
            }
            return str;
        }

        private string getJScrops()
        {
            string str = "";
            DataFenberaDataContext db = new DataFenberaDataContext();
            var list = from s
                           in db.CROPs
                       select new { val = s.Name };
            foreach (var item in list)
            {
                str += item.val + "|";
            }
            return str;
        }

        private string getJStrees()
        {
            string str = "";
            DataFenberaDataContext db = new DataFenberaDataContext();
            var list = from s
                           in db.TREEs
                       select new { val = s.Name };
            foreach (var item in list)
            {
                str += item.val + "|";
            }
            return str;
        }

        /// <summary>
        /// Per-request field, filled by btnload_Click with the household number that names the
        /// photo file.
        /// </summary>
        string hhn = "";
        protected void btnload_Click(object sender, EventArgs e)
        {
            // The loaded ID is copied aside so that Button1_Click saves against the ID that passed
            // these checks, not whatever is typed into idtxt later.
            hiddenid.Text = idtxt.Text;

            lblpersonalinfo.Text = "";
            Master m = new Master();
            if (m.isinHHCLAIMER(idtxt.Text))
            {
                // The form opens unless the person already has both: someone with trees but no
                // fields gives !true || !false, which is true.
                if (!m.hasTrees(idtxt.Text, "") || !m.hasFields(idtxt.Text, ""))
                {
                    Panel4.Visible = true;
                    Panel5.Visible = true;
                    Panel6.Visible = true;
                    Button1.Visible = true;
                    hhn = m.GetHHnumber(idtxt.Text);
                    lblInfoPhoto.Text = "";
                    // The thumbnail is looked up on disk as Photos/<household number>_thumb.jpg,
                    // and the summary table is shown only when that file exists.
                    string imagename = Server.MapPath("~/Photos/" + hhn + "_thumb.jpg");
                    if (System.IO.File.Exists(imagename))
                    {
                        lblInfoPhoto.Text += "<br/>";
                        lblInfoPhoto.Text += "<table>";
                        lblInfoPhoto.Text += "<tr><td>";
                        lblInfoPhoto.Text += "<img src=\"Photos/" + HttpUtility.HtmlAttributeEncode(hhn) + "_thumb.jpg\" alt=\"[No photo]\" /><br/>";
                        lblInfoPhoto.Text += "<td/><td>";
                        lblInfoPhoto.Text += "<table>";
                        lblInfoPhoto.Text += "<tr><td>Household Number</td><td>:" + HttpUtility.HtmlEncode(hhn) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>House hold head</td><td>:" + HttpUtility.HtmlEncode(m.GetHHHead(hhn)) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Date of interview</td><td>:" + m.GetIntDate(hhn) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>ID Number</td><td>:" + HttpUtility.HtmlEncode(idtxt.Text) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>First Name</td><td>:" + HttpUtility.HtmlEncode(m.GetFirstName(idtxt.Text)) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Middle Name</td><td>:" + HttpUtility.HtmlEncode(m.GetMiddleName(idtxt.Text)) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Family Name</td><td>:" + HttpUtility.HtmlEncode(m.GetFamilyName(idtxt.Text)) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Interviewer</td><td>:" + HttpUtility.HtmlEncode(m.GetInterviewer(idtxt.Text)) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Verified by Fieldwork Supervisor</td><td>:" + m.Supervised(idtxt.Text) + "</td><tr/>";
                        lblInfoPhoto.Text += "<tr><td>Verified by Chef de village/Camp</td><td>:" + m.Chiefed(idtxt.Text) + "</td><tr/>";
                        lblInfoPhoto.Text += "</table>";
                        lblInfoPhoto.Text += "<td/><tr/>";
                        lblInfoPhoto.Text += "</table>";
                    }
                    else
                    {
                        lblInfoPhoto.Text += "[No photo]<br/><br/>";
                    }
                }
                else
                {
                    lblpersonalinfo.ForeColor = Color.Red;
                    lblpersonalinfo.Text = "This person already has trees/fields declared. <br/> If you wish to edit them, go to Capture >> Agri Edit";
                }
            }
            else
            {
                lblpersonalinfo.ForeColor = Color.Red;
                lblpersonalinfo.Text = "ID number not in Database";
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            // Only users whose access level is above zero may save; the rest get an alert script
            // and nothing is written.
            int accesslvl = m.GetAccessLevel(User.Identity.Name);
            if (accesslvl > 0)
            {
                string id = hiddenid.Text;
                string extra = "";
                // Nothing is saved unless every tree and field row can be, since each row commits
                // on its own.
                if ((Request["notree"] == null && !m.PostedRowsValid(Request, true))
                    || (Request["nofield"] == null && !m.PostedRowsValid(Request, false)))
                {
                    lblpersonalinfo.ForeColor = Color.Red;
                    lblpersonalinfo.Text = "Nothing saved: enter a whole number of trees for each tree and a dimension for each field, without commas";
                    return;
                }

                // A posted notree value means the tree rows are left out, so none of the tree
                // lists are read.
                if (Request["notree"] == null)
                {
                    string[] trees1, numtrees1, TgpsN1, TgpsE1, Tproject1;
                    // The lists are parallel: posting trees1 "Mango,Orange" with numtrees1 "3,5"
                    // yields two rows, and row i takes element i of every array.
                    trees1 = Request["trees1"].Split(',');
                    numtrees1 = Request["numtrees1"].Split(',');
                    TgpsN1 = Request["TgpsN1"].Split(',');
                    TgpsE1 = Request["TgpsE1"].Split(',');
                    Tproject1 = Request["Tproject1"].Split(',');

                    for (int i = 0; i <= trees1.Length - 1; ++i)
                    {
                        string projectname = Tproject1[i];
                        // A project value of "0" stands for no project and becomes empty, so
                        // SaveTree leaves ProjectTask unset.
                        if (projectname.Equals("0"))
                            projectname = "";
                        // A tree is stored only when savegpscoordinates returns true; otherwise
                        // the row is skipped and a pipe-terminated note is added to extra.
                        if (m.savegpscoordinates(id, TgpsN1[i], TgpsE1[i]))
                        {
                            SaveTree(id, trees1[i], Convert.ToInt32(numtrees1[i]), TgpsN1[i], TgpsE1[i], projectname);
                        }
                        else
                        {
                            extra += "- " + trees1[i] + " Not saved. GPS Coordinates " + TgpsN1[i] + " - " + TgpsE1[i] + " are already taken.|";
                        }
                    }
                }
                if (Request["nofield"] == null)
                {
                    string[] ownership1, dimension1, clast1, FgpsN1, FgpsE1, Fproject1, C11, C21, C31, C41;
                    ownership1 = Request["ownership1"].Split(',');
                    dimension1 = Request["dimension1"].Split(',');
                    clast1 = Request["clast1"].Split(',');
                    FgpsN1 = Request["FgpsN1"].Split(',');
                    FgpsE1 = Request["FgpsE1"].Split(',');
                    Fproject1 = Request["Fproject1"].Split(',');
                    C11 = Request["C1-1"].Split(',');
                    C21 = Request["C2-1"].Split(',');
                    C31 = Request["C3-1"].Split(',');
                    C41 = Request["C4-1"].Split(',');
                    // The number of field rows comes from ownership1, and every other field array
                    // is indexed by the same i.
                    for (int i = 0; i <= ownership1.Length - 1; ++i)
                    {
                        // The code is drawn before the GPS check, so a row that is skipped simply
                        // discards it.
                        string FieldCode = GetUniqueFieldCode();
                        string projectname = Fproject1[i];
                        if (projectname.Equals("0"))
                            projectname = "";

                        bool cultivating = false;
                        // Only the exact, case-sensitive text "Yes" marks the field as being
                        // cultivated; any other value gives false.
                        if (clast1[i].Equals("Yes"))
                        {
                            cultivating = true;
                        }

                        if (m.savegpscoordinates(id, FgpsN1[i], FgpsE1[i]))
                        {
                            SaveField(id, FieldCode, ownership1[i], Convert.ToDouble(dimension1[i]), cultivating, FgpsN1[i], FgpsE1[i], projectname);

                            // Each field has four crop slots, and all four are tied to the same
                            // field code; SaveCrop drops the slots left as "0" or "none".
                            SaveCrop(id, FieldCode, C11[i]);
                            SaveCrop(id, FieldCode, C21[i]);
                            SaveCrop(id, FieldCode, C31[i]);
                            SaveCrop(id, FieldCode, C41[i]);

                        }
                        else
                        {
                            extra += "- One field Not saved. GPS Coordinates " + FgpsN1[i] + " - " + FgpsE1[i] + " are already taken.|";
                        }
                    }
                }

                string txtLocation = Request["txtLocation"];
                string txtRespCom = Request["txtRespCom"];
                string txtFieldCom = Request["txtFieldCom"];

                bool unresearched = true;
                // A checkbox is posted only when it is ticked, so a missing value means false.
                if (Request["CheckUnresearched"] == null)
                {
                    unresearched = false;
                }
                // This runs once per save, even when both the tree and field sections were left
                // out.
                SaveAdditional(id, unresearched, txtLocation, txtRespCom, txtFieldCom);

                // The skipped-row notes go to the success page URL-encoded in the w parameter;
                // when every row saved, extra is empty.
                Response.Redirect("SuccessPage.aspx?w=" + HttpUtility.UrlEncode(extra));
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }
        /// <summary>
        /// Inserts one tree row through its own data context and commits it straight away.
        /// </summary>
        private void SaveTree(string id, string treename,
                             int Number,
                             string GpsN,
                             string GpsE,
                             string ProjectTask)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_TREE ch = new COMP_TREE();

                if (id != null || id != ""){
                    ch.IDnumber = id;
                }

                if (treename != null || treename != ""){
                    ch.Tree = treename;
                }

                // A count of zero leaves Number at its default instead of storing 0.
                if (Number != 0){
                    ch.Number = Number;
                }

                if (GpsN != null || GpsN != ""){
                    ch.GpsN = GpsN;
                }
                else if (GpsN == ""){
                    ch.GpsN = null;
                }

                if (GpsE != null || GpsE != ""){
                    ch.GpsE = GpsE;
                }
                else if (GpsE == ""){
                    ch.GpsE = null;
                }

                // An empty project name leaves ProjectTask unset.
                if (ProjectTask != ""){
                    ch.ProjectTask = ProjectTask;
                }

                db.COMP_TREEs.InsertOnSubmit(ch);
                db.SubmitChanges();
            }
        }
        /// <summary>
        /// Draws random numbers from 0 to 999999998 and calls itself again until one is not already
        /// a FieldCode in COMP_FIELDs.
        /// </summary>
        private string GetUniqueFieldCode()
        {
            Random random = new Random();
            // A new Random is created on each call, including each retry.
            string FieldCode = (random.Next(0, 999999999)).ToString();

            DataFenberaDataContext db = new DataFenberaDataContext();

            var query = db.COMP_FIELDs.Any(x => x.FieldCode == FieldCode);
            if (query)
            {
                return GetUniqueFieldCode();
            }
            else
            {
                return FieldCode;
            }
        }
        /// <summary>
        /// Inserts one field row under the given field code and commits it, so SaveCrop can refer
        /// to that same code.
        /// </summary>
        private void SaveField(string id,
                             string FieldCode,
                             string Ownership,
                             double dimension,
                             bool Cultiv,
                             string GpsN,
                             string GpsE,
                             string ProjectTask)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_FIELD cf = new COMP_FIELD();

                if (id != null || id != ""){
                    cf.IDnumber = id;
                }

                if (FieldCode != null || FieldCode != ""){
                    cf.FieldCode = FieldCode;
                }

                if (Ownership != null || Ownership != ""){
                    cf.Ownership = Ownership;
                }

                // A dimension of 0.0 leaves Dimension unset instead of storing zero.
                if (dimension != 0.0){
                    cf.Dimension = dimension;
                }

                cf.Cultiv = Cultiv;

                if (GpsN != null || GpsN != ""){
                    cf.GpsN = GpsN;
                }
                else if (GpsN == ""){
                    cf.GpsN = null;
                }

                if (GpsE != null || GpsE != ""){
                    cf.GpsE = GpsE;
                }
                else if (GpsE == ""){
                    cf.GpsE = null;
                }

                if (ProjectTask != ""){
                    cf.ProjectTask = ProjectTask;
                }

                db.COMP_FIELDs.InsertOnSubmit(cf);
                db.SubmitChanges();
            }
        }
        /// <summary>
        /// The row is built every time, but it is inserted only for a real crop name; "0" and
        /// "none" mark an empty slot.
        /// </summary>
        private void SaveCrop(string id, string FieldCode, string cropname)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_CROP cc = new COMP_CROP();

                if (id != null || id != ""){
                    cc.IDnumber = id;
                }

                if (FieldCode != null || FieldCode != ""){
                    cc.FieldCode = FieldCode;
                }

                if (cropname != null || cropname != ""){
                    cc.Crop = cropname;
                }
                
                if (cropname != "0" && cropname != "none")
                {
                    db.COMP_CROPs.InsertOnSubmit(cc);
                    db.SubmitChanges();
                }
            }
        }
        /// <summary>
        /// Writes the single further-info record for the ID: the unresearched flag plus the
        /// location and the two comment texts as they were posted.
        /// </summary>
        private void SaveAdditional(string id,
                                     bool unresearched,
                                     string Location,
                                     string Respcomm,
                                     string Fieldcomm)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                FURTHER_INFO c1 = new FURTHER_INFO();

                if (id != null || id != "")
                {
                    c1.IDnumber = id;
                }
                
                c1.FTunresearched = unresearched;

                if (Location != null || Location != "")
                {
                    c1.Location = Location;
                }


                if (Respcomm != null || Respcomm != "")
                {
                    c1.RespComm = Respcomm;
                }


                if (Fieldcomm != null || Fieldcomm != "")
                {
                    c1.FieldComm = Fieldcomm;
                }

                db.FURTHER_INFOs.InsertOnSubmit(c1);
                db.SubmitChanges();
            }
        }
    }
}
