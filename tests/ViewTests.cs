/*
 * Drives the claimant View page, its PDF download, the GPS status window and the Pending,
 * PendingAll and RepClaimerAll pages through Site's Get and PostBack calls, then matches the
 * returned HTML or PDF text. Each test first inserts its own claimant with ViewClaimant. That
 * class also computes the totals the pages should print, so assertions use figures built from the
 * database rates rather than fixed numbers. Every postback is made against the HTML of the
 * previous response, so each step passes along the page the last call returned. Ids differ per
 * test because every constructor call inserts new rows keyed by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Xunit;

namespace telraria.Tests
{
    // A claimant of the View/PDF/status pages: a field of 250 m2 with two crops and a tree row at
    // point 1 (first project), a tree row at point 2 (second project); point 2 is paid.
    public class ViewClaimant
    {
        /// <summary>
        /// HH is "H" followed by the id. The Task and Tree fields hold the names of the first two
        /// projects and trees read from the database.
        /// </summary>
        public string Id, HH, TaskA, TaskB, TreeA, TreeB;
        public CROP[] Crops;
        public int TreeARate;
        /// <summary>
        /// Totals are doubles because the 80% tree factor can give fractions. FieldTotal and
        /// TreesGross are whole by construction.
        /// </summary>
        public double FieldTotal, TreesGross, TreeANet, TreeBNet;
        /// <summary>
        /// This is the grand total the View page and the PDF print: the field plus the net trees at
        /// both GPS points.
        /// </summary>
        public double Total { get { return FieldTotal + TreeANet + TreeBNet; } }

        /// <summary>
        /// Needs at least two trees, crops and projects, plus one village and one field ownership,
        /// or the indexing or First calls throw. concluded sets the claimant's compensation status,
        /// and photo gives the household a photo path.
        /// </summary>
        public ViewClaimant(string id, bool concluded = false, bool photo = false)
        {
            Id = id;
            HH = "H" + id;
            var db = Site.Db();
            TREE[] trees = db.TREEs.Take(2).ToArray();
            CROP[] crops = Crops = db.CROPs.Take(2).ToArray();
            string[] tasks = db.PROJECTs.Select(p => p.Name).Take(2).ToArray();
            TaskA = tasks[0]; TaskB = tasks[1]; TreeA = trees[0].Name; TreeB = trees[1].Name;
            db.HOUSEHOLDs.InsertOnSubmit(new HOUSEHOLD { HHNumber = HH, Village = db.VILLAGEs.First().Name, HHhead = "Head " + id, InterviewDate = new DateTime(2026, 3, 5), PhotoPath = photo ? "1" : null });
            db.HHCLAIMERs.InsertOnSubmit(new HHCLAIMER { IDnumber = id, HHFirstName = "First" + id, HHFamName = "Fam", HHNumber = HH, AgriCompStatus = concluded });
            // The single field has size 250, belongs to TaskA and sits at GPS point 1, the same
            // point as TreeA's row.
            db.COMP_FIELDs.InsertOnSubmit(new COMP_FIELD { IDnumber = id, FieldCode = "F" + id, Ownership = db.FIELDSOWNERSHIPs.First().Title, Dimension = 250, ProjectTask = TaskA, GpsN = "1", GpsE = "1" });
            foreach (CROP c in crops)
                db.COMP_CROPs.InsertOnSubmit(new COMP_CROP { IDnumber = id, FieldCode = "F" + id, Crop = c.Name });
            // TreeA (10 trees, TaskA) is at point 1 and TreeB (5 trees, TaskB) is at point 2,
            // which lets a task filter keep one row and drop the other.
            db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = id, Tree = TreeA, Number = 10, ProjectTask = TaskA, GpsN = "1", GpsE = "1" });
            db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = id, Tree = TreeB, Number = 5, ProjectTask = TaskB, GpsN = "2", GpsE = "2" });
            // Point 1 is unpaid and point 2 is paid, so point 1's field and TreeA show as Pending
            // and TreeB shows as Paid.
            db.GPS_STATUS.InsertOnSubmit(new GPS_STATUS { IDNumber = id, GpsN = "1", GpsE = "1", Status = false });
            db.GPS_STATUS.InsertOnSubmit(new GPS_STATUS { IDNumber = id, GpsN = "2", GpsE = "2", Status = true });
            db.SubmitChanges();
            // Each crop is priced over the whole field; trees keep 80% of their value.
            FieldTotal = 250 * (int)crops[0].Rate + 250 * (int)crops[1].Rate;
            TreeARate = (int)trees[0].Rate;
            // The 20% deduction is 10 * rate * 0.2, which is twice the rate. A rate of 6 gives 60
            // gross, 12 deducted and 48 net.
            TreeANet = 10 * TreeARate * 0.8;
            TreeBNet = 5 * (int)trees[1].Rate * 0.8;
            // Gross tree value with no deduction, which PendingAll adds to the field total.
            TreesGross = 10 * TreeARate + 5 * (int)trees[1].Rate;
        }

        /// <summary>
        /// Reads the status straight from the database. Single throws if the id is missing or
        /// duplicated.
        /// </summary>
        public static bool Concluded(string id)
        {
            return Site.Db().HHCLAIMERs.Single(c => c.IDnumber == id).AgriCompStatus;
        }
    }

    public class ViewTests
    {
        /// <summary>
        /// Text the pages show when the logged-in user is refused an action.
        /// </summary>
        const string Denied = "You do not have the sufficient privileges";

        static Dictionary<string, string> None() { return new Dictionary<string, string>(); }

        /// <summary>
        /// Posts the page back as if the named button inside MainContent was pressed. The prefix is
        /// the naming-container path ASP.NET gives controls in that placeholder.
        /// </summary>
        static string Click(Site site, string path, string html, string button)
        {
            return site.PostBack(path, html, None(), "ctl00$MainContent$" + button);
        }

        /// <summary>
        /// Same as Click but passes an extra empty argument, the form used here for link buttons.
        /// </summary>
        static string Link(Site site, string path, string html, string linkButton)
        {
            return site.PostBack(path, html, None(), "ctl00$MainContent$" + linkButton, "");
        }

        /// <summary>
        /// Returns the file name from the first link into PDFs, or null when there is none, which
        /// the permission test relies on.
        /// </summary>
        static string PdfLink(string html)
        {
            Match m = Regex.Match(html, "<a href=\"PDFs/([^\"]+)\"");
            return m.Success ? m.Groups[1].Value : null;
        }

        // The PDF as served, and the text of its pages' content streams.
        static string PdfText(string file, out byte[] bytes)
        {
            // Fetched with a plain WebClient, without the logged-in session, by the name PdfLink
            // extracted.
            bytes = new WebClient().DownloadData(Site.Url + "PDFs/" + file);
            var reader = new PdfReader(bytes);
            var text = new StringBuilder();
            // PdfReader numbers pages from 1. Decoding the streams as Windows-1252 leaves the text
            // as PDF string literals in parentheses, hence the escaped brackets in the assertions.
            for (int i = 1; i <= reader.NumberOfPages; i++)
                text.Append(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(i)));
            return text.ToString();
        }

        [Fact]
        public void ViewShowsClaimantSummaryWithTotals()
        {
            var c = new ViewClaimant("D-view");
            string html = Site.Login("clerk", "clerk2026").Get("View.aspx?id=D-view&proj=");
            Assert.Contains("<td>First Name:</td><td>FirstD-view</td>", html);
            Assert.Contains("<td>HH number:</td><td>HD-view</td>", html);
            Assert.Contains("GPS N:1 - GPS E:1", html);
            // Point 1 carries the field and TreeA's net value, and point 2 carries only TreeB. A
            // whole double prints without decimals, so 48.0 appears as 48.
            Assert.Contains("TOTAL: " + (c.FieldTotal + c.TreeANet) + "FC - Pending", html);
            Assert.Contains("TOTAL: " + c.TreeBNet + "FC - Paid", html);
            Assert.Contains("<b>TOTAL: " + c.Total + "FC", html);
            Assert.Contains("Compensation status: Pending", html);
            // A clerk still sees the download button. Pressing it is refused in the permission
            // test.
            Assert.Contains("ctl00$MainContent$cmddownload", html);
            Assert.DoesNotContain("txtId", html);
        }

        [Fact]
        public void DisplayInfoPricesEachCropOverTheFieldTreesNetOfTwentyPercentAndFiltersByTask()
        {
            var c = new ViewClaimant("D-disp");
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("View.aspx?id=D-disp&proj=");
            foreach (CROP crop in c.Crops)
                Assert.Contains("<tr><td>" + crop.Name + "</td><td>" + (int)crop.Rate + "FC</td><td>" + 250 * (int)crop.Rate + "FC</td></tr>", html);
            // The tree row lists number, rate, gross, deduction and net. At rate 6 that is 10,
            // 6FC, 60FC, 12FC and 48FC.
            Assert.Contains("<td>10</td><td>" + c.TreeARate + "FC</td><td>" + 10 * c.TreeARate + "FC</td><td>" + 2 * c.TreeARate + "FC</td><td>" + c.TreeANet + "FC</td>", html);

            // A task keeps only that task's fields and trees, without the GPS grouping or the buttons.
            html = site.Get("View.aspx?id=D-disp&proj=" + Uri.EscapeDataString(c.TaskB));
            Assert.Contains("*Note that the below household may have fields/trees not affected by \"<b>" + c.TaskB + "</b>\"", html);
            // Under TaskB the total is only TreeB's net value, since the field and TreeA belong to
            // TaskA.
            Assert.Contains("<b>TOTAL: " + c.TreeBNet + "FC", html);
            Assert.Contains("<td align=\"left\">" + c.TreeB + "</td>", html);
            Assert.DoesNotContain("<td align=\"left\">" + c.TreeA + "</td>", html);
            Assert.DoesNotContain("FIELDS", html);
            Assert.DoesNotContain("GPS N:", html);
            Assert.DoesNotContain("cmddownload", html);
            Assert.DoesNotContain("updateGPSstatus", html);
            // A task name that matches no rows gives the no-record message.
            Assert.Contains("No record found", site.Get("View.aspx?id=D-disp&proj=D-no-such-task"));
        }

        [Fact]
        public void PdfLinkGivesThePdfWithTheClaimantsTotal()
        {
            // The photo path makes the PDF embed the thumbnail written below.
            var c = new ViewClaimant("D-pdf", photo: true);
            // The household photo's thumbnail, as Confirmation.aspx would leave it.
            System.IO.File.WriteAllBytes(PhotoCaptureTests.Photo("HD-pdf_thumb.jpg"), PhotoCaptureTests.Jpeg);
            Site site = Site.Login("officer", "officer2026");
            // The download is a postback on the View page fetched just before. The reply replaces
            // the button with a link to the generated file.
            string html = Click(site, "View.aspx?id=D-pdf&proj=", site.Get("View.aspx?id=D-pdf&proj="), "cmddownload");
            string file = PdfLink(html);
            Assert.Matches("^D-pdf_F[0-9]+\\.pdf$", file);
            Assert.DoesNotContain("ctl00$MainContent$cmddownload", html);

            byte[] bytes;
            string text = PdfText(file, out bytes);
            // Checks the PDF header of the served bytes before relying on the parsed text.
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(bytes, 0, 5));
            Assert.Contains("(TOTAL: " + c.Total + "FC)", text);
            Assert.Contains("(FirstD-pdf)", text);
            Assert.Contains("(Field\\(s\\) Total: " + c.FieldTotal + "FC)", text);
            Assert.Contains("(Tree\\(s\\) Total: " + (c.TreeANet + c.TreeBNet) + "FC)", text);
            Assert.Contains("(Date et Signature)", text);
            // The logo and the household photo.
            Assert.Equal(2, Regex.Matches(Encoding.GetEncoding(1252).GetString(bytes), "/Subtype\\s*/Image").Count);
        }

        [Fact]
        public void PdfNeedsLevelTwoAndStatusWindowLevelThree()
        {
            new ViewClaimant("D-lvl");
            const string path = "View.aspx?id=D-lvl&proj=";
            Site clerk = Site.Login("clerk", "clerk2026");
            // A clerk gets the denial text and no PDF link.
            string html = Click(clerk, path, clerk.Get(path), "cmddownload");
            Assert.Contains(Denied, html);
            Assert.Null(PdfLink(html));

            Site officer = Site.Login("officer", "officer2026");
            // The officer, who may download, is refused the status window. The admin gets a script
            // that opens updatestatus.aspx for this claimant.
            Assert.Contains(Denied, Link(officer, path, officer.Get(path), "updateGPSstatus"));
            Site admin = Site.Login("admin", "admin2026");
            html = Link(admin, path, admin.Get(path), "updateGPSstatus");
            Assert.DoesNotContain(Denied, html);
            Assert.Contains("window.open( 'updatestatus.aspx?id=D-lvl'", html);
        }

        [Fact]
        public void UpdateStatusTogglesAGpsPoint()
        {
            new ViewClaimant("D-gps");
            const string path = "updatestatus.aspx?id=D-gps";
            Site admin = Site.Login("admin", "admin2026");
            string html = admin.Get(path);
            // The point table and its linkid links appear only after Button1 is pressed.
            Assert.DoesNotContain("linkid1", html);
            html = admin.PostBack(path, html, None(), "Button1");
            Assert.DoesNotContain("name=\"Button1\"", html);
            Assert.Matches("<td align=\"center\">1</td>\\s*<td align=\"center\">1</td>\\s*<td align=\"center\">Pending</td>", html);
            // linkid1 toggles point 1: Pending becomes Paid and the database row follows. A second
            // press sets it back.
            html = admin.PostBack(path, html, None(), "linkid1", "");
            Assert.Matches("<td align=\"center\">1</td>\\s*<td align=\"center\">1</td>\\s*<td align=\"center\">Paid</td>", html);
            Assert.True(Site.Db().GPS_STATUS.Single(g => g.IDNumber == "D-gps" && g.GpsN == "1").Status);
            html = admin.PostBack(path, html, None(), "linkid1", "");
            Assert.False(Site.Db().GPS_STATUS.Single(g => g.IDNumber == "D-gps" && g.GpsN == "1").Status);
            // CloseWindow answers with a script that closes the popup.
            Assert.Contains("window.close();", admin.PostBack(path, html, None(), "CloseWindow", ""));
        }

        [Fact]
        public void StatusChangesNeedLevelThree()
        {
            new ViewClaimant("D-deny");
            const string path = "updatestatus.aspx?id=D-deny";
            Site officer = Site.Login("officer", "officer2026");
            // The officer can open the window and show the table, but the toggle is refused and
            // the row stays unpaid.
            string html = officer.PostBack(path, officer.Get(path), None(), "Button1");
            Assert.Contains(Denied, officer.PostBack(path, html, None(), "linkid1", ""));
            Assert.False(Site.Db().GPS_STATUS.Single(g => g.IDNumber == "D-deny" && g.GpsN == "1").Status);

            // The Pending page's status link is refused as well, so the claimant stays Pending.
            html = BrowseTo(officer, "Pending.aspx", officer.Get("Pending.aspx"), "D-deny");
            Assert.Contains(Denied, Link(officer, "Pending.aspx", html, "UpdateStatus"));
            Assert.False(ViewClaimant.Concluded("D-deny"));
        }

        // Steps with Next until the page shows the claimant, at most as many steps as claimants.
        static string BrowseTo(Site site, string path, string html, string id)
        {
            // The loop allows n+1 clicks, one more than the claimant count, so it ends even if the
            // id never appears. The Assert then fails the test.
            int n = Site.Db().HHCLAIMERs.Count();
            for (int i = 0; i <= n && !html.Contains("<td>Id Number:</td><td>" + id + "</td>"); i++)
                html = Click(site, path, html, "btnnext");
            Assert.Contains("<td>Id Number:</td><td>" + id + "</td>", html);
            return html;
        }

        [Fact]
        public void PendingBrowsesAndTogglesCompensationStatus()
        {
            new ViewClaimant("D-pend");
            Site admin = Site.Login("admin", "admin2026");
            string html = BrowseTo(admin, "Pending.aspx", admin.Get("Pending.aspx"), "D-pend");
            Assert.Contains("href=\"PendingAll.aspx\"", html);
            // Each press of UpdateStatus flips the status, first to Concluded and then back to
            // Pending.
            html = Link(admin, "Pending.aspx", html, "UpdateStatus");
            Assert.Contains("Compensation status: Concluded", html);
            Assert.True(ViewClaimant.Concluded("D-pend"));
            html = Link(admin, "Pending.aspx", html, "UpdateStatus");
            Assert.Contains("Compensation status: Pending", html);
            Assert.False(ViewClaimant.Concluded("D-pend"));

            // Pending offers the same PDF download as View, for the claimant it shows.
            html = Click(admin, "Pending.aspx", html, "cmddownload");
            Assert.Matches("^D-pend_F[0-9]+\\.pdf$", PdfLink(html));
        }

        [Fact]
        public void PendingStopsAtBothEnds()
        {
            new ViewClaimant("D-ends");
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("Pending.aspx");
            // Prev on the first claimant leaves the button disabled.
            html = Click(site, "Pending.aspx", html, "btnprev");
            Assert.Matches("name=\"ctl00\\$MainContent\\$btnprev\"[^>]*disabled", html);

            // Next is refused on the step past the last pending claimant: as many steps as there are.
            int pending = Site.Db().HHCLAIMERs.Count(c => !c.AgriCompStatus), steps = 0;
            // steps <= pending stops a Next that never disables from looping forever. With 3
            // pending, clicks 1 and 2 move on and click 3 is refused, so steps is 3.
            while (!Regex.IsMatch(html, "name=\"ctl00\\$MainContent\\$btnnext\"[^>]*disabled") && steps <= pending)
            {
                html = Click(site, "Pending.aspx", html, "btnnext");
                steps++;
            }
            Assert.Equal(pending, steps);
            // After moving forward, Prev is enabled again.
            Assert.DoesNotMatch("name=\"ctl00\\$MainContent\\$btnprev\"[^>]*disabled", html);
        }

        static string Shown(string html)
        {
            // Gives the id in the shown claimant's row, or an empty string when no row matches.
            return Regex.Match(html, "<td>Id Number:</td><td>([^<]*)</td>").Groups[1].Value;
        }

        [Fact]
        public void EachUserBrowsesFromHisOwnPosition()
        {
            // Three claimants give both pages at least three entries to step through.
            new ViewClaimant("D-pos1"); new ViewClaimant("D-pos2"); new ViewClaimant("D-pos3");
            foreach (string path in new[] { "Pending.aspx", "RepClaimerAll.aspx" })
            {
                // Two sessions share one login. The second loading the page between the first's
                // clicks must not reset the first's place, so three distinct ids appear.
                Site one = Site.Login("clerk", "clerk2026"), other = Site.Login("clerk", "clerk2026");
                string html = one.Get(path);
                string first = Shown(html), second = Shown(html = Click(one, path, html, "btnnext"));
                other.Get(path);
                string third = Shown(Click(one, path, html, "btnnext"));
                Assert.Equal(3, new[] { first, second, third }.Distinct().Count());
            }
        }

        [Fact]
        public void PendingAllListsPendingClaimantsWithTotals()
        {
            var c = new ViewClaimant("D-all1");
            // A concluded claimant must be left out of the list.
            new ViewClaimant("D-all2", concluded: true);
            Site site = Site.Login("clerk", "clerk2026");
            string html = site.Get("PendingAll.aspx");
            Assert.Contains("Pending compensation", html);
            // Here trees count at their full value.
            Assert.Matches("<td>D-all1</td>\\s*<td>[^<]+</td>\\s*<td align=\"center\">" + (c.FieldTotal + c.TreesGross) + "FC</td>", html);
            Assert.DoesNotContain("D-all2", html);
            Assert.Contains("TOTAL:", html);
            // A postback shows the table once.
            Assert.Single(Regex.Matches(site.PostBack("PendingAll.aspx", html, None(), null), "TOTAL:"));

            // The row's "more details" link opens that claimant's View.
            string target = Regex.Match(html, "<td>D-all1</td>.*?__doPostBack\\((?:'|&#39;)([^'&]+)", RegexOptions.Singleline).Groups[1].Value;
            html = site.PostBack("PendingAll.aspx", html, None(), target, "");
            // The postback ends on View.aspx for that id with an empty task filter.
            Assert.EndsWith("/View.aspx?id=D-all1&proj=", site.LastUrl);
            Assert.Contains("<td>Id Number:</td><td>D-all1</td>", html);
        }

        [Fact]
        public void RepClaimerAllBrowsesAllClaimants()
        {
            // A concluded claimant is still reachable here, unlike on Pending.
            var c = new ViewClaimant("D-rep", concluded: true);
            Site officer = Site.Login("officer", "officer2026");
            string html = BrowseTo(officer, "RepClaimerAll.aspx", officer.Get("RepClaimerAll.aspx"), "D-rep");
            Assert.Contains("Compensation status: Concluded", html);
            // Prev then Next returns to D-rep, so the position is kept across postbacks.
            html = Click(officer, "RepClaimerAll.aspx", html, "btnprev");
            Assert.DoesNotContain("<td>Id Number:</td><td>D-rep</td>", html);
            html = Click(officer, "RepClaimerAll.aspx", html, "btnnext");
            Assert.Contains("<td>Id Number:</td><td>D-rep</td>", html);
            string file = PdfLink(Click(officer, "RepClaimerAll.aspx", html, "cmddownload"));
            Assert.Matches("^D-rep_F[0-9]+\\.pdf$", file);
            byte[] bytes;
            // The PDF from this page carries the same grand total as the View page.
            Assert.Contains("(TOTAL: " + c.Total + "FC)", PdfText(file, out bytes));
        }
    }
}
