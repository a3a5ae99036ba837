/*
 * Seeds claimants straight into the database through E, then drives the village report, project
 * report, maintenance, delete and test pages over HTTP with Site sessions, checking the returned
 * HTML and the tables. Every seeded ID, village and household number ends in E.Run, so rows left
 * by earlier runs never collide. Tests whose changes the others would see, the GPS rebuild and the
 * full wipe, record the state first and remove or restore it in a finally block. Expected money
 * strings are built through E.Money, so they use the invariant culture whatever the machine's
 * locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace telraria.Tests
{
    // Claimants of these tests: IDs and household numbers start with "E"; a run suffix keeps
    // them apart when the tests run again on the same database.
    static class E
    {
        /// <summary>
        /// Four hex characters of a new GUID, fixed for the whole test run.
        /// </summary>
        public static readonly string Run = Guid.NewGuid().ToString("N").Substring(0, 4);

        // A claimant of household "EH" + id in the given village (added when missing): 2 trees of
        // the first tree kind under treeTask and a field of dimension 2 with the first crop under
        // fieldTask; returns the trees' and the field's price.
        public static double[] Claimant(string id, string village, string treeTask, string fieldTask, string gpsN, string gpsE)
        {
            // One data context carries all the inserts, so the single SubmitChanges at the end
            // writes them together.
            var db = Site.Db();
            // The check lets several claimants of one run share a village, as the project,
            // maintenance and delete tests do, without inserting it twice.
            if (!db.VILLAGEs.Any(v => v.Name == village)) db.VILLAGEs.InsertOnSubmit(new VILLAGE { Name = village });
            db.HOUSEHOLDs.InsertOnSubmit(new HOUSEHOLD { HHNumber = "EH" + id, Village = village, HHhead = "Head " + id });
            db.HHCLAIMERs.InsertOnSubmit(new HHCLAIMER { IDnumber = id, HHFirstName = "First", HHMiddleName = "Mid", HHFamName = "Fam", HHNumber = "EH" + id });
            // Tree and crop kinds are taken in name order so every claimant gets the same ones;
            // both tables need at least one row or First throws.
            TREE tree = db.TREEs.OrderBy(t => t.Name).First();
            CROP crop = db.CROPs.OrderBy(c => c.Name).First();
            db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = id, Tree = tree.Name, Number = 2, ProjectTask = treeTask, GpsN = gpsN, GpsE = gpsE });
            // The F suffix gives the field a GPS point distinct from the trees' point, which the
            // maintenance test relies on; a null east coordinate stays null for both.
            db.COMP_FIELDs.InsertOnSubmit(new COMP_FIELD { IDnumber = id, FieldCode = "EF" + id, Ownership = db.FIELDSOWNERSHIPs.First().Title, Dimension = 2, ProjectTask = fieldTask, GpsN = gpsN, GpsE = gpsE == null ? null : gpsE + "F" });
            db.COMP_CROPs.InsertOnSubmit(new COMP_CROP { IDnumber = id, FieldCode = "EF" + id, Crop = crop.Name });
            db.FURTHER_INFOs.InsertOnSubmit(new FURTHER_INFO { IDnumber = id, Location = "E place" });
            db.SubmitChanges();
            // The prices the reports are expected to show: number or dimension (both 2) times the
            // rate, e.g. tree rate 1.5 and crop rate 4 give {3, 8}.
            return new[] { 2 * tree.Rate, 2 * crop.Rate };
        }

        /// <summary>
        /// Invariant formatting has no thousands separator and a dot decimal, e.g. 2.5 and "$" give
        /// "2.5$".
        /// </summary>
        public static string Money(double v, string unit)
        {
            return v.ToString(CultureInfo.InvariantCulture) + unit;
        }
    }

    public class VillageReportTests
    {
        const string Page = "AdvancedReport.aspx";

        /// <summary>
        /// Fetches the page fresh before each search so the post carries that page's current hidden
        /// state, then picks the village and rate and presses search.
        /// </summary>
        string Search(Site site, string village, string rate)
        {
            return site.PostBack(Page, site.Get(Page), new Dictionary<string, string> {
                { "ctl00$MainContent$drpVillage", village }, { "ctl00$MainContent$txtrate", rate } }, "ctl00$MainContent$btnsearch");
        }

        [Fact]
        public void VillageReportListsItsClaimantsWithUsdOnlyGivenARate()
        {
            string id = "ER" + E.Run, village = "EV" + E.Run;
            // No project tasks and no GPS points: only the village selects this claimant.
            double[] p = E.Claimant(id, village, null, null, null, null);
            // The report's local-currency figure for one claimant is the sum of its tree and field
            // prices.
            double total = p[0] + p[1];
            Site site = Site.Login("clerk", "clerk2026");

            // An empty rate means no conversion, so no USD column may appear.
            string html = Search(site, village, "");
            Assert.Contains("<u>" + village.ToUpper() + "</u>", html);
            Assert.Contains("First Mid Fam", html);
            // The surrounding > and < make the match cover a whole cell, not the tail of a larger
            // number.
            Assert.Contains(">" + E.Money(total, "FC") + "<", html);
            Assert.DoesNotContain("USD", html);

            // With rate 4 the dollar figure is the total divided by 4 and rounded to 2 decimals,
            // e.g. a total of 11 gives 2.75$.
            html = Search(site, village, "4");
            Assert.Contains(">USD<", html);
            Assert.Contains(">" + E.Money(Math.Round(total / 4, 2), "$") + "<", html);
            Assert.Contains("TOTAL:", html);
        }

        [Fact]
        public void MoreDetailsOpensViewOfTheClaimant()
        {
            string id = "ED" + E.Run, village = "EW" + E.Run;
            E.Claimant(id, village, null, null, null, null);
            Site site = Site.Login("clerk", "clerk2026");
            string html = Search(site, village, "");
            // Fires the claimant's link through __EVENTTARGET with an empty argument; the control
            // name is "id" followed by the claimant ID.
            site.PostBack(Page, html, null, "ctl00$MainContent$id" + id, "");
            // The village report carries no project, so the redirect ends with an empty proj
            // parameter.
            Assert.EndsWith("/View.aspx?id=" + id + "&proj=", site.LastUrl);
        }

        [Fact]
        public void NoVillageChosenFindsNothing()
        {
            Site site = Site.Login("clerk", "clerk2026");
            // The value "0" is posted as the village, which the page treats as no choice.
            Assert.Contains("No record found", Search(site, "0", ""));

            // A village removed after the page was sent leaves the list at its default entry.
            string village = "EU" + E.Run;
            var db = Site.Db();
            db.VILLAGEs.InsertOnSubmit(new VILLAGE { Name = village });
            db.SubmitChanges();
            // Fetched while the village still exists, so the posted form still offers it.
            string html = site.Get(Page);
            db.VILLAGEs.DeleteOnSubmit(db.VILLAGEs.Single(v => v.Name == village));
            db.SubmitChanges();
            Assert.Contains("No record found", site.PostBack(Page, html, new Dictionary<string, string> {
                { "ctl00$MainContent$drpVillage", village }, { "ctl00$MainContent$txtrate", "" } }, "ctl00$MainContent$btnsearch"));
        }
    }

    public class ProjectReportTests
    {
        const string Page = "RepProject.aspx";

        string Search(Site site, string project, string rate)
        {
            return site.PostBack(Page, site.Get(Page), new Dictionary<string, string> {
                { "ctl00$MainContent$drpProject", project }, { "ctl00$MainContent$txtrate", rate } }, "ctl00$MainContent$btnsearch");
        }

        [Fact]
        public void ProjectReportCountsOnlyThatProjectsTreesAndFields()
        {
            // Needs at least three projects in the database.
            string[] projects = Site.Db().PROJECTs.OrderBy(x => x.Name).Select(x => x.Name).Take(3).ToArray();
            string both = "EP" + E.Run, other = "EQ" + E.Run;
            // This claimant's trees fall under the first project and its field under the second,
            // so each project report must count only one of them.
            double[] p = E.Claimant(both, "EX" + E.Run, projects[0], projects[1], null, null);
            // Both of this claimant's tasks use the third project, so it must not show under the
            // first two.
            E.Claimant(other, "EX" + E.Run, projects[2], projects[2], null, null);
            Site site = Site.Login("clerk", "clerk2026");

            // Under projects[0] only the trees count, so the claimant's figure is p[0] alone.
            string html = Search(site, projects[0], "");
            Assert.Contains(">" + both + "<", html);
            Assert.DoesNotContain(">" + other + "<", html);
            Assert.Contains(">" + E.Money(p[0], "FC") + "<", html);
            Assert.DoesNotContain("USD", html);

            // Under projects[1] only the field counts; rate 5 gives e.g. 8 / 5 = 1.6$.
            html = Search(site, projects[1], "5");
            Assert.Contains(">" + E.Money(p[1], "FC") + "<", html);
            Assert.Contains(">" + E.Money(Math.Round(p[1] / 5, 2), "$") + "<", html);

            site.PostBack(Page, html, null, "ctl00$MainContent$id" + both, "");
            // The project name is escaped in the redirect URL, so it is unescaped before the
            // comparison.
            Assert.EndsWith("/View.aspx?id=" + both + "&proj=" + projects[1], Uri.UnescapeDataString(site.LastUrl));
        }

        [Fact]
        public void NoProjectChosenFindsNothing()
        {
            Assert.Contains("No record found", Search(Site.Login("clerk", "clerk2026"), "0", ""));
        }
    }

    public class MaintenanceTests
    {
        const string Page = "Maintenance.aspx";

        // The rebuild adds GPS_STATUS rows for every claimant's trees and fields, so the rows it
        // adds are taken out again for the other tests.
        [Fact]
        public void RebuildAddsMissingGpsPointsOnceAndListsPointsOfSeveralIds()
        {
            string a = "EMA" + E.Run, b = "EMB" + E.Run, n = "N" + E.Run, e = "E" + E.Run;
            E.Claimant(a, "EY" + E.Run, null, null, n, e);
            E.Claimant(b, "EY" + E.Run, null, null, n, e);
            // Highest Auto key before the rebuild, or 0 on an empty table; the finally block
            // removes exactly the rows above it.
            int last = Site.Db().GPS_STATUS.Max(g => (int?)g.Auto) ?? 0;
            try
            {
                Site site = Site.Login("clerk", "clerk2026");
                // Button1 runs the rebuild, which reports each point as id|N|E followed by its
                // outcome, HTML-encoded in the page.
                string html = site.PostBack(Page, site.Get(Page), null, "ctl00$MainContent$Button1");
                Assert.Contains(a + "|" + n + "|" + e + "&gt;&gt;ADDED.", html);
                // The field's point carries the F suffix that E.Claimant adds.
                Assert.Contains(a + "|" + n + "|" + e + "F&gt;&gt;ADDED.", html);
                // Exactly two rows for a: one for the trees' point and one for the field's.
                Assert.Equal(2, Site.Db().GPS_STATUS.Count(g => g.IDNumber == a));
                // A second rebuild must find both points already stored and add none.
                html = site.PostBack(Page, html, null, "ctl00$MainContent$Button1");
                Assert.Contains(a + "|" + n + "|" + e + "&gt;&gt;ALREADY IN DB.", html);
                Assert.Equal(2, Site.Db().GPS_STATUS.Count(g => g.IDNumber == a));

                // Button2 lists each point followed by the IDs found at it; a and b share both
                // points, so both IDs appear.
                html = site.PostBack(Page, html, null, "ctl00$MainContent$Button2");
                Assert.Contains("<b>GPS N: " + n + " - GPS E:" + e + "</b><br/>", html);
                Assert.Contains("<b>GPS N: " + n + " - GPS E:" + e + "F</b><br/>", html);
                Assert.Contains(a + "<br/>", html);
                Assert.Contains(b + "<br/>", html);
            }
            finally
            {
                var db = Site.Db();
                // Deletes by key range, which also takes out rows the rebuild added for claimants
                // of other tests.
                db.GPS_STATUS.DeleteAllOnSubmit(db.GPS_STATUS.Where(g => g.Auto > last));
                db.SubmitChanges();
            }
        }
    }

    public class DeleteTests
    {
        const string Page = "denied.aspx";

        [Fact]
        public void DeleteOneRemovesTheClaimantWithAllUnderItAndItsPhotos()
        {
            string id = "EK" + E.Run, keep = "EL" + E.Run;
            E.Claimant(id, "EZ" + E.Run, null, null, null, null);
            E.Claimant(keep, "EZ" + E.Run, null, null, null, null);
            var gps = Site.Db();
            // Both claimants get a GPS row so the test can show that only the chosen ID's row
            // goes.
            gps.GPS_STATUS.InsertAllOnSubmit(new[] { id, keep }.Select(x => new GPS_STATUS { IDNumber = x, GpsN = "EN" + E.Run, GpsE = "EE" + E.Run }));
            gps.SubmitChanges();
            // A full photo and a thumbnail named after the household number, in the folder where
            // the delete looks for them.
            string photo = PhotoCaptureTests.Photo("EH" + id + ".jpg"), thumb = PhotoCaptureTests.Photo("EH" + id + "_thumb.jpg");
            File.WriteAllBytes(photo, new byte[] { 1 });
            File.WriteAllBytes(thumb, new byte[] { 1 });
            Site site = Site.Login("admin", "admin2026");

            // These controls are posted by their bare names, without the ctl00 prefix.
            string html = site.PostBack(Page, site.Get(Page), new Dictionary<string, string> { { "txtid", id } }, "cmddeleteid");
            Assert.Contains("trying to delete in HOUSEHOLDs", html);
            Assert.Contains("_thumb.jpg deleted", html);
            // The files must be gone from disk, not only reported as deleted.
            Assert.False(File.Exists(photo) || File.Exists(thumb));
            var db = Site.Db();
            Assert.False(db.HHCLAIMERs.Any(c => c.IDnumber == id) || db.HOUSEHOLDs.Any(h => h.HHNumber == "EH" + id)
                || db.COMP_TREEs.Any(t => t.IDnumber == id) || db.COMP_FIELDs.Any(f => f.IDnumber == id)
                || db.COMP_CROPs.Any(c => c.IDnumber == id) || db.FURTHER_INFOs.Any(i => i.IDnumber == id) || db.GPS_STATUS.Any(g => g.IDNumber == id));
            // The second claimant keeps its rows, showing the delete is limited to one ID.
            Assert.True(db.HHCLAIMERs.Any(c => c.IDnumber == keep) && db.COMP_TREEs.Any(t => t.IDnumber == keep) && db.GPS_STATUS.Any(g => g.IDNumber == keep));
        }

        // Wipes every claimant, so what the other tests hold (rows and photos) is kept aside and
        // put back afterwards.
        [Fact]
        public void DeleteAllEmptiesClaimantTablesAndPhotos()
        {
            // Makes sure at least one claimant exists, so the wipe has something to remove.
            E.Claimant("EA" + E.Run, "EZ" + E.Run, null, null, null, null);
            var saved = Site.Db();
            // With tracking off, the loaded entities are not attached to this context, so a later
            // context can insert them again.
            saved.ObjectTrackingEnabled = false;
            var households = saved.HOUSEHOLDs.ToList(); var claimers = saved.HHCLAIMERs.ToList();
            var trees = saved.COMP_TREEs.ToList(); var fields = saved.COMP_FIELDs.ToList();
            var crops = saved.COMP_CROPs.ToList(); var infos = saved.FURTHER_INFOs.ToList();
            var points = saved.GPS_STATUS.ToList();
            // Every photo file with its bytes, keyed by full path, so each can be written back at
            // the same place.
            var photos = Directory.GetFiles(PhotoCaptureTests.Photo("")).ToDictionary(f => f, File.ReadAllBytes);
            try
            {
                Site site = Site.Login("admin", "admin2026");
                string html = site.PostBack(Page, site.Get(Page), null, "cmddeleteall");
                Assert.Contains("trying to delete ALL in HOUSEHOLDs", html);
                var db = Site.Db();
                Assert.Equal(0, db.HHCLAIMERs.Count() + db.HOUSEHOLDs.Count() + db.COMP_TREEs.Count()
                    + db.COMP_FIELDs.Count() + db.COMP_CROPs.Count() + db.FURTHER_INFOs.Count() + db.GPS_STATUS.Count());
                Assert.Empty(Directory.GetFiles(PhotoCaptureTests.Photo("")));
            }
            finally
            {
                var back = Site.Db();
                back.HOUSEHOLDs.InsertAllOnSubmit(households); back.HHCLAIMERs.InsertAllOnSubmit(claimers);
                back.COMP_TREEs.InsertAllOnSubmit(trees); back.COMP_FIELDs.InsertAllOnSubmit(fields);
                back.COMP_CROPs.InsertAllOnSubmit(crops); back.FURTHER_INFOs.InsertAllOnSubmit(infos);
                back.GPS_STATUS.InsertAllOnSubmit(points);
                back.SubmitChanges();
                // Rewrites every saved photo at its old path after the rows are back.
                foreach (var f in photos) File.WriteAllBytes(f.Key, f.Value);
            }
        }
    }

    public class TestPageTests
    {
        [Fact]
        public void TestDynatableEchoesTextAndCountryAndTheChosenVillage()
        {
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("Test_dynatable.aspx");
            string village = Site.Db().VILLAGEs.OrderBy(v => v.Name).First().Name;
            // The page lists villages, each followed by |, and the first one by name must appear.
            Assert.Contains(village + "|", html);

            // txt1 and country are posted by their raw names; the page echoes them joined by a
            // space and HTML-encoded, so & comes back as &amp;.
            string shown = site.PostBack("Test_dynatable.aspx", html, new Dictionary<string, string> {
                { "txt1", "E text" }, { "country", "E &land" } }, "ctl00$MainContent$Button1");
            Assert.Contains(">E text E &amp;land</span>", shown);

            shown = site.PostBack("Test_dynatable.aspx", html, new Dictionary<string, string> {
                { "example-select", village } }, "ctl00$MainContent$Button2");
            Assert.Contains(">* " + village + "<br/></span>", shown);
            // Nothing chosen posts no example-select at all.
            Assert.Contains(">* <br/></span>", site.PostBack("Test_dynatable.aspx", html, null, "ctl00$MainContent$Button2"));
        }

        [Fact]
        public void TestDynatable2EchoesTxtb()
        {
            Site site = Site.Login("clerk", "clerk2026");
            // No button is pressed: the form is posted as it stands, with txtb overlaid.
            string html = site.PostBack("Test_dynatable2.aspx", site.Get("Test_dynatable2.aspx"),
                new Dictionary<string, string> { { "txtb", "E &b" } }, null);
            Assert.Contains(">getting: E &amp;b</span>", html);
        }
    }
}
