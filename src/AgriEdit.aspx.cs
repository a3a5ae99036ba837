/*
 * Backs an editing page for interview records that are keyed both by a claimer ID number and by a
 * household number. It deletes a claimer with all dependent rows and photos, replaces the
 * household photo, lists and removes trees and fields with their computed values, and saves edits
 * to household and claimer details. Each handler builds its own Master helper and, for database
 * work, its own short-lived DataFenberaDataContext, so only the page controls carry state between
 * steps. The tree and field tables are dynamic controls, which is why Page_Load rebuilds them on
 * every postback before click events run. Static WebMethods let client script look up single
 * values, and the edit path renumbers keys through stored procedures before writing the other
 * changes.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Web.Services;
using System.Data.SqlClient;
using System.Drawing;
using System.Web.Configuration;
using AjaxControlToolkit;

namespace telraria
{
    public partial class AgriEdit : System.Web.UI.Page
    {
        /// <summary>
        /// Runs on every request. Response.Redirect with one argument ends the response, so an
        /// unauthenticated visitor never reaches the rest. The upload controls, the photo label and
        /// the add-trees button are hidden on each request and shown again only by the handlers
        /// that need them, such as Button1_Click.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }

            // Both lists are pipe-delimited with a leading placeholder entry. With villages A and
            // B, jsvill becomes "Select Village|A|B|", including the trailing pipe.
            jsvill.Text = "Select Village|" + getJSvillages();
            jsint.Text = "Select Interviewer|" + getJSinterview();

            fileUploader.Visible = false;
            cmdsavephoto.Visible = false;
            lbladd.Visible = false;
            lblphoto.Visible = false;
            addtrees.Visible = false;

            // The tree and field tables hold LinkButtons created in code. These must exist again,
            // with the same IDs, before postback events are raised, or their Command handlers
            // would never run. Posted text box values are already loaded at this point, so the
            // tables are rebuilt for the IDs the user entered.
            if (this.Page.IsPostBack)
            {
                disptrees();
                dispfields();
            }
        }

        /// <summary>
        /// Appends every village name followed by a pipe, in the order the query returns them. An
        /// empty VILLAGE table yields an empty string, leaving only the placeholder in jsvill.
        /// </summary>
        private string getJSvillages()
        {
            string x = "";

            DataFenberaDataContext db = new DataFenberaDataContext();

            // Only Name is projected, and the query runs when the foreach enumerates it.
            var villages = from v in db.VILLAGEs
                           select new { v.Name };

            foreach (var v in villages)
            {
                x = x + v.Name + "|";
            }

            return x;
        }

        /// <summary>
        /// Same pattern as getJSvillages, applied to interviewer names; each name is followed by
        /// "|".
        /// </summary>
        private string getJSinterview()
        {
            string x = "";

            DataFenberaDataContext db = new DataFenberaDataContext();

            var inter = from i in db.INTERVIEWERs
                        select new { i.Name };

            foreach (var i in inter)
            {
                x = x + i.Name + "|";
            }

            return x;
        }

        /// <summary>
        /// Static page methods like this one can be called from client script through ASP.NET AJAX
        /// without a postback or any page state, and each one creates its own Master. This one
        /// passes args straight to GetHHnumber.
        /// </summary>
        [WebMethod]
        public static string Gethhnum(string args)
        {
            Master m = new Master();
            return m.GetHHnumber(args);
        }

        /// <summary>
        /// Returns whatever Master.GetID gives for args. Update uses the same call to turn a
        /// household number into the claimer's ID number.
        /// </summary>
        [WebMethod]
        public static string Getidnum(string args)
        {
            Master m = new Master();
            return m.GetID(args);
        }

        /// <summary>
        /// Works in two steps: args is first resolved to a household number, then the household
        /// head is read for that number. GetVillage and GetIntDate chain their calls the same way.
        /// </summary>
        [WebMethod]
        public static string Gethhhead(string args)
        {
            Master m = new Master();
            return m.GetHHHead(m.GetHHnumber(args));
        }

        [WebMethod]
        public static string GetVillage(string args)
        {
            Master m = new Master();
            return m.GetVillage(m.GetHHnumber(args));
        }

        [WebMethod]
        public static string GetIntDate(string args)
        {
            Master m = new Master();
            return m.GetIntDate(m.GetHHnumber(args));
        }

        /// <summary>
        /// Unlike the three methods above, this passes args directly to Master without first
        /// resolving a household number.
        /// </summary>
        [WebMethod]
        public static string GetInterviewer(string args)
        {
            Master m = new Master();
            return m.GetInterviewer(args);
        }

        /// <summary>
        /// The name lookups pass args straight through to Master; Getmiddlename and Getfamilyname
        /// have the same shape.
        /// </summary>
        [WebMethod]
        public static string Getfirstname(string args)
        {
            Master m = new Master();
            return m.GetFirstName(args);
        }

        [WebMethod]
        public static string Getmiddlename(string args)
        {
            Master m = new Master();
            return m.GetMiddleName(args);
        }

        [WebMethod]
        public static string Getfamilyname(string args)
        {
            Master m = new Master();
            return m.GetFamilyName(args);
        }

        /// <summary>
        /// Answers "yes" or "no" as plain strings so client script can compare text. IdinDB checks
        /// HHCLAIMER, and HhinDB below checks HOUSEHOLD.
        /// </summary>
        [WebMethod]
        public static string IdinDB(string args)
        {
            Master m = new Master();
            if (m.isinHHCLAIMER(args))
            {
                return "yes";
            }
            else
            {
                return "no";
            }
        }

        [WebMethod]
        public static string HhinDB(string args)
        {
            Master m = new Master();
            if (m.isinHOUSEHOLD(args))
            {
                return "yes";
            }
            else
            {
                return "no";
            }
        }

        /// <summary>
        /// Master.Supervised returns text, and only the exact string "True" maps to "Yes"; anything
        /// else becomes "No". The Yes/No spelling matches what Update reads back from
        /// DropDownSupervisor and DropDownChef.
        /// </summary>
        [WebMethod]
        public static string Supervised(string args)
        {
            Master m = new Master();
            if (m.Supervised(args) == "True")
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        /// <summary>
        /// Same mapping as Supervised, using Master.Chiefed; only "True" gives "Yes".
        /// </summary>
        [WebMethod]
        public static string Chiefed(string args)
        {
            Master m = new Master();
            if (m.Chiefed(args) == "True")
            {
                return "Yes";
            }
            else
            {
                return "No";
            }
        }

        /// <summary>
        /// Deleting is allowed only at access level 3 exactly. Every other level gets an alert
        /// script written into the response instead.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            // The access level comes from Master by login name. The same lookup guards every
            // editing handler, with different thresholds.
            int accesslevel = m.GetAccessLevel(User.Identity.Name);

            if (accesslevel == 3)
            {
                this.deleteid(idtxt.Text);
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to complete this operation');</script>");
            }
        }

        /// <summary>
        /// Removes everything tied to one claimer ID: crops, fields, trees, further info, GPS
        /// status, the claimer row, its household row and the household's photo files. All deletes
        /// are queued on one context and sent together by the single SubmitChanges below.
        /// </summary>
        private void deleteid(string id)
        {
            lblInfo.Text = "";
            Master m = new Master();

            if (m.isinHHCLAIMER(idtxt.Text))
            {
                // The household number must be read before anything is deleted, because it is
                // found through the claimer row and it names the photo files. For household number
                // H the files are Photos/H.jpg and Photos/H_thumb.jpg.
                string hhnumber = m.GetHHnumber(id);

                //photo folder
                string webpath = Server.MapPath("~/Photos/");

                //original photo file path
                string originalfilepath = webpath + hhnumber + ".jpg";

                //thumbnail file path
                string thumbfilepath = webpath + hhnumber + "_thumb.jpg";

                using (DataFenberaDataContext db = new DataFenberaDataContext())
                {
                    // Every dependent table is matched directly on the claimer's ID. Only the
                    // household query at the end goes through the household number.
                    var crops = from x in db.COMP_CROPs
                                where x.IDnumber == id
                                select x;

                    foreach (COMP_CROP cr in crops)
                    {
                        db.COMP_CROPs.DeleteOnSubmit(cr);
                    }

                    var fields = from x in db.COMP_FIELDs
                                 where x.IDnumber == id
                                 select x;

                    foreach (COMP_FIELD fr in fields)
                    {
                        db.COMP_FIELDs.DeleteOnSubmit(fr);
                    }

                    var trees = from x in db.COMP_TREEs
                                where x.IDnumber == id
                                select x;

                    foreach (COMP_TREE tr in trees)
                    {
                        db.COMP_TREEs.DeleteOnSubmit(tr);
                    }

                    var infos = from x in db.FURTHER_INFOs
                                where x.IDnumber == id
                                select x;

                    foreach (FURTHER_INFO fi in infos)
                    {
                        db.FURTHER_INFOs.DeleteOnSubmit(fi);
                    }

                    var gps = from x in db.GPS_STATUS
                              where x.IDNumber == id
                              select x;

                    foreach (GPS_STATUS gs in gps)
                    {
                        db.GPS_STATUS.DeleteOnSubmit(gs);
                    }

                    var claimer = from x in db.HHCLAIMERs
                                  where x.IDnumber == id
                                  select x;

                    foreach (HHCLAIMER hh in claimer)
                    {
                        db.HHCLAIMERs.DeleteOnSubmit(hh);
                    }

                    // This join still finds the household even though the claimer row was marked
                    // for deletion above. DeleteOnSubmit only queues the delete, and this query
                    // runs against the database as it currently stands. If the claimer has no
                    // household row, the success message is never set.
                    var household = from x in db.HOUSEHOLDs
                                    from y in db.HHCLAIMERs
                                    where x.HHNumber == y.HHNumber
                                    where y.IDnumber == id
                                    select x;

                    foreach (HOUSEHOLD hh in household)
                    {
                        db.HOUSEHOLDs.DeleteOnSubmit(hh);

                        // The success text is set before SubmitChanges. If the submit throws, the
                        // catch below replaces it with the exception text.
                        lblInfo.ForeColor = Color.DarkBlue;
                        lblInfo.Text = "Successfully deleted";
                    }

                    try
                    {
                        // If this throws, the photo files stay in place.
                        db.SubmitChanges();

                        //the photos go only once the records are gone
                        if (System.IO.File.Exists(originalfilepath))
                        {
                            System.IO.File.Delete(originalfilepath);
                        }

                        if (System.IO.File.Exists(thumbfilepath))
                        {
                            System.IO.File.Delete(thumbfilepath);
                        }
                    }
                    catch (Exception eh)
                    {
                        lblInfo.Text = eh.ToString();
                    }
                }
            }
            else
            {
                lblInfo.ForeColor = Color.Red;
                lblInfo.Text = "ID number not in Database";
            }
        }

        /// <summary>
        /// Looks up the ID typed for photo editing. On a match it shows the household head, shows
        /// the current thumbnail if the file exists, and reveals the upload controls that Page_Load
        /// hides on every request. The head name and household number are encoded before they go
        /// into the label's HTML.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Master m = new Master();

            
            if (m.isinHHCLAIMER(txtidphoto.Text))
            {
                string hhnumber = m.GetHHnumber(txtidphoto.Text);
                lblInfoPhoto.ForeColor = Color.Black;
                lbladd.Text = "Browse photo";
                lblInfoPhoto.Text = "<br/>Household Head: <b>" + HttpUtility.HtmlEncode(m.GetHHHead(hhnumber)) + "</b>";

                // Existence is checked on the server path, while the img tag points at the
                // relative URL Photos/H_thumb.jpg for the same file.
                string imgurl = Server.MapPath("~/Photos/" + hhnumber + "_thumb.jpg");

                if (File.Exists(imgurl))
                {
                    lblcurrentphoto.Text = "<img src=\"Photos/" + HttpUtility.HtmlAttributeEncode(hhnumber) + "_thumb.jpg\" alt=\"[No photo]\" /><br/>Current Photo<br/>refresh page (F5) if not updated<br/><br/>";
                }
                else
                {
                    lblcurrentphoto.Text = "[No photo]<br/><br/>";
                }
                
                fileUploader.Visible = true;
                cmdsavephoto.Visible = true;
                lbladd.Visible = true;
            }
            else
            {
                lblInfoPhoto.ForeColor = Color.Red;
                lblInfoPhoto.Text = "ID number not in Database";
                fileUploader.Visible = false;
                cmdsavephoto.Visible = false;
                lbladd.Visible = false;
            }
        }

        /// <summary>
        /// PhotoUploader reports its outcome by writing a status code into lblphoto. The messages
        /// below read "0" as no file, "1" as saved, "-1" as too large and "-2" as the wrong type.
        /// The tests run in turn, and once a branch replaces the code with a message, the later
        /// tests no longer match.
        /// </summary>
        protected void cmdsavephoto_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            // The household number is read again from txtidphoto, so the photo is stored under
            // whatever ID that box holds when Save is pressed.
            string hhnumber = m.GetHHnumber(txtidphoto.Text);

            PhotoUploader pu = new PhotoUploader();
            pu.savephoto(lblphoto, fileUploader, hhnumber);
            lblphoto.Visible = true;

            if (lblphoto.Text == "0")
            {
                lblphoto.ForeColor = Color.Black;
                lblphoto.Text = "No photo attached";
                fileUploader.Visible = false;
                cmdsavephoto.Visible = false;
                lbladd.Visible = false;
            }

            if (lblphoto.Text == "1")
            {
                lblphoto.Visible = true;
                lblphoto.ForeColor = Color.Blue;
                lblphoto.Text = "Photo successfully saved";
                fileUploader.Visible = false;
                cmdsavephoto.Visible = false;
                lbladd.Visible = false;
            }

            if (lblphoto.Text == "-1")
            {
                lblphoto.ForeColor = Color.Red;
                lblphoto.Text = "File size cannot be larger than 3MB";
            }

            if (lblphoto.Text == "-2")
            {
                lblphoto.ForeColor = Color.Red;
                lblphoto.Text = "Only jpg/jpeg File Type is supported";
            }
        }

        protected void Loadid_Click(object sender, EventArgs e)
        {
        }

        protected void Loadhh_Click(object sender, EventArgs e)
        {
        }

        protected void tree_Click(object sender, EventArgs e)
        {
            disptrees();
        }

        /// <summary>
        /// Draws the tree table for the ID in txtidtree into pnldynatree: a title row, a header
        /// row, one row per COMP_TREE with a remove link, and then a grand total. A message
        /// replaces the table when the ID is unknown or has no trees. The panel is cleared first,
        /// so calling this twice in one request, as Page_Load and the click handlers do, still
        /// leaves a single table.
        /// </summary>
        private void disptrees()
        {
            pnldynatree.Visible = true;
            addtrees.Visible = true;
            pnldynatree.Controls.Clear();

            // An empty ID leaves the panel empty and the message label unchanged.
            if (!txtidtree.Text.Equals(""))
            {
                Master m = new Master();
                double total = 0;

                if (m.isinHHCLAIMER(txtidtree.Text))
                {
                    if (m.hasTrees(txtidtree.Text, ""))
                    {
                        HtmlTable tb = new HtmlTable();

                        HtmlTableRow row = new HtmlTableRow();
                        HtmlTableCell cell = new HtmlTableCell();
                        // The title spans the seven data columns. The eighth header cell, blank
                        // and white, sits over the remove links.
                        cell.ColSpan = 7;
                        cell.InnerText = txtidtree.Text + " - " + m.GetClaimer(txtidtree.Text);
                        row.Controls.Add(cell);
                        row.Align = "center";

                        tb.Controls.Add(row);

                        HtmlTableRow row1 = new HtmlTableRow();
                        HtmlTableCell cell1 = new HtmlTableCell();

                        int count = 0;
                        HtmlTableCell cell2 = new HtmlTableCell();
                        cell2.InnerText = "Trees";
                        HtmlTableCell cell3 = new HtmlTableCell();
                        cell3.InnerText = "GPS N";
                        HtmlTableCell cell4 = new HtmlTableCell();
                        cell4.InnerText = "GPS E";
                        HtmlTableCell cell5 = new HtmlTableCell();
                        cell5.InnerText = "Affecting Project/Task";
                        HtmlTableCell cell6 = new HtmlTableCell();
                        cell6.InnerText = "No. of trees";
                        HtmlTableCell cell10 = new HtmlTableCell();
                        cell10.InnerText = "Unit Price";
                        HtmlTableCell cell7 = new HtmlTableCell();
                        cell7.InnerText = "Total";
                        HtmlTableCell cell9 = new HtmlTableCell();
                        cell9.BgColor = "#FFFFFF";
                        cell9.InnerText = "";


                        row1.Align = "center";
                        row1.BgColor = "#D1DDF1";
                        row1.Controls.Add(cell2);
                        row1.Controls.Add(cell3);
                        row1.Controls.Add(cell4);
                        row1.Controls.Add(cell5);
                        row1.Controls.Add(cell6);
                        row1.Controls.Add(cell10);
                        row1.Controls.Add(cell7);
                        row1.Controls.Add(cell9);

                        tb.Controls.Add(row1);

                        using (DataFenberaDataContext db = new DataFenberaDataContext())
                        {

                            // Reads only the displayed columns, plus TreeCode for the remove link.
                            var trees = from thetree in db.COMP_TREEs
                                        where thetree.IDnumber == txtidtree.Text
                                        select new { thetree.Tree, thetree.Number, thetree.ProjectTask, thetree.GpsN, thetree.GpsE, thetree.TreeCode };

                            foreach (var tree in trees)
                            {
                                count++;
                                // The price is converted to an integer before use. A tree entry
                                // with Number 3 and price 500 gives a row total of 1500, which is
                                // added to the running total.
                                double price = Convert.ToInt32(m.getTreePrice(tree.Tree));
                                double treetotal = tree.Number * price;
                                total += treetotal;

                                string ptask = tree.ProjectTask;

                                // A null or empty project task is shown as "None".
                                if (ptask == "" || ptask == null)
                                {
                                    ptask = "None";
                                }

                                // The IDs treeid1, treeid2 and so on depend only on row order. The
                                // rebuild on the next postback therefore gives the clicked link
                                // the same ID as long as the rows return in the same order. The
                                // TreeCode in CommandArgument tells the handler which row to
                                // delete.
                                HtmlTableCell cell8 = new HtmlTableCell();
                                LinkButton lbd = new LinkButton();
                                lbd.ID = "treeid" + count;
                                lbd.Text = "remove";
                                lbd.CommandArgument = "" + tree.TreeCode;
                                lbd.Command += new CommandEventHandler(this.single_delete_Click);
                                cell8.Controls.Add(lbd);

                                HtmlTableRow row2 = new HtmlTableRow();
                                row2.Align = "center";

                                HtmlTableCell cell11 = new HtmlTableCell();
                                cell11.InnerText = tree.Tree;

                                HtmlTableCell cell12 = new HtmlTableCell();
                                cell12.InnerText = tree.GpsN;

                                HtmlTableCell cell13 = new HtmlTableCell();
                                cell13.InnerText = tree.GpsE;

                                HtmlTableCell cell14 = new HtmlTableCell();
                                cell14.InnerText = ptask;

                                HtmlTableCell cell15 = new HtmlTableCell();
                                cell15.InnerText = "" + tree.Number;

                                HtmlTableCell cell16 = new HtmlTableCell();
                                cell16.InnerText = "" + price;

                                HtmlTableCell cell17 = new HtmlTableCell();
                                cell17.InnerText = "" + treetotal;

                                row2.Controls.Add(cell11);
                                row2.Controls.Add(cell12);
                                row2.Controls.Add(cell13);
                                row2.Controls.Add(cell14);
                                row2.Controls.Add(cell15);
                                row2.Controls.Add(cell16);
                                row2.Controls.Add(cell17);
                                row2.Controls.Add(cell8);
                                tb.Controls.Add(row2);
                            }

                            HtmlTableRow row4 = new HtmlTableRow();
                            HtmlTableCell cell18 = new HtmlTableCell();
                            cell18.Align = "center";
                            cell18.ColSpan = 7;
                            // The grand total adds every row total; rows of 1500 and 200 print as
                            // "Total: 1700FC".
                            cell18.InnerText = "Total: " + total + "FC";

                            row4.Controls.Add(cell18);

                            tb.Controls.Add(row4);


                            pnldynatree.Controls.Add(tb);

                            // Clearing the message removes any earlier "No tree found." or
                            // unknown-ID text.
                            disptree.Text = "";
                        }
                    }
                    else
                    {
                        disptree.ForeColor = Color.Red;
                        disptree.Text = "<br/>No tree found.";
                        addtrees.Visible = true;
                    }
                }
                else
                {
                    addtrees.Visible = false;
                    disptree.ForeColor = Color.Red;
                    disptree.Text = "ID number not in Database";
                }
            }
        }

        /// <summary>
        /// Any access level above zero may edit trees. The tree editor opens in a pop-up on
        /// EditTreesFields.aspx with h=f and the ID. The ID is URL-encoded for the query string and
        /// then JavaScript-string-encoded, because it sits inside a quoted script literal. Clearing
        /// the field panel leaves only the tree table on screen.
        /// </summary>
        protected void addtrees_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            int accesslevel = m.GetAccessLevel(User.Identity.Name);

            if (accesslevel > 0)
            {
                pnldynafield.Controls.Clear();

                ScriptManager.RegisterStartupScript(this, typeof(string), "OPEN_WINDOW", "var Mleft = (screen.width/2)-(760/2);var Mtop = (screen.height/2)-(700/2);window.open( 'EditTreesFields.aspx?h=f&id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtidtree.Text)) + "', null, 'height=300,width=1000,status=yes,toolbar=no,scrollbars=yes,menubar=no,location=no,top='+Mtop+', left='+Mleft+'' );", true);
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }

        /// <summary>
        /// Deletes one tree by ID and TreeCode. It then removes the GPS_STATUS row for the tree's
        /// coordinates only when no other tree or field sits at the same point. The counts are
        /// taken before SubmitChanges, so the tree being deleted is still counted. A total of 1
        /// means it was alone there; a tree and a field sharing coordinates give 2, and the GPS row
        /// is kept.
        /// </summary>
        protected void single_delete_Click(object sender, CommandEventArgs e)
        {
            Master m = new Master();
            int accesslevel = m.GetAccessLevel(User.Identity.Name);
            
            if (accesslevel > 0)
            {
                using (DataFenberaDataContext db = new DataFenberaDataContext())
                {
                    //delete trees
                    var trees = from x in db.COMP_TREEs
                                where x.IDnumber == txtidtree.Text
                                where x.TreeCode == Convert.ToInt32(e.CommandArgument)
                                select x;

                    // These end up holding the coordinates of the last matched tree; because
                    // TreeCode is part of the filter, a single match is the normal case.
                    string gpsn = "";
                    string gpse = "";
                    foreach (COMP_TREE w in trees)
                    {
                        db.COMP_TREEs.DeleteOnSubmit(w);

                        gpsn = w.GpsN;
                        gpse = w.GpsE;
                    }
                    
                    //delete gps_status
                    var fieldsatpoint = from x in db.COMP_FIELDs
                                 where x.GpsN == gpsn
                                 where x.GpsE == gpse
                                 select x;

                    var treesatpoint = from x in db.COMP_TREEs
                                 where x.GpsN == gpsn
                                 where x.GpsE == gpse
                                 select x;

                    if (fieldsatpoint.Count() + treesatpoint.Count() == 1)
                    {
                        var gps_delete = from x in db.GPS_STATUS
                                         where x.GpsN == gpsn
                                         where x.GpsE == gpse
                                         select x;

                        foreach (GPS_STATUS gsd in gps_delete)
                        {
                            db.GPS_STATUS.DeleteOnSubmit(gsd);
                        }
                    }

                    try
                    {
                        // Whether or not the submit succeeds, the table is redrawn below from the
                        // database as it then stands.
                        db.SubmitChanges();
                    }
                    catch (Exception)
                    {
                        Response.Write("<script>alert('The tree could not be removed');</script>");
                    }

                    // Redraws the table so the removed row disappears. The panel is cleared first,
                    // which replaces the table Page_Load built before the delete.
                    this.disptrees();
                }
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }

        protected void field_Click(object sender, EventArgs e)
        {
            this.dispfields();
        }

        /// <summary>
        /// Draws one block per field for the ID in txtidfield into pnldynafield. Each block is a
        /// row of field details with a remove link, followed by a nested table of the field's crops
        /// with price and value. The crop query runs once per field on the same context. The
        /// "Field: 1", "Field: 2" numbering follows row order, not FieldCode.
        /// </summary>
        private void dispfields()
        {
            pnldynafield.Controls.Clear();

            // As in disptrees, an empty ID draws nothing.
            if (!txtidfield.Text.Equals(""))
            {
                Master m = new Master();
                double totalf = 0;

                if (m.isinHHCLAIMER(txtidfield.Text))
                {
                    if (m.hasFields(txtidfield.Text, ""))
                    {
                        using (DataFenberaDataContext db = new DataFenberaDataContext())
                        {
                            //get fields to be displayed in a data table
                            var details = from thefield in db.COMP_FIELDs
                                          where thefield.IDnumber == txtidfield.Text
                                          select new { thefield.Ownership, thefield.Dimension, thefield.Cultiv, thefield.ProjectTask, thefield.FieldCode, thefield.GpsN, thefield.GpsE };

                            //tr to write field info
                            HtmlTable tb = new HtmlTable();

                            HtmlTableRow row = new HtmlTableRow();
                            HtmlTableCell cell = new HtmlTableCell();
                            cell.ColSpan = 7;
                            row.Align = "center";
                            cell.InnerText = txtidfield.Text + " - " + m.GetClaimer(txtidfield.Text);
                            row.Controls.Add(cell);
                            tb.Controls.Add(row);

                            int k = 0;

                            foreach (var j in details)
                            {
                                k++;

                                LinkButton lbd = new LinkButton();
                                lbd.ID = "fieldid" + k;
                                lbd.Text = "remove";
                                // FieldCode is text; a null code becomes an empty argument so the
                                // handler always receives a string.
                                lbd.CommandArgument = j.FieldCode ?? "";
                                lbd.Command += new CommandEventHandler(this.single_field_delete_Click);

                                string ptask = j.ProjectTask;

                                if (ptask == "" || ptask == null)
                                {
                                    ptask = "None";
                                }

                                HtmlTableRow r1 = new HtmlTableRow();
                                HtmlTableCell r2 = new HtmlTableCell();
                                HtmlTableCell r3 = new HtmlTableCell();
                                HtmlTableCell r4 = new HtmlTableCell();
                                HtmlTableCell r5 = new HtmlTableCell();
                                HtmlTableCell r6 = new HtmlTableCell();
                                HtmlTableCell r7 = new HtmlTableCell();
                                HtmlTableCell r8 = new HtmlTableCell();
                                HtmlTableCell r9 = new HtmlTableCell();


                                r2.InnerText = "Field: " + k;
                                r3.InnerText = "GPS N: " + j.GpsN;
                                r4.InnerText = "GPS E: " + j.GpsE;
                                r5.InnerText = "Affecting Project: " + ptask;
                                r6.InnerText = "Ownership: " + j.Ownership;
                                r7.InnerText = "Dimension: " + j.Dimension + "m2";
                                // Cultiv is converted to bool and then turned into display text by
                                // Master.boolvalue.
                                r8.InnerText = "Cultiv. last 12 months: " + m.boolvalue(Convert.ToBoolean(j.Cultiv));
                                r9.Controls.Add(lbd);
                                r9.BgColor = "#FFFFFF";

                                r1.BgColor = "#D1DDF1";
                                r1.Align = "center";
                                r1.Controls.Add(r2);
                                r1.Controls.Add(r3);
                                r1.Controls.Add(r4);
                                r1.Controls.Add(r5);
                                r1.Controls.Add(r6);
                                r1.Controls.Add(r7);
                                r1.Controls.Add(r8);
                                r1.Controls.Add(r9);
                                tb.Controls.Add(r1);

                                //Get crops cultivated
                                var crops = from thecrop in db.COMP_CROPs
                                           where thecrop.FieldCode == j.FieldCode
                                           select new { thecrop.Crop };

                                HtmlTableRow row3 = new HtmlTableRow();
                                HtmlTableCell cel = new HtmlTableCell();
                                cel.ColSpan = 7;
                                cel.Align = "center";

                                // The crop table is added to the page before its rows are filled.
                                // Rows appended to ht in the loop below still show, because ht is
                                // the same object already in the control tree.
                                HtmlTable ht = new HtmlTable();

                                HtmlTableRow rh1 = new HtmlTableRow();
                                rh1.Align = "center";
                                rh1.BgColor = "#EFF3FB";
                                HtmlTableCell rh11 = new HtmlTableCell();
                                HtmlTableCell rh12 = new HtmlTableCell();
                                HtmlTableCell rh13 = new HtmlTableCell();
                                rh11.InnerText = "Crop Type";
                                rh12.InnerText = "Price";
                                rh13.InnerText = "Total";
                                rh1.Controls.Add(rh11);
                                rh1.Controls.Add(rh12);
                                rh1.Controls.Add(rh13);
                                ht.Controls.Add(rh1);
                                cel.Controls.Add(ht);
                                row3.Controls.Add(cel);
                                tb.Controls.Add(row3);

                                foreach (var cr in crops)
                                {
                                    //loop through crops
                                    double cropprice = Convert.ToInt32(m.getCropPrice(cr.Crop));
                                    // A crop's value is the field's dimension times the crop
                                    // price, after the price is converted to an integer. A 200 m2
                                    // field with a crop priced 5 is worth 1000FC. A field with two
                                    // crops counts its area once per crop in totalf.
                                    double croptotal = j.Dimension * cropprice;
                                    totalf = totalf + croptotal;

                                    HtmlTableRow rc1 = new HtmlTableRow();
                                    HtmlTableCell rc2 = new HtmlTableCell();
                                    HtmlTableCell rc3 = new HtmlTableCell();
                                    HtmlTableCell rc4 = new HtmlTableCell();
                                    rc2.InnerText = cr.Crop;
                                    rc3.InnerText = "" + cropprice + "FC";
                                    rc4.InnerText = "" + croptotal + "FC";

                                    rc1.Controls.Add(rc2);
                                    rc1.Controls.Add(rc3);
                                    rc1.Controls.Add(rc4);

                                    ht.Controls.Add(rc1);
                                }
                            }

                            pnldynafield.Controls.Add(tb);

                            // addfields is shown here and in the no-field branch; an unknown ID
                            // hides it.
                            addfields.Visible = true;

                            dispfield.Text = "";
                        }
                    }
                    else
                    {
                        dispfield.ForeColor = Color.Red;
                        dispfield.Text = "<br/>No field found.";
                        addfields.Visible = true;
                    }
                }
                else
                {
                    addfields.Visible = false;
                    dispfield.ForeColor = Color.Red;
                    dispfield.Text = "ID number not in Database";
                }
            }
        }

        /// <summary>
        /// Mirrors addtrees_Click for fields. It uses the same access rule, opens
        /// EditTreesFields.aspx with h=t in a wider window, and clears the tree panel instead.
        /// </summary>
        protected void addfields_Click(object sender, EventArgs e)
        {
            Master m = new Master();
            int accesslevel = m.GetAccessLevel(User.Identity.Name);

            if (accesslevel > 0)
            {
                pnldynatree.Controls.Clear();

                ScriptManager.RegisterStartupScript(this, typeof(string), "OPEN_WINDOW", "var Mleft = (screen.width/2)-(760/2);var Mtop = (screen.height/2)-(700/2);window.open( 'EditTreesFields.aspx?h=t&id=" + HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(txtidfield.Text)) + "', null, 'height=300,width=1220,status=yes,toolbar=no,scrollbars=yes,menubar=no,location=no,top='+Mtop+', left='+Mleft+'' );", true);
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }

        /// <summary>
        /// Removes one field, and the crops recorded under it, for this ID and FieldCode. It then
        /// applies the same rule as single_delete_Click to the shared GPS_STATUS row: the row is
        /// removed only when the field was the last record at its coordinates, counted before the
        /// deletes are submitted.
        /// </summary>
        protected void single_field_delete_Click(object sender, CommandEventArgs e)
        {
            Master m = new Master();
            int accesslevel = m.GetAccessLevel(User.Identity.Name);

            if (accesslevel > 0)
            {
                using (DataFenberaDataContext db = new DataFenberaDataContext())
                {
                    //delete fields & crops
                    var fields = from x in db.COMP_FIELDs
                                 where x.IDnumber == txtidfield.Text
                                 where x.FieldCode.Equals(Convert.ToString(e.CommandArgument))
                                 select x;

                    string gpsn = "";
                    string gpse = "";
                    foreach (COMP_FIELD w in fields)
                    {
                        db.COMP_FIELDs.DeleteOnSubmit(w);

                        gpsn = w.GpsN;
                        gpse = w.GpsE;
                    }

                    // Crops are matched on the same ID and FieldCode, so crops under another
                    // claimer's field with the same code are left alone.
                    var crops = from x in db.COMP_CROPs
                                where x.IDnumber == txtidfield.Text
                                where x.FieldCode.Equals(Convert.ToString(e.CommandArgument))
                                select x;

                    foreach (COMP_CROP cr in crops)
                    {
                        db.COMP_CROPs.DeleteOnSubmit(cr);
                    }

                    //delete gps_status
                    var fieldsatpoint = from x in db.COMP_FIELDs
                                  where x.GpsN == gpsn
                                  where x.GpsE == gpse
                                  select x;

                    var treesatpoint = from x in db.COMP_TREEs
                                  where x.GpsN == gpsn
                                  where x.GpsE == gpse
                                  select x;


                    // The field being deleted is still in the database when counted, so 1 means no
                    // other field or tree shares its coordinates.
                    if (fieldsatpoint.Count() + treesatpoint.Count() == 1)
                    {

                        var gps_delete = from x in db.GPS_STATUS
                                         where x.GpsN == gpsn
                                         where x.GpsE == gpse
                                         select x;

                        foreach (GPS_STATUS gsd in gps_delete)
                        {
                            db.GPS_STATUS.DeleteOnSubmit(gsd);
                        }
                    }

                    try
                    {
                        db.SubmitChanges();
                    }
                    catch (Exception)
                    {
                        Response.Write("<script>alert('The field could not be removed');</script>");
                    }

                    // Redraws the fields so the removed block and its crops disappear.
                    this.dispfields();
                }
            }
            else
            {
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }

        /// <summary>
        /// The form posts in one of two modes, named by hiddenfield. In "ID" mode the household
        /// number comes from txthhnumber and the ID from hiddenid. In "HH" mode the household
        /// number comes from hiddenhhn and the ID from txtid. Values are read from Request by their
        /// posted names, and any other mode passes two empty strings to Update.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            string value = Request["hiddenfield"];
            string hhnumber = "";

            if (value.Equals("ID"))
            {
                hhnumber = Request["txthhnumber"];
            }
            else if (value.Equals("HH"))
            {
                hhnumber = Request["hiddenhhn"];
            }

            string id = "";

            if (value.Equals("ID"))
            {
                id = Request["hiddenid"];
            }

            if (value.Equals("HH"))
            {
                id = Request["txtid"];
            }

            Update(hhnumber, id);
        }

        /// <summary>
        /// Works out which key the edit came through and renumbers the other key before saving the
        /// rest. A known ID means the household number may have changed, so the household is
        /// renamed. Otherwise, a known household number means the ID may have changed, and the ID
        /// is renamed. When neither key is known, nothing is saved and no message is shown.
        /// </summary>
        private void Update(string hhnumber, string id)
        {
            lblpersonalinfo.Text = "";

            string village, hhhead, FirstName, MiddleName, FamilyName, Interviewer;
            DateTime date;

            village = Request["DropDownVillage"];
            hhhead = Request["txthead"];
            // The date box is parsed with the server culture. A failed parse stops the update
            // before any database work.
            if (!DateTime.TryParse(txtinterviewdate.Text, out date))
            {
                lblpersonalinfo.Text = "Please enter the interview date (mm/dd/yyyy)";
                return;
            }

            FirstName = Request["txtFirstName"];
            MiddleName = Request["txtMidname"];
            FamilyName = Request["txtFamname"];
            Interviewer = Request["DropDownInterviewer"];
            bool Supervisor = false;
            bool Chief = false;

            // Only the exact value "Yes" sets each flag, matching the text returned by the
            // Supervised and Chiefed page methods.
            if (Request["DropDownSupervisor"].Equals("Yes"))
            {
                Supervisor = true;
            }

            if (Request["DropDownChef"].Equals("Yes"))
            {
                Chief = true;
            }

            Master m = new Master();

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                // The ID check comes first, so when both keys exist, the edit is treated as coming
                // through the ID.
                if (m.isinHHCLAIMER(id))
                {
                    //We are updating through the ID number
                    //if the household number changed, renumber the household

                    var h = from hh in db.HOUSEHOLDs
                            where hh.HHNumber == m.GetHHnumber(id)
                            select hh;

                    // The household is found by the ID's current household number. If the entered
                    // number differs, the stored procedure renumbers it. The procedure runs at the
                    // call, not at SubmitChanges, so the Update below already finds rows under the
                    // new number.
                    foreach (HOUSEHOLD i in h)
                    {
                        if (!i.HHNumber.Equals(hhnumber))
                        {
                            db.Proc_Edit_household_number(i.HHNumber, hhnumber);
                        }
                    }

                    Update(village, hhnumber, hhhead, date, id, FirstName, MiddleName, FamilyName, Interviewer, Supervisor, Chief);
                }
                else
                {
                    if (m.isinHOUSEHOLD(hhnumber))
                    {
                        //We are updating through the HH number
                        var h = from hh in db.HHCLAIMERs
                                where hh.IDnumber == m.GetID(hhnumber)
                                select hh;

                        // The claimer is found by the household's current ID. A different entered
                        // ID is applied through the ID-renumbering procedure before the remaining
                        // values are written.
                        foreach (HHCLAIMER i in h)
                        {
                            if (!i.IDnumber.Equals(id))
                            {
                                db.Proc_Edit_id_number(i.IDnumber, id);
                            }
                        }

                        Update(village, hhnumber, hhhead, date, id, FirstName, MiddleName, FamilyName, Interviewer, Supervisor, Chief);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the edited values onto the household found through the ID and the claimer found
        /// through the household number. Both lookups run after any renumbering, so the new keys
        /// locate the rows. Each property is assigned only when it differs, and all changes go out
        /// in one SubmitChanges. Success alerts the user; failure puts the exception text in
        /// lblpersonalinfo.
        /// </summary>
        private void Update(string village, string hhnumber, string hhhead, DateTime date, string id, string FirstName, string MiddleName, string FamilyName, string Interviewer, bool Supervisor, bool Chief)
        {
            Master m = new Master();

            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                var h = from hh in db.HOUSEHOLDs
                        where hh.HHNumber == m.GetHHnumber(id)
                        select hh;

                foreach (HOUSEHOLD i in h)
                {
                    if (!i.Village.Equals(village))
                    {
                        i.Village = village;
                    }

                    if (!i.HHhead.Equals(hhhead))
                    {
                        i.HHhead = hhhead;
                    }

                    if (!i.InterviewDate.Equals(date))
                    {
                        i.InterviewDate = date;
                    }
                }

                var hq = from theid in db.HHCLAIMERs
                         where theid.IDnumber == m.GetID(hhnumber)
                         select theid;

                foreach (HHCLAIMER i in hq)
                {
                    if (!i.HHFirstName.Equals(FirstName))
                    {
                        i.HHFirstName = FirstName;
                    }

                    // Compared with !=, which also works when the stored middle name is null; the
                    // interviewer and both flags are compared the same way.
                    if (i.HHMiddleName != MiddleName)
                    {
                        i.HHMiddleName = MiddleName;
                    }

                    if (!i.HHFamName.Equals(FamilyName))
                    {
                        i.HHFamName = FamilyName;
                    }

                    if (i.Interviewer != Interviewer)
                    {
                        i.Interviewer = Interviewer;
                    }

                    if (i.Supervised != Supervisor)
                    {
                        i.Supervised = Supervisor;
                    }

                    if (i.Chiefed != Chief)
                    {
                        i.Chiefed = Chief;
                    }
                }

                try
                {
                    // Only the properties assigned above are written, because the context tracks
                    // which entities were modified.
                    db.SubmitChanges();
                    
                    lblpersonalinfo.Text = "";
                    Response.Write("<script>alert('Information saved.');</script>");
                }
                catch (Exception xe)
                {
                    lblpersonalinfo.Text = "Error in updating record: " + xe.ToString();
                }
            }
        }

        private void SaveClaimer(string id, string FirstName, string MiddleName, string FamilyName, string HHNumber, string Interviewer, bool Supervisor, bool Chief)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                HHCLAIMER kh = new HHCLAIMER();

                if (id != null || id != "")
                {
                    kh.IDnumber = id;
                }

                if (FirstName != null || FirstName != "")
                {
                    kh.HHFirstName = FirstName;
                }

                if (MiddleName != null || MiddleName != "")
                {
                    kh.HHMiddleName = MiddleName;
                }

                if (FamilyName != null || FamilyName != "")
                {
                    kh.HHFamName = FamilyName;
                }

                if (HHNumber != null || HHNumber != "")
                {
                    kh.HHNumber = HHNumber;
                }

                if (Interviewer != null || Interviewer != "")
                {
                    kh.Interviewer = Interviewer;
                }

                kh.Supervised = Supervisor;
                kh.Chiefed = Chief;
                kh.AgriCompStatus = false;

                db.HHCLAIMERs.InsertOnSubmit(kh);
                db.SubmitChanges();
            }
        }

        private void SaveHousehold(string Village, string HHNumber, string HHhead, DateTime date)
        {
            using (DataFenberaDataContext db = new DataFenberaDataContext())
            {
                HOUSEHOLD kh = new HOUSEHOLD();

                if (Village != null || Village != "")
                {
                    kh.Village = Village;
                }

                if (HHNumber != null || HHNumber != "")
                {
                    kh.HHNumber = HHNumber;
                }

                if (HHhead != null || HHhead != "")
                {
                    kh.HHhead = HHhead;
                }

                kh.InterviewDate = date;

                db.HOUSEHOLDs.InsertOnSubmit(kh);
                db.SubmitChanges();
            }
        }
    }
}
