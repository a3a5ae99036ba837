/*
 * Removes stored records and photo files, either for one ID number or for everything. Each delete
 * button creates a fresh DataFenberaDataContext. It queues deletions table by table in a fixed
 * order (COMP_CROPs, COMP_FIELDs, COMP_TREEs, FURTHER_INFOs, HHCLAIMERs, then HOUSEHOLDs) and
 * commits them with one SubmitChanges call. Photos under ~/Photos/ are removed as well. Progress
 * lines and any exception text are written as HTML into lbllog, and Page_Load does nothing, so all
 * work happens in the click handlers.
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

namespace telraria
{
    public class denied : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox txtid;
        protected Button cmddeleteid;
        protected Button cmddeleteall;
        /// <summary>
        /// Receives HTML fragments joined by &lt;br/&gt;, so the appended text is rendered as
        /// markup rather than plain text.
        /// </summary>
        protected Label lbllog;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void cmddeleteid_Click(object sender, EventArgs e)
        {
            // The text box value is passed unchanged and used as-is in every IDnumber comparison
            // below.
            deleteid(txtid.Text);
        }

        void deletevoid(string id) {
            DataFenberaDataContext db = new DataFenberaDataContext();
            //households that have claimers

            var z = from x in db.HOUSEHOLDs
                    from y in db.HHCLAIMERs
                    where  x.HHNumber == y.HHNumber
                    select x;

            foreach (var x in z)
            {
                db.HOUSEHOLDs.DeleteOnSubmit(x);
            }
        }

        /// <summary>
        /// Deletes the photo files named after the household number, then the rows keyed by this
        /// IDnumber in five tables, plus the households linked through this ID's claimer rows.
        /// </summary>
        void deleteid(string id) {

            Master m = new Master();
            // The household number names the photo files; for a household number 42 the paths are
            // ~/Photos/42.jpg and ~/Photos/42_thumb.jpg.
            string hhnum = m.GetHHnumber(id);
            // Clearing the log first means each run shows only its own messages; the delete-all
            // handler does not clear it.
            lbllog.Text = "";
            //delete household photos (if any)
            string photoFolder = Server.MapPath("~/Photos/");
            string photopath = photoFolder + hhnum + ".jpg";
            string thumbpath = photoFolder + hhnum + "_thumb.jpg";
            // Files are removed immediately, before any database change is submitted, so they stay
            // deleted even if SubmitChanges later throws.
            if (System.IO.File.Exists(photopath))
            {
                System.IO.File.Delete(photopath);
                lbllog.Text += photopath + " deleted <br/>";
            }
            if (System.IO.File.Exists(thumbpath))
            {
                System.IO.File.Delete(thumbpath);
                lbllog.Text += thumbpath + " deleted <br/>";
            }
            DataFenberaDataContext db = new DataFenberaDataContext();
            //first delete COMP_CROPs
            var crops = from x in db.COMP_CROPs
                        where x.IDnumber == id
                       select x;

            // DeleteOnSubmit only marks each row; nothing reaches the database until
            // SubmitChanges, and one log line is added per row found.
            foreach (var x in crops)
            {
                lbllog.Text += "trying to delete in COMP_CROPs<br/>";
                db.COMP_CROPs.DeleteOnSubmit(x);
            }
            //secondly delete COMP_FIELDs
            var fields = from x in db.COMP_FIELDs
                        where x.IDnumber == id
                        select x;

            foreach (var x in fields)
            {
                lbllog.Text += "trying to delete in COMP_FIELDs<br/>";
                db.COMP_FIELDs.DeleteOnSubmit(x);
            }

            //thirdly delete COMP_TREEs
            var trees = from x in db.COMP_TREEs
                        where x.IDnumber == id
                        select x;

            foreach (var x in trees)
            {
                lbllog.Text += "trying to delete in COMP_TREEs<br/>";
                db.COMP_TREEs.DeleteOnSubmit(x);
            }

            //fourthly delete FURTHER_INFOs
            var infos = from x in db.FURTHER_INFOs
                        where x.IDnumber == id
                        select x;

            foreach (var x in infos)
            {
                lbllog.Text += "trying to delete in FURTHER_INFOs<br/>";
                db.FURTHER_INFOs.DeleteOnSubmit(x);
            }

            //fifth delete claimers
            var claimers = from x in db.HHCLAIMERs
                           where x.IDnumber == id
                           select x;

            foreach (var x in claimers)
            {
                lbllog.Text += "trying to delete in HHCLAIMERs<br/>";
                db.HHCLAIMERs.DeleteOnSubmit(x);
            }
            // sixth delete households

            var households = from x in db.HOUSEHOLDs
                        from y in db.HHCLAIMERs
                        where  x.HHNumber == y.HHNumber && y.IDnumber == id
                        select x;

            foreach (var x in households)
            {
                lbllog.Text += "trying to delete in HOUSEHOLDs<br/>";
                db.HOUSEHOLDs.DeleteOnSubmit(x);
            }



            try
            {
                // Sends all queued deletes together; on failure the catch replaces the whole log,
                // including the photo messages, with the exception text.
                db.SubmitChanges();
            }
            catch (Exception ex)
            {
                lbllog.Text = ex.ToString();
            }
        }

        /// <summary>
        /// Deletes every row in the same six tables with no filter, then empties the photo folder,
        /// but only if the database commit succeeded.
        /// </summary>
        protected void cmddeleteall_Click(object sender, EventArgs e)
        {
            // lbllog is not cleared here, so messages are appended after whatever text the label
            // already holds.
            DataFenberaDataContext db = new DataFenberaDataContext();
            //first delete COMP_CROPs
            var crops = from x in db.COMP_CROPs
                        select x;

            foreach (var x in crops)
            {
                lbllog.Text += "trying to delete ALL in COMP_CROPs<br/>";
                db.COMP_CROPs.DeleteOnSubmit(x);
            }
            //secondly delete COMP_FIELDs
            var fields = from x in db.COMP_FIELDs
                         select x;

            foreach (var x in fields)
            {
                lbllog.Text += "trying to delete ALL in COMP_FIELDs<br/>";
                db.COMP_FIELDs.DeleteOnSubmit(x);
            }

            //thirdly delete COMP_TREEs
            var trees = from x in db.COMP_TREEs
                        select x;

            foreach (var x in trees)
            {
                lbllog.Text += "trying to delete ALL in COMP_TREEs<br/>";
                db.COMP_TREEs.DeleteOnSubmit(x);
            }

            //fourthly delete FURTHER_INFOs
            var infos = from x in db.FURTHER_INFOs
                        select x;

            foreach (var x in infos)
            {
                lbllog.Text += "trying to delete ALL in FURTHER_INFOs<br/>";
                db.FURTHER_INFOs.DeleteOnSubmit(x);
            }

            //fifth delete claimers
            var claimers = from x in db.HHCLAIMERs
                           select x;

            foreach (var x in claimers)
            {
                lbllog.Text += "trying to delete ALL in HHCLAIMERs<br/>";
                db.HHCLAIMERs.DeleteOnSubmit(x);
            }
            // sixth delete households

            var households = from x in db.HOUSEHOLDs
                             select x;

            foreach (var x in households)
            {
                lbllog.Text += "trying to delete ALL in HOUSEHOLDs<br/>";
                db.HOUSEHOLDs.DeleteOnSubmit(x);
            }



            try
            {
                db.SubmitChanges();
            }
            catch (Exception ex)
            {
                lbllog.Text = ex.ToString();
                // Returning here leaves the photos in place when the submit fails; they are
                // removed only after a successful commit.
                return;
            }

            //last of all -- delete all photos
            DirectoryInfo directory = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/Photos/"));
            // Deletes every file directly inside ~/Photos/ and logs each file's name.
            foreach (FileInfo file in directory.GetFiles()) { file.Delete(); lbllog.Text += file + " deleted<br/>"; };
            // Subfolders are deleted recursively with all their contents; the same fixed log line
            // is added for each one.
            foreach (DirectoryInfo subDirectory in directory.GetDirectories()) { subDirectory.Delete(true); lbllog.Text += "dir.Delete(true)<br/>"; }

        }
    }
}
