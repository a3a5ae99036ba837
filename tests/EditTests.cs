/*
 * Seeds claimants straight into the database with numbers from U and Gps, then drives
 * AgriEdit.aspx. Page methods go through Method, saves go through PostBack with the hidden fields
 * Form fills, and removals go through links found by RemoveLink. Rows and GpsRows count what
 * remains in each table after each step, and the photo checks reuse PhotoCaptureTests.Jpeg and
 * Photo. Random six-digit suffixes give each run new numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace telraria.Tests
{
    // AgriEdit.aspx: a claimant loaded by ID or household number and saved (renumbering the
    // household or the ID), trees and fields removed one by one, the photo changed, the claimant deleted.
    public class AgriEditTests
    {
        const string Page = "AgriEdit.aspx";
        const string P = "ctl00$MainContent$";
        static readonly Random Rnd = new Random();

        /// <summary>
        /// Example: U("i") gives "TC-i" plus six digits from 100000 to 999998, since Next excludes
        /// its upper bound.
        /// </summary>
        static string U(string tag) { return "TC-" + tag + Rnd.Next(100000, 999999); }

        // A GPS point of its own (the columns hold 7 characters).
        static string[] Gps() { return new[] { "N" + Rnd.Next(100000, 999999), "E" + Rnd.Next(100000, 999999) }; }

        /// <summary>
        /// Fixed details that the getters in the first test read back; Form's values replace them
        /// on save.
        /// </summary>
        static void NewClaimant(string id, string hh)
        {
            var db = Site.Db();
            db.HOUSEHOLDs.InsertOnSubmit(new HOUSEHOLD { HHNumber = hh, Village = "Durba", HHhead = "Head " + hh, InterviewDate = new DateTime(2024, 3, 5) });
            db.HHCLAIMERs.InsertOnSubmit(new HHCLAIMER { IDnumber = id, HHFirstName = "Ann", HHMiddleName = "B", HHFamName = "Cole", HHNumber = hh,
                Interviewer = "Jean Ngoy", Supervised = true, Chiefed = false });
            db.SubmitChanges();
        }

        // Adds trees (t), fields with two crops (f), a GPS status (g) and further info (i) at one point.
        static void Add(string id, string what, string[] gps, string fieldCode = null)
        {
            var db = Site.Db();
            // what is searched for letters, so "tfgi" adds all four. fieldCode is needed with "f",
            // because the field and both of its crops carry it.
            if (what.Contains("t")) db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = id, Tree = "Mango", Number = 2, GpsN = gps[0], GpsE = gps[1] });
            if (what.Contains("f"))
            {
                db.COMP_FIELDs.InsertOnSubmit(new COMP_FIELD { IDnumber = id, FieldCode = fieldCode, Ownership = "Owner", Dimension = 10, Cultiv = true, GpsN = gps[0], GpsE = gps[1] });
                foreach (string crop in new[] { "Maize", "Beans" })
                    db.COMP_CROPs.InsertOnSubmit(new COMP_CROP { IDnumber = id, FieldCode = fieldCode, Crop = crop });
            }
            // GPS_STATUS names its ID column IDNumber, unlike the other tables.
            if (what.Contains("g")) db.GPS_STATUS.InsertOnSubmit(new GPS_STATUS { IDNumber = id, GpsN = gps[0], GpsE = gps[1], Status = false });
            if (what.Contains("i")) db.FURTHER_INFOs.InsertOnSubmit(new FURTHER_INFO { IDnumber = id, Location = "Here" });
            db.SubmitChanges();
        }

        // Rows holding this ID: claimer, trees, fields, crops, GPS points, further info.
        static int[] Rows(string id)
        {
            var db = Site.Db();
            // The order is fixed: one claimant seeded with Add(id, "tfgi") gives {1, 1, 1, 2, 1,
            // 1}, with two crops for the single field.
            return new[] { db.HHCLAIMERs.Count(x => x.IDnumber == id), db.COMP_TREEs.Count(x => x.IDnumber == id), db.COMP_FIELDs.Count(x => x.IDnumber == id),
                db.COMP_CROPs.Count(x => x.IDnumber == id), db.GPS_STATUS.Count(x => x.IDNumber == id), db.FURTHER_INFOs.Count(x => x.IDnumber == id) };
        }

        /// <summary>
        /// Counts status rows at the point whatever ID holds them.
        /// </summary>
        static int GpsRows(string[] gps) { return Site.Db().GPS_STATUS.Count(x => x.GpsN == gps[0] && x.GpsE == gps[1]); }

        static string Method(Site s, string method, string args)
        {
            // args is placed raw inside the JSON string; the numbers here contain no quotes.
            string json = s.PageMethod(Page, method, "{\"args\":\"" + args + "\"}");
            // When the reply has no "d" string the match fails and the group reads "", so failures
            // compare as empty text.
            return Regex.Match(json, "\"d\":\"([^\"]*)\"").Groups[1].Value;
        }

        // What the page script posts after loading (mode "ID" or "HH"), with new details typed in.
        static Dictionary<string, string> Form(string mode, string id, string hh, string txtid, string txthh)
        {
            // hiddenfield, hiddenid and hiddenhhn carry the mode and the numbers as loaded, while
            // txtid and txthhnumber carry the numbers to save; a differing value renumbers that
            // record.
            return new Dictionary<string, string> {
                { "hiddenfield", mode }, { "hiddenid", id }, { "hiddenhhn", hh }, { "txtid", txtid }, { "txthhnumber", txthh },
                { "DropDownVillage", "Mege" }, { "txthead", "New head" }, { P + "txtinterviewdate", "04/06/2025" }, { "DropDownInterviewer", "Paul Dhedonga" },
                { "txtFirstName", "Ada" }, { "txtMidname", "M" }, { "txtFamname", "Diaz" }, { "DropDownSupervisor", "No" }, { "DropDownChef", "Yes" } };
        }

        static void AssertSaved(string id, string hh)
        {
            var db = Site.Db();
            HOUSEHOLD h = db.HOUSEHOLDs.Single(x => x.HHNumber == hh);
            HHCLAIMER c = db.HHCLAIMERs.Single(x => x.IDnumber == id);
            // The expected values mirror Form: Supervisor "No" is Supervised false and Chef "Yes"
            // is Chiefed true.
            Assert.Equal(new object[] { "Mege", "New head", new DateTime(2025, 4, 6), hh, "Ada", "M", "Diaz", "Paul Dhedonga", false, true },
                new object[] { h.Village, h.HHhead, h.InterviewDate, c.HHNumber, c.HHFirstName, c.HHMiddleName, c.HHFamName, c.Interviewer, c.Supervised, c.Chiefed });
        }

        // The __doPostBack target of the first "remove" link after this text.
        static string RemoveLink(string html, string text)
        {
            int at = html.IndexOf(text);
            Assert.True(at >= 0, text + " not listed");
            // Accepts the opening quote plain or encoded as &#39; and stops at the next quote or
            // "&". It yields "" when no link follows the text.
            return Regex.Match(html.Substring(at), "__doPostBack\\((?:'|&#39;)([^'&]+)").Groups[1].Value;
        }

        [Fact]
        public void LoadedByIdSavesDetailsAndRenumbersHousehold()
        {
            string id = U("i"), hh = U("h"), newHh = U("n");
            NewClaimant(id, hh);
            Site s = Site.Login("clerk", "clerk2026");

            // Page methods answer for the logged-in session, while a new Site with no login gets
            // "" from Getfirstname.
            Assert.Equal("yes", Method(s, "IdinDB", id));
            Assert.Equal("no", Method(s, "IdinDB", id + "x"));
            Assert.Equal("no", Method(s, "HhinDB", hh + "x"));
            Assert.Equal("", Method(new Site(), "Getfirstname", id));
            // Getters return text: the interview date as mm/dd/yyyy and the two flags as
            // "Yes"/"No".
            Assert.Equal(new[] { hh, "Head " + hh, "Durba", "03/05/2024", "Jean Ngoy", "Ann", "B", "Cole", "Yes", "No" },
                new[] { "Gethhnum", "Gethhhead", "GetVillage", "GetIntDate", "GetInterviewer", "Getfirstname", "Getmiddlename", "Getfamilyname", "Supervised", "Chiefed" }
                    .Select(m => Method(s, m, id)));

            // In ID mode with a new household number, the household is renumbered and no row keeps
            // the old number.
            string html = s.PostBack(Page, s.Get(Page), Form("ID", id, hh, id, newHh), P + "Button2");
            Assert.Contains("Information saved.", html);
            Assert.False(Site.Db().HOUSEHOLDs.Any(x => x.HHNumber == hh));
            AssertSaved(id, newHh);
        }

        [Fact]
        public void LoadedByHouseholdNumberSavesDetailsAndRenumbersIdInEveryTable()
        {
            string id = U("i"), hh = U("h"), newId = U("n");
            NewClaimant(id, hh);
            Add(id, "tfgi", Gps(), id + "-1");
            var db = Site.Db();
            // The middle name is nulled so Getmiddlename is shown answering "" for a missing
            // value.
            db.HHCLAIMERs.Single(x => x.IDnumber == id).HHMiddleName = null;
            db.SubmitChanges();
            Site s = Site.Login("clerk", "clerk2026");

            Assert.Equal("yes", Method(s, "HhinDB", hh));
            Assert.Equal("", Method(s, "Getmiddlename", id));
            Assert.Equal(id, Method(s, "Getidnum", hh));

            // In HH mode with a new ID, every table's rows move to newId, including both crops.
            string html = s.PostBack(Page, s.Get(Page), Form("HH", id, hh, newId, hh), P + "Button2");
            Assert.Contains("Information saved.", html);
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Rows(id));
            Assert.Equal(new[] { 1, 1, 1, 2, 1, 1 }, Rows(newId));
            AssertSaved(newId, hh);
        }

        [Fact]
        public void RemovingTreeDropsGpsPointOnlyWhenNothingElseHoldsIt()
        {
            string id = U("i"), hh = U("h");
            // alone holds one tree and its status row, and shared holds a tree, a field and a
            // status row.
            string[] alone = Gps(), shared = Gps();
            NewClaimant(id, hh);
            Add(id, "tg", alone);
            Add(id, "tfg", shared, id + "-1");
            Site s = Site.Login("clerk", "clerk2026");

            // Lists trees by ID; the heading shows the ID with first and family names.
            string html = s.PostBack(Page, s.Get(Page), new Dictionary<string, string> { { P + "txtidtree", id } }, P + "tree");
            Assert.Contains(id + " - Ann Cole", html);
            // Posts the remove link found after alone's GPS N with an empty argument; that tree
            // and its now unused status row go.
            html = s.PostBack(Page, html, null, RemoveLink(html, alone[0]), "");
            Assert.Equal(new[] { 1, 0 }, new[] { Site.Db().COMP_TREEs.Count(x => x.IDnumber == id), GpsRows(alone) });
            // The shared point keeps its status row because its field still uses it.
            html = s.PostBack(Page, html, null, RemoveLink(html, shared[0]), "");
            Assert.Equal(new[] { 0, 1 }, new[] { Site.Db().COMP_TREEs.Count(x => x.IDnumber == id), GpsRows(shared) });
            Assert.Contains("No tree found.", html);

            // addtrees links to EditTreesFields.aspx with h=f, as asserted.
            html = s.PostBack(Page, html, null, P + "addtrees");
            Assert.Contains("EditTreesFields.aspx?h=f&id=" + id, html);
        }

        [Fact]
        public void RemovingFieldDeletesItsCropsAndDropsGpsPointOnlyWhenNothingElseHoldsIt()
        {
            string id = U("i"), hh = U("h");
            string[] alone = Gps(), shared = Gps();
            NewClaimant(id, hh);
            Add(id, "fg", alone, id + "-1");
            Add(id, "tfg", shared, id + "-2");
            Site s = Site.Login("clerk", "clerk2026");

            string html = s.PostBack(Page, s.Get(Page), new Dictionary<string, string> { { P + "txtidfield", id } }, P + "field");
            Assert.Contains("GPS N: " + alone[0], html);
            html = s.PostBack(Page, html, null, RemoveLink(html, "GPS N: " + alone[0]), "");
            // The removed field's two crops go with it (4 to 2), along with the alone point's
            // status row.
            Assert.Equal(new[] { 1, 2, 0 }, new[] { Site.Db().COMP_FIELDs.Count(x => x.IDnumber == id), Site.Db().COMP_CROPs.Count(x => x.IDnumber == id), GpsRows(alone) });
            html = s.PostBack(Page, html, null, RemoveLink(html, "GPS N: " + shared[0]), "");
            // The status row at shared stays because its tree still holds the point.
            Assert.Equal(new[] { 0, 0, 1 }, new[] { Site.Db().COMP_FIELDs.Count(x => x.IDnumber == id), Site.Db().COMP_CROPs.Count(x => x.IDnumber == id), GpsRows(shared) });
            Assert.Contains("No field found.", html);

            // addfields links with h=t.
            html = s.PostBack(Page, html, null, P + "addfields");
            Assert.Contains("EditTreesFields.aspx?h=t&id=" + id, html);
        }

        static string FindPhoto(Site s, string id)
        {
            // Photo search by ID through Button1, from a freshly fetched page each time.
            return s.PostBack(Page, s.Get(Page), new Dictionary<string, string> { { P + "txtidphoto", id } }, P + "Button1");
        }

        [Fact]
        public void PhotoIsShownAndReplacedWithJpegOnly()
        {
            string id = U("i"), hh = U("h");
            NewClaimant(id, hh);
            var db = Site.Db();
            // Markup in the head's name must come back encoded in the photo panel.
            db.HOUSEHOLDs.Single(x => x.HHNumber == hh).HHhead = "Head <i>" + hh;
            db.SubmitChanges();
            Site s = Site.Login("clerk", "clerk2026");

            Assert.Contains("ID number not in Database", FindPhoto(s, id + "x"));
            string html = FindPhoto(s, id);
            Assert.Contains("Household Head: <b>Head &lt;i&gt;" + hh + "</b>", html);
            Assert.Contains("[No photo]", html);

            // A .png name is refused and PhotoPath stays null.
            Assert.Contains("Only jpg/jpeg File Type is supported", s.PostFile(Page, html, null, P + "cmdsavephoto", P + "fileUploader", "head.png", PhotoCaptureTests.Jpeg));
            Assert.Null(Site.Db().HOUSEHOLDs.Single(x => x.HHNumber == hh).PhotoPath);

            Assert.Contains("Photo successfully saved", s.PostFile(Page, html, null, P + "cmdsavephoto", P + "fileUploader", "head.jpg", PhotoCaptureTests.Jpeg));
            Assert.Equal("1", Site.Db().HOUSEHOLDs.Single(x => x.HHNumber == hh).PhotoPath);
            Assert.True(File.Exists(PhotoCaptureTests.Photo(hh + ".jpg")) && File.Exists(PhotoCaptureTests.Photo(hh + "_thumb.jpg")));
            // After the save the search shows the thumbnail under Photos/.
            Assert.Contains("<img src=\"Photos/" + hh + "_thumb.jpg\"", FindPhoto(s, id));
        }

        [Fact]
        public void DeleteIsRefusedBelowLevel3AndRemovesEverythingAtLevel3()
        {
            string id = U("i"), hh = U("h");
            NewClaimant(id, hh);
            Add(id, "tfgi", Gps(), id + "-1");
            Site clerk = Site.Login("clerk", "clerk2026");
            string html = FindPhoto(clerk, id);
            // The clerk uploads a photo so that the delete has files to remove.
            clerk.PostFile(Page, html, null, P + "cmdsavephoto", P + "fileUploader", "head.jpg", PhotoCaptureTests.Jpeg);
            var delete = new Dictionary<string, string> { { P + "idtxt", id } };

            Site officer = Site.Login("officer", "officer2026");
            // The officer is refused, and no row or file is removed.
            Assert.Contains("You do not have the sufficient privileges", officer.PostBack(Page, officer.Get(Page), delete, P + "btnDelete"));
            Assert.Equal(new[] { 1, 1, 1, 2, 1, 1 }, Rows(id));
            Assert.True(File.Exists(PhotoCaptureTests.Photo(hh + "_thumb.jpg")));

            Site admin = Site.Login("admin", "admin2026");
            // The admin's delete removes every row for the ID, the household and both photo files;
            // a repeat then reports the ID missing.
            Assert.Contains("Successfully deleted", admin.PostBack(Page, admin.Get(Page), delete, P + "btnDelete"));
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0 }, Rows(id));
            Assert.False(Site.Db().HOUSEHOLDs.Any(x => x.HHNumber == hh));
            Assert.False(File.Exists(PhotoCaptureTests.Photo(hh + ".jpg")) || File.Exists(PhotoCaptureTests.Photo(hh + "_thumb.jpg")));
            Assert.Contains("ID number not in Database", admin.PostBack(Page, admin.Get(Page), delete, P + "btnDelete"));
        }
    }
}
