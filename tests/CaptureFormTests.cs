/*
 * Drives the capture pages through a logged-in Site session: each test GETs a page, posts a filled
 * form back through a named button, then opens a fresh data context with Site.Db() to check the
 * rows written or, for refusals, that none were. Server controls are posted under the P prefix,
 * while the rows built by page script are posted under plain names with one comma-separated value
 * per row. The n-th entries of trees1, numtrees1, TgpsN1 and the rest together make the n-th row.
 * Lookups reads names from the seeded tables, so no lookup value is fixed in the tests. Each test
 * writes under its own TB2- numbers, so its Single and Any checks see only its own rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace telraria.Tests
{
    // Values of the seeded lookups the script-built rows offer. A row posts one value per column
    // under the same names as every other row, so a column reaches the page as a comma-separated list.
    static class Lookups
    {
        /// <summary>
        /// Sorted by name, so index 0 and 1 are the same rows on every run; the tests that use [1]
        /// need at least two seeded trees or crops. Each get opens a fresh Site.Db() and queries
        /// again.
        /// </summary>
        public static string[] Trees { get { return Site.Db().TREEs.OrderBy(t => t.Name).Select(t => t.Name).ToArray(); } }
        public static string[] Crops { get { return Site.Db().CROPs.OrderBy(c => c.Name).Select(c => c.Name).ToArray(); } }
        /// <summary>
        /// First() throws if the table is empty; the ordering keeps the chosen project and
        /// ownership title the same from run to run.
        /// </summary>
        public static string Project { get { return Site.Db().PROJECTs.OrderBy(p => p.Name).First().Name; } }
        public static string Title { get { return Site.Db().FIELDSOWNERSHIPs.OrderBy(o => o.Title).First().Title; } }
    }

    // The script-built capture form CaptureAgri.aspx: household, claimant, tree and field rows,
    // further information; lands on Confirmation.aspx. CheckId warns of numbers already taken.
    public class CaptureAgriTests
    {
        /// <summary>
        /// Naming-container prefix of the server controls in MainContent. Among the Household
        /// fields only the interview date carries it; the others and all script-built inputs are
        /// posted bare.
        /// </summary>
        const string P = "ctl00$MainContent$";

        /// <summary>
        /// Builds the household and claimant part of the form for household number hh and ID number
        /// id, with the first seeded village and interviewer. "Yes" for supervisor and "No" for
        /// chief come back as Supervised true and Chiefed false, as the first test checks.
        /// </summary>
        static Dictionary<string, string> Household(string hh, string id)
        {
            var db = Site.Db();
            return new Dictionary<string, string> {
                { "DropDownVillage", db.VILLAGEs.OrderBy(v => v.Name).First().Name }, { "txthhnumber", hh }, { "txthead", "Head " + hh },
                { P + "txtinterviewdate", "03/14/2026" }, { "txtid", id }, { "txtFirstName", "Ana" }, { "txtMidname", "M" },
                { "txtFamname", "Kabila" }, { "DropDownInterviewer", db.INTERVIEWERs.OrderBy(i => i.Name).First().Name },
                { "DropDownSupervisor", "Yes" }, { "DropDownChef", "No" },
                { "txtLocation", "Near the river" }, { "txtRespCom", "resp" }, { "txtFieldCom", "field" } };
        }

        [Fact]
        public void SavesHouseholdTreesFieldsAndCropsAndLandsOnConfirmation()
        {
            Site site = Site.Login("clerk", "clerk2026");
            // PostBack is handed this HTML as the page it posts from.
            string html = site.Get("CaptureAgri.aspx");
            string[] trees = Lookups.Trees, crops = Lookups.Crops;
            string project = Lookups.Project, title = Lookups.Title;
            var f = Household("TB2-H1", "TB2-I1");
            // Two tree rows, the second with project "none" (0); one field with crops in slots 1
            // and 3 and "none" (0) in slots 2 and 4 and as project.
            f["trees1"] = trees[0] + "," + trees[1]; f["numtrees1"] = "3,7"; f["TgpsN1"] = "B2aN,B2bN"; f["TgpsE1"] = "B2aE,B2bE"; f["Tproject1"] = project + ",0";
            f["ownership1"] = title; f["dimension1"] = "2.5"; f["clast1"] = "Yes"; f["FgpsN1"] = "B2cN"; f["FgpsE1"] = "B2cE"; f["Fproject1"] = "0";
            f["C1-1"] = crops[0]; f["C2-1"] = "0"; f["C3-1"] = crops[1]; f["C4-1"] = "0";
            f["CheckUnresearched"] = "on";
            // Posts as if Button1 were clicked; site.LastUrl then holds the page the post landed
            // on.
            site.PostBack("CaptureAgri.aspx", html, f, P + "Button1");

            Assert.Contains("Confirmation.aspx?hhn=TB2-H1", site.LastUrl);
            // A new data context after the post, so the reads see the rows the page wrote.
            var db = Site.Db();
            HOUSEHOLD h = db.HOUSEHOLDs.Single(x => x.HHNumber == "TB2-H1");
            // The date box is read month first: the posted text comes back as month 3, day 14.
            Assert.Equal(new object[] { "Head TB2-H1", new DateTime(2026, 3, 14) }, new object[] { h.HHhead, h.InterviewDate });
            HHCLAIMER c = db.HHCLAIMERs.Single(x => x.IDnumber == "TB2-I1");
            Assert.Equal(new object[] { "TB2-H1", "Ana", "Kabila", true, false }, new object[] { c.HHNumber, c.HHFirstName, c.HHFamName, c.Supervised, c.Chiefed });
            // Ordered by Number, so the row counted 3 comes before the one counted 7. The second
            // row's project "0" is stored as null.
            var t = db.COMP_TREEs.Where(x => x.IDnumber == "TB2-I1").OrderBy(x => x.Number).ToArray();
            Assert.Equal(new object[] { trees[0], 3, "B2aN", "B2aE", project, trees[1], 7, "B2bN", null },
                new object[] { t[0].Tree, t[0].Number, t[0].GpsN, t[0].GpsE, t[0].ProjectTask, t[1].Tree, t[1].Number, t[1].GpsN, t[1].ProjectTask });
            COMP_FIELD fd = db.COMP_FIELDs.Single(x => x.IDnumber == "TB2-I1");
            // Dimension "2.5" is stored as the number 2.5 and clast1 "Yes" as Cultiv true;
            // Fproject1 "0" leaves ProjectTask null.
            Assert.Equal(new object[] { title, 2.5, true, "B2cN", "B2cE", null }, new object[] { fd.Ownership, fd.Dimension, fd.Cultiv, fd.GpsN, fd.GpsE, fd.ProjectTask });
            // Only slots 1 and 3 held crops, so exactly two crop rows exist under the field's
            // code; the "0" slots write nothing.
            Assert.Equal(new[] { crops[0], crops[1] }, db.COMP_CROPs.Where(x => x.FieldCode == fd.FieldCode).Select(x => x.Crop).OrderBy(x => x).ToArray());
            FURTHER_INFO info = db.FURTHER_INFOs.Single(x => x.IDnumber == "TB2-I1");
            // The ticked CheckUnresearched box sets FTunresearched, and the three free-text boxes
            // land in the same row.
            Assert.Equal(new object[] { true, "Near the river", "resp", "field" }, new object[] { info.FTunresearched, info.Location, info.RespComm, info.FieldComm });
        }

        [Fact]
        public void CheckIdWarnsOfExistingIdOrHousehold()
        {
            // Registers ID TB2-I2 under household TB2-H2 first, so the checks below expect both
            // numbers to be taken.
            DataTests.NewClaimant("TB2-I2", "TB2-H2");
            Site site = Site.Login("clerk", "clerk2026");
            // The ID box calls checkId() on change, which is how the page reaches the CheckId
            // method.
            Assert.Contains("onchange=\"checkId()\"", site.Get("CaptureAgri.aspx"));
            // CheckId takes "id|household" as one string and answers in the d property: "both"
            // when both numbers are taken, "id" or "hh" when only one is, and empty when neither
            // is.
            Assert.Contains("\"d\":\"both\"", site.PageMethod("CaptureAgri.aspx", "CheckId", "{\"args\":\"TB2-I2|TB2-H2\"}"));
            Assert.Contains("\"d\":\"id\"", site.PageMethod("CaptureAgri.aspx", "CheckId", "{\"args\":\"TB2-I2|TB2-new\"}"));
            Assert.Contains("\"d\":\"hh\"", site.PageMethod("CaptureAgri.aspx", "CheckId", "{\"args\":\"TB2-new|TB2-H2\"}"));
            Assert.Contains("\"d\":\"\"", site.PageMethod("CaptureAgri.aspx", "CheckId", "{\"args\":\"TB2-new|TB2-new\"}"));
        }

        [Fact]
        public void MissingDateOrUnreadableCountSavesNothing()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("CaptureAgri.aspx");
            // A part of the refusal message; both posts below must produce it.
            const string Refused = "Please enter the interview date, a whole number of trees for each tree and a dimension for each field, without commas";
            var f = Household("TB2-H8", "TB2-I8");
            // No fields are posted, so only the tree row and the date can cause a refusal.
            f["nofield"] = "on";
            f["trees1"] = Lookups.Trees[0]; f["numtrees1"] = "many"; f["TgpsN1"] = "B2lN"; f["TgpsE1"] = "B2lE"; f["Tproject1"] = "0";
            // A count of "many" is not a whole number, so the whole form is refused.
            Assert.Contains(Refused, site.PostBack("CaptureAgri.aspx", html, f, P + "Button1"));
            // With the count fixed, an empty interview date alone must still refuse the form; the
            // same HTML is posted again.
            f["numtrees1"] = "3"; f[P + "txtinterviewdate"] = "";
            Assert.Contains(Refused, site.PostBack("CaptureAgri.aspx", html, f, P + "Button1"));
            // Neither the household nor the claimant was written, so the check runs before any row
            // is saved.
            Assert.False(Site.Db().HOUSEHOLDs.Any(x => x.HHNumber == "TB2-H8") || Site.Db().HHCLAIMERs.Any(x => x.IDnumber == "TB2-I8"));
        }

        [Fact]
        public void NoTreesAndNoFieldsTicksSaveNoRows()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("CaptureAgri.aspx");
            var f = Household("TB2-H3", "TB2-I3");
            // Both "none" boxes are ticked while a tree row is still posted: the ticks must win
            // and the row be ignored.
            f["notree"] = "on"; f["nofield"] = "on";
            f["trees1"] = Lookups.Trees[0]; f["numtrees1"] = "1"; f["TgpsN1"] = "B2dN"; f["TgpsE1"] = "B2dE"; f["Tproject1"] = "0";
            site.PostBack("CaptureAgri.aspx", html, f, P + "Button1");

            Assert.Contains("Confirmation.aspx?hhn=TB2-H3", site.LastUrl);
            var db = Site.Db();
            // Claimant and further-information rows are still saved when both ticks are set.
            Assert.True(db.HHCLAIMERs.Any(x => x.IDnumber == "TB2-I3") && db.FURTHER_INFOs.Any(x => x.IDnumber == "TB2-I3"));
            Assert.False(db.COMP_TREEs.Any(x => x.IDnumber == "TB2-I3") || db.COMP_FIELDs.Any(x => x.IDnumber == "TB2-I3"));
        }
    }

    // CaptureClaims.aspx: load a claimant without trees or fields, add rows, land on SuccessPage.aspx?w=.
    public class CaptureClaimsTests
    {
        const string P = "ctl00$MainContent$";

        /// <summary>
        /// Loads a claimant by typing the ID into idtxt and clicking btnload. It returns the page
        /// after that postback, which the later posts continue from.
        /// </summary>
        static string Load(Site site, string id)
        {
            string html = site.Get("CaptureClaims.aspx");
            return site.PostBack("CaptureClaims.aspx", html, new Dictionary<string, string> { { P + "idtxt", id } }, P + "btnload");
        }

        [Fact]
        public void AddsTreesAndFieldsToClaimantWithNone()
        {
            DataTests.NewClaimant("TB2-I4", "TB2-H4");
            var db = Site.Db();
            // Markup in the first name lets the check below see that the loaded page shows it
            // HTML-encoded.
            db.HHCLAIMERs.Single(x => x.IDnumber == "TB2-I4").HHFirstName = "<i>Ana</i>";
            db.HOUSEHOLDs.Single(x => x.HHNumber == "TB2-H4").InterviewDate = new DateTime(2026, 3, 14);
            db.SubmitChanges();
            // Writes a thumbnail file named after the household before the claimant is loaded.
            System.IO.File.WriteAllBytes(PhotoCaptureTests.Photo("TB2-H4_thumb.jpg"), PhotoCaptureTests.Jpeg);
            Site site = Site.Login("clerk", "clerk2026");
            string html = Load(site, "TB2-I4");
            // The tree-rows table appears only once a claimant without trees or fields has been
            // loaded.
            Assert.Contains("id=\"treerows\"", html);
            Assert.Contains("<td>First Name</td><td>:&lt;i&gt;Ana&lt;/i&gt;</td>", html);
            string tree = Lookups.Trees[0], crop = Lookups.Crops[0], project = Lookups.Project, title = Lookups.Title;
            var f = new Dictionary<string, string> {
                { "trees1", tree }, { "numtrees1", "4" }, { "TgpsN1", "B2eN" }, { "TgpsE1", "B2eE" }, { "Tproject1", project },
                { "ownership1", title }, { "dimension1", "1.5" }, { "clast1", "No" }, { "FgpsN1", "B2fN" }, { "FgpsE1", "B2fE" }, { "Fproject1", project },
                { "C1-1", crop }, { "C2-1", "0" }, { "C3-1", "0" }, { "C4-1", "0" }, { "txtLocation", "Hill" } };
            site.PostBack("CaptureClaims.aspx", html, f, P + "Button1");

            // EndsWith with an empty w: nothing was reported as not saved.
            Assert.EndsWith("SuccessPage.aspx?w=", site.LastUrl);
            db = Site.Db();
            COMP_TREE t = db.COMP_TREEs.Single(x => x.IDnumber == "TB2-I4");
            Assert.Equal(new object[] { tree, 4, "B2eN", "B2eE", project }, new object[] { t.Tree, t.Number, t.GpsN, t.GpsE, t.ProjectTask });
            COMP_FIELD fd = db.COMP_FIELDs.Single(x => x.IDnumber == "TB2-I4");
            Assert.Equal(new object[] { title, 1.5, false, "B2fN", project }, new object[] { fd.Ownership, fd.Dimension, fd.Cultiv, fd.GpsN, fd.ProjectTask });
            Assert.Equal(new[] { crop }, db.COMP_CROPs.Where(x => x.FieldCode == fd.FieldCode).Select(x => x.Crop).ToArray());
            FURTHER_INFO info = db.FURTHER_INFOs.Single(x => x.IDnumber == "TB2-I4");
            Assert.Equal(new object[] { false, "Hill" }, new object[] { info.FTunresearched, info.Location });
            // Both the tree point and the field point are recorded against the ID in GPS_STATUS.
            Assert.Equal(new[] { "B2eN", "B2fN" }, db.GPS_STATUS.Where(x => x.IDNumber == "TB2-I4").Select(x => x.GpsN).OrderBy(x => x).ToArray());
        }

        [Fact]
        public void LoadRefusesUnknownIdAndClaimantWithTreesAndFields()
        {
            DataTests.NewClaimant("TB2-I5", "TB2-H5");
            var db = Site.Db();
            // Gives TB2-I5 one tree and one field, so loading it must be refused.
            db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = "TB2-I5", Tree = Lookups.Trees[0], Number = 1 });
            db.COMP_FIELDs.InsertOnSubmit(new COMP_FIELD { IDnumber = "TB2-I5", FieldCode = "TB2-F5", Ownership = Lookups.Title, Dimension = 1 });
            db.SubmitChanges();
            Site site = Site.Login("clerk", "clerk2026");

            // An ID not in the database is refused, and no row table is shown.
            string html = Load(site, "TB2-unknown");
            Assert.Contains("ID number not in Database", html);
            Assert.DoesNotContain("id=\"treerows\"", html);
            html = Load(site, "TB2-I5");
            Assert.Contains("This person already has trees/fields declared", html);
            Assert.DoesNotContain("id=\"treerows\"", html);
        }

        [Fact]
        public void UnreadableRowsSaveNothing()
        {
            DataTests.NewClaimant("TB2-I9", "TB2-H9");
            Site site = Site.Login("clerk", "clerk2026");
            // The shared tail of the refusal, checked on CaptureClaims.aspx and on
            // EditTreesFields.aspx below.
            const string Refused = "enter a whole number of trees for each tree and a dimension for each field, without commas";
            // A count that is no number, then a comma typed in a GPS box, which splits its column.
            var f = new Dictionary<string, string> {
                { "trees1", Lookups.Trees[0] }, { "numtrees1", "x" }, { "TgpsN1", "B2mN" }, { "TgpsE1", "B2mE" }, { "Tproject1", "0" }, { "nofield", "on" } };
            Assert.Contains(Refused, site.PostBack("CaptureClaims.aspx", Load(site, "TB2-I9"), f, P + "Button1"));
            // With "B2,mN" the GPS N column holds two values against one tree, so the columns no
            // longer line up and the post is refused.
            f["numtrees1"] = "2"; f["TgpsN1"] = "B2,mN";
            Assert.Contains(Refused, site.PostBack("CaptureClaims.aspx", Load(site, "TB2-I9"), f, P + "Button1"));
            string url = "EditTreesFields.aspx?h=f&id=TB2-I9";
            f["numtrees1"] = "x"; f["TgpsN1"] = "B2mN";
            // The trees window refuses the same unreadable count. It is posted with the bare
            // button name Button1.
            Assert.Contains(Refused, site.PostBack(url, site.Get(url), f, "Button1"));

            var db = Site.Db();
            // None of the three posts wrote trees, GPS points or further information.
            Assert.False(db.COMP_TREEs.Any(x => x.IDnumber == "TB2-I9") || db.GPS_STATUS.Any(x => x.IDNumber == "TB2-I9") || db.FURTHER_INFOs.Any(x => x.IDnumber == "TB2-I9"));
        }

        [Fact]
        public void GpsPointHeldByAnotherIdIsNotSavedAndIsReported()
        {
            DataTests.NewClaimant("TB2-I6", "TB2-H6");
            DataTests.NewClaimant("TB2-other", "TB2-Hother");
            var db = Site.Db();
            // Puts GPS point B2gN/B2gE under another ID first, so both the tree and the field
            // posted below collide with it.
            db.GPS_STATUS.InsertOnSubmit(new GPS_STATUS { IDNumber = "TB2-other", GpsN = "B2gN", GpsE = "B2gE" });
            db.SubmitChanges();
            string tree = Lookups.Trees[0];
            Site site = Site.Login("clerk", "clerk2026");
            var f = new Dictionary<string, string> {
                { "trees1", tree }, { "numtrees1", "2" }, { "TgpsN1", "B2gN" }, { "TgpsE1", "B2gE" }, { "Tproject1", "0" },
                { "ownership1", Lookups.Title }, { "dimension1", "1" }, { "clast1", "No" }, { "FgpsN1", "B2gN" }, { "FgpsE1", "B2gE" }, { "Fproject1", "0" },
                { "C1-1", Lookups.Crops[0] }, { "C2-1", "0" }, { "C3-1", "0" }, { "C4-1", "0" } };

            // Expected report lines: a clashing tree is named, while a field is reported as "One
            // field".
            string treeTaken = "- " + tree + " Not saved. GPS Coordinates B2gN - B2gE are already taken.";
            string fieldTaken = "- One field Not saved. GPS Coordinates B2gN - B2gE are already taken.";
            string page = site.PostBack("CaptureClaims.aspx", Load(site, "TB2-I6"), f, P + "Button1");
            // The post still lands on SuccessPage.aspx; the clashing rows are only reported, not
            // saved.
            Assert.Contains("SuccessPage.aspx?w=", site.LastUrl);
            Assert.Contains(treeTaken, page);
            Assert.Contains(fieldTaken, page);
            string url = "EditTreesFields.aspx?h=f&id=TB2-I6";
            // The trees window (h=f) reports the tree clash and lands on saved.aspx; the fields
            // window (h=t) below reports the field clash.
            Assert.Contains(treeTaken, site.PostBack(url, site.Get(url), f, "Button1"));
            Assert.Contains("saved.aspx?w=", site.LastUrl);
            url = "EditTreesFields.aspx?h=t&id=TB2-I6";
            Assert.Contains(fieldTaken, site.PostBack(url, site.Get(url), f, "Button1"));

            db = Site.Db();
            Assert.False(db.COMP_TREEs.Any(x => x.IDnumber == "TB2-I6") || db.COMP_FIELDs.Any(x => x.IDnumber == "TB2-I6") || db.COMP_CROPs.Any(x => x.IDnumber == "TB2-I6"));
            // The point still belongs only to the other ID; no GPS_STATUS row was made for TB2-I6.
            Assert.Equal(new[] { "TB2-other" }, db.GPS_STATUS.Where(x => x.GpsN == "B2gN").Select(x => x.IDNumber).ToArray());
        }
    }

    // The window EditTreesFields.aspx?id=: trees (?h=f) or fields (?h=t), landing on saved.aspx?w=.
    public class EditTreesFieldsTests
    {
        [Fact]
        public void AddsTreesAndFields()
        {
            DataTests.NewClaimant("TB2-I7", "TB2-H7");
            string[] trees = Lookups.Trees, crops = Lookups.Crops;
            string project = Lookups.Project, title = Lookups.Title;
            Site site = Site.Login("clerk", "clerk2026");
            string url = "EditTreesFields.aspx?h=f&id=TB2-I7";
            string html = site.Get(url);
            Assert.Contains("id=\"treerows\"", html);
            site.PostBack(url, html, new Dictionary<string, string> {
                { "trees1", trees[0] + "," + trees[1] }, { "numtrees1", "2,5" }, { "TgpsN1", "B2hN,B2iN" }, { "TgpsE1", "B2hE,B2iE" }, { "Tproject1", project + ",0" } }, "Button1");
            Assert.EndsWith("saved.aspx?w=", site.LastUrl);

            // h=t opens the same window on fields, shown in the fieldrows table.
            url = "EditTreesFields.aspx?h=t&id=TB2-I7";
            html = site.Get(url);
            Assert.Contains("id=\"fieldrows\"", html);
            // The second field has "none" (0) in every crop slot and as project: no crop row, no project.
            site.PostBack(url, html, new Dictionary<string, string> {
                { "ownership1", title + "," + title }, { "dimension1", "3,4" }, { "clast1", "Yes,No" }, { "FgpsN1", "B2jN,B2kN" }, { "FgpsE1", "B2jE,B2kE" },
                { "Fproject1", project + ",0" }, { "C1-1", crops[0] + ",0" }, { "C2-1", crops[1] + ",0" }, { "C3-1", "0,0" }, { "C4-1", "0,0" } }, "Button1");
            Assert.EndsWith("saved.aspx?w=", site.LastUrl);

            var db = Site.Db();
            var t = db.COMP_TREEs.Where(x => x.IDnumber == "TB2-I7").OrderBy(x => x.Number).ToArray();
            // Ordered by Number (2, then 5); the second tree's "0" project is stored as null.
            Assert.Equal(new object[] { trees[0], 2, "B2hN", project, trees[1], 5, "B2iN", null },
                new object[] { t[0].Tree, t[0].Number, t[0].GpsN, t[0].ProjectTask, t[1].Tree, t[1].Number, t[1].GpsN, t[1].ProjectTask });
            // Ordered by Dimension, so fd[0] is the field posted with 3 and "Yes" and fd[1] the
            // one posted with 4 and "No".
            var fd = db.COMP_FIELDs.Where(x => x.IDnumber == "TB2-I7").OrderBy(x => x.Dimension).ToArray();
            Assert.Equal(new object[] { 3.0, true, "B2jN", project, 4.0, false, "B2kN", null },
                new object[] { fd[0].Dimension, fd[0].Cultiv, fd[0].GpsN, fd[0].ProjectTask, fd[1].Dimension, fd[1].Cultiv, fd[1].GpsN, fd[1].ProjectTask });
            // The first field took the first values of C1-1 and C2-1, giving two crop rows; the
            // second field's all-"0" slots give none.
            Assert.Equal(new[] { crops[0], crops[1] }, db.COMP_CROPs.Where(x => x.FieldCode == fd[0].FieldCode).Select(x => x.Crop).OrderBy(x => x).ToArray());
            Assert.False(db.COMP_CROPs.Any(x => x.FieldCode == fd[1].FieldCode));
        }
    }
}
