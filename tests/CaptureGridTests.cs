/*
 * Drives the capture pages through Site the way a browser would, then checks the database and the
 * photo folder for what each save left behind. AgriCaptureTests fetch AgriCapture.aspx and read
 * grid control names out of the rendered html with Name. They fill a form built by Household and
 * post it with cmdsave, then open a fresh Site.Db() to read what was written. PhotoCaptureTests
 * upload the Jpeg bytes to Confirmation.aspx and CaptureClaimer.aspx and look for the files under
 * Photo. Every household and ID number starts with K and each test uses its own suffixes, so tests
 * never read one another's rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace telraria.Tests
{
    // The grid capture form AgriCapture.aspx: household, claimant, tree/field/crop grids and
    // further information, saved with cmdsave and landing on Confirmation.aspx.
    public class AgriCaptureTests
    {
        public const string K = "TB1-";
        /// <summary>
        /// Prepended to bare control ids to give the posted names of controls outside the grids,
        /// for example P + "txtid".
        /// </summary>
        const string P = "ctl00$MainContent$";

        // The full name of the n-th (0-based) grid control whose name ends with "$" + id.
        public static string Name(string html, string id, int n = 0)
        {
            // The regex needs a "$" right before id and the closing quote right after it, so
            // "DropCropType" never matches "DropCropType3", and Regex.Escape keeps an id such as
            // "CheckLast12$0" literal. Distinct counts a name once even if several inputs carry
            // it. Example: if the page holds "x$r1$txtDimension" and "x$r2$txtDimension", then n =
            // 1 gives "x$r2$txtDimension". ElementAt throws when fewer than n + 1 names exist,
            // which fails the test at that step.
            return Regex.Matches(html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ElementAt(n);
        }

        /// <summary>
        /// Household and claimant fields under full P names. Village and interviewer are the first
        /// by name in the database, so they are values the tables hold. hh and id become the
        /// household and ID numbers, and the fixed texts, such as the location, are what the save
        /// test reads back.
        /// </summary>
        static Dictionary<string, string> Household(string hh, string id)
        {
            var db = Site.Db();
            return new Dictionary<string, string> {
                { P + "DropDownVillage", db.VILLAGEs.OrderBy(v => v.Name).First().Name }, { P + "txthhnumber", hh },
                { P + "txthead", "Head " + hh }, { P + "txtinterviewdate", "03/14/2026" }, { P + "txtid", id },
                { P + "txtFirstName", "Ana" }, { P + "txtMidname", "M" }, { P + "txtFamname", "Kabila" },
                { P + "DropDownInterviewer", db.INTERVIEWERs.OrderBy(i => i.Name).First().Name },
                { P + "txtLocation", "Near the river" }, { P + "txtRespCom", "resp" }, { P + "txtFieldCom", "field" } };
        }

        /// <summary>
        /// Fills only the first row of the tree, field and crop grids and leaves chkTrees and
        /// chkFields unticked, so every grid is saved. The asserts then find each table's rows by
        /// the ID number.
        /// </summary>
        [Fact]
        public void GridCaptureSavesEverythingAndLandsOnConfirmation()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("AgriCapture.aspx");
            var db = Site.Db();
            // Each option is the first by name in its table, so the posted text is one the
            // dropdowns and tables know.
            string tree = db.TREEs.OrderBy(t => t.Name).First().Name, crop = db.CROPs.OrderBy(c => c.Name).First().Name;
            string project = db.PROJECTs.OrderBy(p => p.Name).First().Name, title = db.FIELDSOWNERSHIPs.OrderBy(o => o.Title).First().Title;
            var f = Household(K + "G1", K + "I1");
            f[Name(html, "DropDownTree")] = tree; f[Name(html, "txtProductive")] = "4";
            f[Name(html, "txtGpsNorth")] = K + "1N"; f[Name(html, "txtGpsEast")] = K + "1E"; f[Name(html, "DropProjectTree")] = project;
            // CheckLast12$0 = "1" ticks the first field's box and comes back as Cultiv true in the
            // assert below.
            f[Name(html, "DropOwnership")] = title; f[Name(html, "txtDimension")] = "2.5"; f[Name(html, "CheckLast12$0")] = "1";
            f[Name(html, "txtFGpsN")] = K + "2N"; f[Name(html, "txtFGpsE")] = K + "2E"; f[Name(html, "DropCropType")] = crop;
            // Ticked unresearched box, read back as FTunresearched true.
            f[P + "CheckUnresearched"] = "on";
            site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave");

            // The landing URL carries the saved household number as hhn.
            Assert.Contains("Confirmation.aspx?hhn=" + K + "G1", site.LastUrl);
            db = Site.Db();
            Assert.Equal("Head " + K + "G1", db.HOUSEHOLDs.Single(h => h.HHNumber == K + "G1").HHhead);
            Assert.Equal(K + "G1", db.HHCLAIMERs.Single(c => c.IDnumber == K + "I1").HHNumber);
            COMP_TREE t1 = db.COMP_TREEs.Single(t => t.IDnumber == K + "I1");
            // Equal on object arrays compares element by element, so posted "4" must come back as
            // the number 4 and each text as posted.
            Assert.Equal(new object[] { tree, 4, K + "1N", K + "1E", project }, new object[] { t1.Tree, t1.Number, t1.GpsN, t1.GpsE, t1.ProjectTask });
            COMP_FIELD f1 = db.COMP_FIELDs.Single(x => x.IDnumber == K + "I1");
            Assert.Equal(new object[] { title, 2.5, true, K + "2N", K + "2E" }, new object[] { f1.Ownership, f1.Dimension, f1.Cultiv, f1.GpsN, f1.GpsE });
            // The save makes its own FieldCode, so the crop is looked up through f1.FieldCode, and
            // exactly one crop row is expected.
            Assert.Equal(new[] { crop }, db.COMP_CROPs.Where(c => c.IDnumber == K + "I1" && c.FieldCode == f1.FieldCode).Select(c => c.Crop).ToArray());
            FURTHER_INFO info = db.FURTHER_INFOs.Single(x => x.IDnumber == K + "I1");
            Assert.Equal(new object[] { true, "Near the river" }, new object[] { info.FTunresearched, info.Location });
        }

        /// <summary>
        /// The first save ticks both boxes, so it needs no grid rows and must land on Confirmation.
        /// It creates G2 and I2, which the later posts collide with.
        /// </summary>
        [Fact]
        public void SecondCaptureWithSameHouseholdOrIdIsRefused()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("AgriCapture.aspx");
            var f = Household(K + "G2", K + "I2");
            f[P + "chkTrees"] = "on"; f[P + "chkFields"] = "on";
            site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave");
            Assert.Contains("Confirmation.aspx", site.LastUrl);

            // Both refused posts below reuse this same fetched page.
            html = site.Get("AgriCapture.aspx");
            f = Household(K + "G2", K + "I3");
            f[P + "chkTrees"] = "on"; f[P + "chkFields"] = "on";
            // Same household number with a new ID is refused on the household number.
            Assert.Contains("The household number provided already exists in DB", site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave"));
            f[P + "txthhnumber"] = K + "G3"; f[P + "txtid"] = K + "I2";
            // A new household number with the taken ID is refused on the ID.
            Assert.Contains("The Id number provided already exists in DB", site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave"));

            // Neither refused post wrote anything: I3 and G3 are absent, and I2 still has a single
            // further-info row.
            var db = Site.Db();
            Assert.False(db.HHCLAIMERs.Any(c => c.IDnumber == K + "I3"));
            Assert.False(db.HOUSEHOLDs.Any(h => h.HHNumber == K + "G3"));
            Assert.Equal(1, db.FURTHER_INFOs.Count(x => x.IDnumber == K + "I2"));
        }

        [Fact]
        public void RowsThatCannotBeReadSaveNothing()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("AgriCapture.aspx");
            // twoFields is the page after ButtonFieldAdd is posted with no form values, giving two
            // field rows for the third case.
            string twoFields = site.PostBack("AgriCapture.aspx", html, null, Name(html, "ButtonFieldAdd"));
            const string Refused = "Please enter the interview date, whole numbers of productive trees, a dimension for each field and a crop row for each field";

            // A productive count that is no whole number; an empty dimension; a field row without its crop row.
            var f = Household(K + "G9", K + "I9");
            // chkFields is ticked so only the tree grid is checked, and "4.5" is no whole number.
            f[P + "chkFields"] = "on"; f[Name(html, "txtProductive")] = "4.5";
            Assert.Contains(Refused, site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave"));
            // The form is rebuilt for each case so an earlier bad value never carries into the
            // next.
            f = Household(K + "G9", K + "I9");
            f[P + "chkTrees"] = "on"; f[Name(html, "txtDimension")] = "";
            Assert.Contains(Refused, site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave"));
            f = Household(K + "G9", K + "I9");
            // Both field rows get a dimension, so only the missing second crop row can cause the
            // refusal.
            f[P + "chkTrees"] = "on"; f[Name(twoFields, "txtDimension")] = "1"; f[Name(twoFields, "txtDimension", 1)] = "2";
            Assert.Contains(Refused, site.PostBack("AgriCapture.aspx", twoFields, f, P + "cmdsave"));

            var db = Site.Db();
            // None of the three refusals saved G9 or I9.
            Assert.False(db.HOUSEHOLDs.Any(h => h.HHNumber == K + "G9") || db.HHCLAIMERs.Any(c => c.IDnumber == K + "I9"));
        }

        [Fact]
        public void CropSlotOfNoneAddsNoCropRow()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("AgriCapture.aspx");
            // Each post uses the html returned by the previous one, so the names of the added
            // field row and crop row are read from the page that has them.
            html = site.PostBack("AgriCapture.aspx", html, null, Name(html, "ButtonFieldAdd"));
            html = site.PostBack("AgriCapture.aspx", html, null, Name(html, "ButtonCropAdd"));
            // The first two crop names in name order. That order matches the sorted result
            // compared at the end, and the line throws if fewer than two crops exist.
            string[] crops = Site.Db().CROPs.OrderBy(c => c.Name).Select(c => c.Name).Take(2).ToArray();
            var f = Household(K + "G4", K + "I4");
            f[P + "chkTrees"] = "on";
            // Each field gets a dimension and its own GPS N (K + "4N0", K + "4N1"), so it can be
            // found again after the save, since FieldCode is made by the page.
            for (int i = 0; i < 2; i++) { f[Name(html, "txtDimension", i)] = "1"; f[Name(html, "txtFGpsN", i)] = K + "4N" + i; }
            // Field 1 has only "none" slots; field 2 has crops in slots 1 and 3.
            f[Name(html, "DropCropType", 1)] = crops[0]; f[Name(html, "DropCropType3", 1)] = crops[1];
            site.PostBack("AgriCapture.aspx", html, f, P + "cmdsave");

            Assert.Contains("Confirmation.aspx", site.LastUrl);
            var db = Site.Db();
            string code1 = db.COMP_FIELDs.Single(x => x.GpsN == K + "4N0").FieldCode, code2 = db.COMP_FIELDs.Single(x => x.GpsN == K + "4N1").FieldCode;
            Assert.Empty(db.COMP_CROPs.Where(c => c.FieldCode == code1));
            Assert.Equal(crops, db.COMP_CROPs.Where(c => c.FieldCode == code2).Select(c => c.Crop).OrderBy(c => c).ToArray());
            // No crop row stores an unchosen slot, whether as "0" or "none".
            Assert.False(db.COMP_CROPs.Any(c => c.IDnumber == K + "I4" && (c.Crop == "0" || c.Crop == "none")));
        }
    }

    // The household head's photo: Confirmation.aspx after a capture, and CaptureClaimer.aspx.
    public class PhotoCaptureTests
    {
        /// <summary>
        /// Bytes uploaded as the household head's photo here and in AgriEditTests. The pages accept
        /// them under a .jpg name and refuse them under .png.
        /// </summary>
        public static readonly byte[] Jpeg = Convert.FromBase64String(
            "/9j/4AAQSkZJRgABAQAAAQABAAD/2wBDAAgGBgcGBQgHBwcJCQgKDBQNDAsLDBkSEw8UHRofHh0aHBwgJC4nICIsIxwcKDcpLDAxNDQ0Hyc5PTgyPC4zNDL/2wBDAQkJCQwLDBgNDRgyIRwhMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjIyMjL/wAARCAAIAAgDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwCrRRRXvngn/9k=");

        public static string Photo(string name)
        {
            // Four levels above the test binaries' base directory, then src/Photos. The asserts
            // look there for the saved photo and its _thumb copy.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "Photos", name);
        }

        /// <summary>
        /// FileField is the posted name of the upload control on both pages.
        /// </summary>
        const string K = AgriCaptureTests.K, FileField = "ctl00$MainContent$fileUploader";

        static string CheckId(string args)
        {
            // Calls CheckId as a page method from a new Site with no login. args goes raw inside
            // the JSON string, and the values used here hold only letters, digits, "-" and "|".
            return new Site().PageMethod("CaptureClaimer.aspx", "CheckId", "{\"args\":\"" + args + "\"}");
        }

        [Fact]
        public void PhotoAfterCaptureMakesBothFilesAndSetsPhotoPath()
        {
            // The claimant is inserted straight into the database. Confirmation is then opened
            // with hhn and hhname in the query, as after a capture.
            DataTests.NewClaimant(K + "I5", K + "G5");
            Site site = new Site();
            string url = "Confirmation.aspx?hhn=" + K + "G5&hhname=Ana", html = site.Get(url);
            Assert.Contains("Household Number " + K + "G5's details saved", html);
            html = site.PostFile(url, html, null, "ctl00$MainContent$cmdsavephoto", FileField, "head.jpg", Jpeg);

            Assert.Contains("Photo successfully saved", html);
            Assert.True(File.Exists(Photo(K + "G5.jpg")) && File.Exists(Photo(K + "G5_thumb.jpg")));
            // PhotoPath "1" marks that the household has a photo, whose files are named after the
            // household number.
            Assert.Equal("1", Site.Db().HOUSEHOLDs.Single(h => h.HHNumber == K + "G5").PhotoPath);
        }

        [Fact]
        public void PhotoThatIsNotJpegIsRefused()
        {
            DataTests.NewClaimant(K + "I6", K + "G6");
            Site site = new Site();
            string url = "Confirmation.aspx?hhn=" + K + "G6&hhname=Ana", html = site.Get(url);
            // Real jpeg bytes under a .png name are refused, so the file name is checked.
            html = site.PostFile(url, html, null, "ctl00$MainContent$cmdsavephoto", FileField, "head.png", Jpeg);

            Assert.Contains("Only jpg/jpeg File Type is supported", html);
            // A .jpg that is no image is refused too.
            Assert.Contains("Only jpg/jpeg File Type is supported", site.PostFile(url, html, null, "ctl00$MainContent$cmdsavephoto", FileField, "head.jpg", new byte[] { 1, 2, 3 }));
            // Neither refusal wrote a file or set PhotoPath.
            Assert.False(File.Exists(Photo(K + "G6.jpg")));
            Assert.Null(Site.Db().HOUSEHOLDs.Single(h => h.HHNumber == K + "G6").PhotoPath);
        }

        /// <summary>
        /// Most keys are bare control ids, and only the interview date has the full name; the test
        /// clears that key to provoke the date message. Supervisor "Yes" and Chef "No" come back as
        /// Supervised true and Chiefed false.
        /// </summary>
        static Dictionary<string, string> Claimer(string village, string interviewer)
        {
            return new Dictionary<string, string> {
                { "DropDownVillage", village }, { "txthhnumber", K + "G7" }, { "txthead", "Head " + K + "G7" },
                { "ctl00$MainContent$txtinterviewdate", "03/14/2026" }, { "txtid", K + "I7" }, { "txtFirstName", "Ana" },
                { "txtMidname", "M" }, { "txtFamname", "Kabila" }, { "DropDownInterviewer", interviewer },
                { "DropDownSupervisor", "Yes" }, { "DropDownChef", "No" } };
        }

        [Fact]
        public void CaptureClaimerSavesWithPhotoAndLandsOnSuccessPage()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("CaptureClaimer.aspx");
            var db = Site.Db();
            string village = db.VILLAGEs.OrderBy(v => v.Name).First().Name, interviewer = db.INTERVIEWERs.OrderBy(i => i.Name).First().Name;
            var f = Claimer(village, interviewer);

            // A refused photo or a missing date saves nothing, so the corrected form saves once.
            Assert.Contains("Only a jpg/jpeg photo smaller than 3MB can be saved", site.PostFile("CaptureClaimer.aspx", html, f, "ctl00$MainContent$serverbutton", FileField, "head.png", Jpeg));
            // The second post sends a valid .jpg, so only the cleared date can cause that refusal.
            f["ctl00$MainContent$txtinterviewdate"] = "";
            Assert.Contains("Please enter the interview date (mm/dd/yyyy)", site.PostFile("CaptureClaimer.aspx", html, f, "ctl00$MainContent$serverbutton", FileField, "head.jpg", Jpeg));
            Assert.False(Site.Db().HOUSEHOLDs.Any(x => x.HHNumber == K + "G7") || Site.Db().HHCLAIMERs.Any(x => x.IDnumber == K + "I7"));

            // A fresh form restores the date before the one save that should succeed.
            f = Claimer(village, interviewer);
            site.PostFile("CaptureClaimer.aspx", html, f, "ctl00$MainContent$serverbutton", FileField, "head.jpg", Jpeg);

            Assert.EndsWith("/SuccessPage.aspx", site.LastUrl);
            db = Site.Db();
            HOUSEHOLD h = db.HOUSEHOLDs.Single(x => x.HHNumber == K + "G7");
            // The date text is read month first, giving the asserted DateTime, and PhotoPath is
            // set to "1" as on Confirmation.
            Assert.Equal(new object[] { village, "Head " + K + "G7", new DateTime(2026, 3, 14), "1" }, new object[] { h.Village, h.HHhead, h.InterviewDate, h.PhotoPath });
            HHCLAIMER c = db.HHCLAIMERs.Single(x => x.IDnumber == K + "I7");
            Assert.Equal(new object[] { K + "G7", interviewer, true, false }, new object[] { c.HHNumber, c.Interviewer, c.Supervised, c.Chiefed });
            Assert.True(File.Exists(Photo(K + "G7.jpg")) && File.Exists(Photo(K + "G7_thumb.jpg")));
        }

        [Fact]
        public void CheckIdTellsWhichNumberIsAlreadyTaken()
        {
            DataTests.NewClaimant(K + "I8", K + "G8");
            // args is "ID|household". The answer is "both", "id", "hh" or empty, depending on
            // which of the two numbers is already stored.
            Assert.Contains("\"d\":\"both\"", CheckId(K + "I8|" + K + "G8"));
            Assert.Contains("\"d\":\"id\"", CheckId(K + "I8|" + K + "new"));
            Assert.Contains("\"d\":\"hh\"", CheckId(K + "new|" + K + "G8"));
            Assert.Contains("\"d\":\"\"", CheckId(K + "new|" + K + "new"));
        }
    }
}
