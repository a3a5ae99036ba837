/*
 * Lets a signed-in user attach tree rows or field rows, each with GPS coordinates, to the record
 * named by the "id" query value. On load it fills hidden text boxes with pipe-separated option
 * lists read from the database, each starting with a prompt. On click it checks the user's access
 * level and validates the posted rows, then branches on the "h" query value: "f" saves trees and
 * "t" saves fields. Each row is kept only when Master.savegpscoordinates accepts its coordinates,
 * and it is inserted and committed through its own data context. Rows that are turned down are
 * gathered into a message for saved.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Linq;
using System.Data.SqlClient;

namespace telraria
{
    public partial class EditTreesFields : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }

            // The prompt becomes the first pipe-separated item, so the list reads like "Select
            // Ownership|A|B|", with a trailing pipe after the last title.
            jsown.Text = "Select Ownership|" + getJSownerships();
            jsproj.Text = "Affecting Project/Task (If any)|" + getJSprojects();
            jscrop.Text = "Select Crop|" + getJScrops();
            jstree.Text = "Select Tree|" + getJStrees();
            // The project list is queried a second time here, once for the field rows (jsproj) and
            // once for the tree rows (jstproj).
            jstproj.Text = "Affecting Project/Task (If any)|" + getJSprojects();
        }
        /// <summary>
        /// Appends every Title followed by "|", so a non-empty result always ends in a pipe and an
        /// empty table gives "". The other three list builders below follow the same pattern over
        /// their own tables.
        /// </summary>
        private string getJSownerships()
        {
            string list = "";
            DataFenberaDataContext DB = new DataFenberaDataContext();
            var oQuery = from FIELDSOWNERSHIP v in DB.FIELDSOWNERSHIPs
                         select new { v.Title };
            foreach (var oItem in oQuery)
            {
                list += oItem.Title + "|";
            }
            return list;
        }
        private string getJSprojects()
        {
            string list = "";
            DataFenberaDataContext DB = new DataFenberaDataContext();
            var oQuery = from PROJECT v in DB.PROJECTs
                         select new { v.Name };
            foreach (var oItem in oQuery)
            {
                list += oItem.Name + "|";
            }
            return list;
        }
        private string getJScrops()
        {
            string list = "";
            DataFenberaDataContext DB = new DataFenberaDataContext();
            var oQuery = from CROP v in DB.CROPs
                         select new { v.Name };
            foreach (var oItem in oQuery)
            {
                list += oItem.Name + "|";
            }
            return list;
        }
        private string getJStrees()
        {
            string list = "";
            DataFenberaDataContext DB = new DataFenberaDataContext();
            var oQuery = from TREE v in DB.TREEs
                         select new { v.Name };
            foreach (var oItem in oQuery)
            {
                list += oItem.Name + "|";
            }
            return list;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            // Only an access level above zero may save. Zero or a negative value falls through to
            // the privileges alert.
            int rights = m.GetAccessLevel(User.Identity.Name);
            if (rights > 0)
            {
                // Every tree, field and crop row saved below is stamped with this id.
                string id = Request.QueryString["id"];


                String notsaved = "";

                // Nothing is saved unless every posted row can be, since each row commits on its own.
                bool treerows = Request.QueryString["h"].Equals("f");
                // Validation runs only for "h" values of "f" or "t". Any other value skips both
                // save blocks and redirects with an empty message.
                if ((treerows || Request.QueryString["h"].Equals("t")) && !m.PostedRowsValid(Request, treerows))
                {
                    Response.Write("<script>alert('Nothing saved: enter a whole number of trees for each tree and a dimension for each field, without commas');</script>");
                    return;
                }

                ////////////////////////////////////////////
                ///Saving trees
                if (Request.QueryString["h"].Equals("f"))
                {
                    // Inputs that share a name post as one comma-joined value, so Split(',') gives
                    // one entry per row and every array is read at the same index i. This is why
                    // the alert above forbids commas: a comma inside a value would shift every
                    // later column.
                    String[] trees = Request["trees1"].Split(',');
                    String[] numtrees = Request["numtrees1"].Split(',');
                    String[] GpsN = Request["TgpsN1"].Split(',');
                    String[] GpsE = Request["TgpsE1"].Split(',');

                    String[] Project = Request["Tproject1"].Split(',');

                    // The loop length comes from the trees array, so each parallel array must hold
                    // at least as many entries.
                    for (int i = 0; i < trees.Length; i++)
                    {
                        string project = Project[i];
                        // "0" is the posted value for no project. It becomes "" so SaveTree leaves
                        // ProjectTask unassigned.
                        if (project.Equals("0")) { project = ""; }

                        // The tree is inserted only when savegpscoordinates returns true for this
                        // id and pair. Otherwise one "|"-terminated line describing the rejected
                        // row is added to notsaved.
                        if (m.savegpscoordinates(id, GpsN[i], GpsE[i]))
                        {
                            // The earlier validation required whole numbers here, so
                            // Convert.ToInt32 turns, for example, "12" into 12.
                            SaveTree(id, trees[i], Convert.ToInt32(numtrees[i]), GpsN[i], GpsE[i], project);
                        }
                        else
                        {
                            notsaved = notsaved + "- " + trees[i] + " Not saved. GPS Coordinates " + GpsN[i] + " - " + GpsE[i] + " are already taken.|";
                        }
                    }
                }

                ////////////////////////////////////////////
                ///Saving Fields
                if (Request.QueryString["h"].Equals("t"))
                {
                    String[] owner = Request["ownership1"].Split(',');
                    String[] dim = Request["dimension1"].Split(',');
                    String[] cultiv = Request["clast1"].Split(',');
                    String[] GpsN = Request["FgpsN1"].Split(',');
                    String[] GpsE = Request["FgpsE1"].Split(',');

                    String[] Project = Request["Fproject1"].Split(',');

                    String[] c1 = Request["C1-1"].Split(',');
                    String[] c2 = Request["C2-1"].Split(',');
                    String[] c3 = Request["C3-1"].Split(',');
                    String[] c4 = Request["C4-1"].Split(',');

                    // A fresh code is drawn for every field row before its GPS check, so rows that
                    // are then rejected still consume a lookup.
                    for (int i = 0; i < owner.Length; i++)
                    {
                        //unique number generator
                        string code = GetUniqueFieldCode();

                        string project = Project[i];
                        if (project.Equals("0")) { project = ""; }

                        bool culti = false;
                        // Only the exact string "Yes" marks the field as cultivated. Any other
                        // value, including "yes", stores false.
                        if (cultiv[i].Equals("Yes")) { culti = true; }

                        if (m.savegpscoordinates(id, GpsN[i], GpsE[i]))
                        {
                            // The shared code links the field to its crops. SaveCrop skips slots
                            // whose value is "0" or "none", so a field ends up with zero to four
                            // crop rows, each committed separately.
                            SaveField(id, code, owner[i], Convert.ToDouble(dim[i]), culti, GpsN[i], GpsE[i], project);
                            SaveCrop(id, code, c1[i]);
                            SaveCrop(id, code, c2[i]);
                            SaveCrop(id, code, c3[i]);
                            SaveCrop(id, code, c4[i]);
                        }
                        else
                        {
                            notsaved = notsaved + "- One field Not saved. GPS Coordinates " + GpsN[i] + " - " + GpsE[i] + " are already taken.|";
                        }                       

                    }
                }


                // notsaved holds spaces, dashes and pipes, so it is URL-encoded. It is empty when
                // every row was saved.
                Response.Redirect("saved.aspx?w=" + HttpUtility.UrlEncode(notsaved));
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }

        }


        /// <summary>
        /// Builds one COMP_TREE row and commits it at once in its own data context. A Number of 0
        /// leaves Number unassigned.
        /// </summary>
        private void SaveTree(string id, string treename, int Number, string GpsN, string GpsE, string ProjectTask)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_TREE cv = new COMP_TREE();
                if (id != null || id != "") { cv.IDnumber = id; }
                if (treename != null || treename != "") { cv.Tree = treename; }
                if (Number != 0) { cv.Number = Number; }
                if (GpsN != null || GpsN != "") { cv.GpsN = GpsN; } else if (GpsN == "") { cv.GpsN = null; }
                if (GpsE != null || GpsE != "") { cv.GpsE = GpsE; } else if (GpsE == "") { cv.GpsE = null; }
                if (ProjectTask != "") { cv.ProjectTask = ProjectTask; }
                db.COMP_TREEs.InsertOnSubmit(cv);
                db.SubmitChanges();
            }
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so the code lies between 0 and 999999998 as a
        /// decimal string. If COMP_FIELD already holds that code, the method calls itself to draw
        /// again until it finds an unused one.
        /// </summary>
        private string GetUniqueFieldCode()
        {
            Random randomNo = new Random();
            String FieldCode = randomNo.Next(0, 999999999) + "";
            DataFenberaDataContext DB = new DataFenberaDataContext();

            bool exists = DB.COMP_FIELDs.Any(x => (x.FieldCode == FieldCode));
            if (exists)
            {
                return GetUniqueFieldCode();
            }
            else
            {
                return FieldCode;
            }

        }

        /// <summary>
        /// Commits one COMP_FIELD row in its own data context. A dimension of 0.0 leaves Dimension
        /// unassigned, while Cultiv is always written.
        /// </summary>
        private void SaveField(string id, string FieldCode, string Ownership, double dimension, bool Cultiv, string GpsN, string GpsE, string ProjectTask)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_FIELD cv = new COMP_FIELD();
                if (id != null || id != "") { cv.IDnumber = id; }
                if (FieldCode != null || FieldCode != "") { cv.FieldCode = FieldCode; }
                if (Ownership != null || Ownership != "") { cv.Ownership = Ownership; }
                if (dimension != 0.0) { cv.Dimension = dimension; }
                cv.Cultiv = Cultiv;
                if (GpsN != null || GpsN != "") { cv.GpsN = GpsN; } else if (GpsN == "") { cv.GpsN = null; }
                if (GpsE != null || GpsE != "") { cv.GpsE = GpsE; } else if (GpsE == "") { cv.GpsE = null; }
                if (ProjectTask != "") { cv.ProjectTask = ProjectTask; }
                db.COMP_FIELDs.InsertOnSubmit(cv);
                db.SubmitChanges();
            }
        }


        /// <summary>
        /// The row is filled in first but is inserted and committed only when cropname is neither
        /// "0" nor "none", the values posted for an empty crop slot.
        /// </summary>
        private void SaveCrop(string id, string FieldCode, string cropname)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                COMP_CROP cv = new COMP_CROP();
                if (id != null || id != "") { cv.IDnumber = id; }
                if (FieldCode != null || FieldCode != "") { cv.FieldCode = FieldCode; }
                if (cropname != null || cropname != "") { cv.Crop = cropname; }
                if (cropname != "0" && cropname != "none")
                {
                    db.COMP_CROPs.InsertOnSubmit(cv);
                    db.SubmitChanges();
                }

            }
        }


    }
}
