/*
 * Checks Master's compensation sums, GPS point ownership and status toggle straight against the
 * database. Each test seeds its rows with NewClaimant and plain inserts under fixed T- numbers
 * instead of going through the pages.
 */
using System.Linq;
using Xunit;

namespace telraria.Tests
{
    // The rules the compensation figures rest on, through Master against the database.
    public class DataTests
    {
        /// <summary>
        /// Inserts a bare household in the first village and a claimer linked to it by hh,
        /// submitted in one call. The photo tests also use it to set up claimants.
        /// </summary>
        internal static void NewClaimant(string id, string hh)
        {
            var db = Site.Db();
            db.HOUSEHOLDs.InsertOnSubmit(new HOUSEHOLD { HHNumber = hh, Village = db.VILLAGEs.First().Name, HHhead = "Head " + hh });
            db.HHCLAIMERs.InsertOnSubmit(new HHCLAIMER { IDnumber = id, HHFirstName = "First", HHFamName = "Fam", HHNumber = hh });
            db.SubmitChanges();
        }

        [Fact]
        public void TotalsPriceTreesAndCropsPerTaskAndGpsPoint()
        {
            NewClaimant("T-tot", "T-H-tot");
            var db = Site.Db();
            TREE tree = db.TREEs.First();
            CROP[] crops = db.CROPs.Take(2).ToArray();
            string[] projects = db.PROJECTs.Select(p => p.Name).Take(2).ToArray();
            // The tree sits in projects[0] and the field in projects[1], both at GPS point
            // "1","2", so each task filter picks out one of them.
            db.COMP_TREEs.InsertOnSubmit(new COMP_TREE { IDnumber = "T-tot", Tree = tree.Name, Number = 3, ProjectTask = projects[0], GpsN = "1", GpsE = "2" });
            db.COMP_FIELDs.InsertOnSubmit(new COMP_FIELD { IDnumber = "T-tot", FieldCode = "T-F-tot", Ownership = db.FIELDSOWNERSHIPs.First().Title, Dimension = 2, ProjectTask = projects[1], GpsN = "1", GpsE = "2" });
            foreach (CROP c in crops)
                db.COMP_CROPs.InsertOnSubmit(new COMP_CROP { IDnumber = "T-tot", FieldCode = "T-F-tot", Crop = c.Name });
            db.SubmitChanges();

            Master m = new Master();
            // Example: tree rate 10 gives trees = 30, and crop rates 5 and 7 on dimension 2 give
            // fields = 24. An empty task counts every task, so the point total would be 24 + 30 ×
            // 0.8 = 48.
            double trees = 3 * tree.Rate, fields = 2 * (crops[0].Rate + crops[1].Rate);
            Assert.Equal(trees, m.GetTreesPrice("T-tot", ""));
            Assert.Equal(trees, m.GetTreesPrice("T-tot", projects[0]));
            Assert.Equal(0, m.GetTreesPrice("T-tot", projects[1]));
            Assert.Equal(fields, m.GetFieldsPrice("T-tot", ""));
            Assert.Equal(0, m.GetFieldsPrice("T-tot", projects[0]));
            // In the point total trees count at 0.8, compared to 6 decimals because the products
            // are floating point. A point with GpsE "9" holds nothing and gives 0.
            Assert.Equal(fields + trees * 0.8, m.TotalPerGps("1", "2", "T-tot", ""), 6);
            Assert.Equal(trees * 0.8, m.TotalPerGps("1", "2", "T-tot", projects[0]), 6);
            Assert.Equal(0, m.TotalPerGps("1", "9", "T-tot", ""));
        }

        [Fact]
        public void GpsPointBelongsToTheFirstIdThatSavesIt()
        {
            NewClaimant("T-gps1", "T-H-gps1");
            Master m = new Master();
            // Saving the same point again for the same ID stays true and adds no second row,
            // another ID is refused, and the owner is the first ID.
            Assert.True(m.savegpscoordinates("T-gps1", "T11", "T12"));
            Assert.True(m.savegpscoordinates("T-gps1", "T11", "T12"));
            Assert.False(m.savegpscoordinates("T-gps2", "T11", "T12"));
            Assert.Equal(1, Site.Db().GPS_STATUS.Count(g => g.GpsN == "T11" && g.GpsE == "T12"));
            Assert.Equal("T-gps1", m.getidfromcoordinates("T11", "T12"));
        }

        [Fact]
        public void ChangeTogglesCompensationStatus()
        {
            NewClaimant("T-chg", "T-H-chg");
            Master m = new Master();
            // "Pending" sets AgriCompStatus true, "Other" leaves it true here, and "Concluded"
            // clears it.
            m.change("T-chg", "Pending");
            Assert.True(Site.Db().HHCLAIMERs.Single(c => c.IDnumber == "T-chg").AgriCompStatus);
            m.change("T-chg", "Other");
            Assert.True(Site.Db().HHCLAIMERs.Single(c => c.IDnumber == "T-chg").AgriCompStatus);
            m.change("T-chg", "Concluded");
            Assert.False(Site.Db().HHCLAIMERs.Single(c => c.IDnumber == "T-chg").AgriCompStatus);
        }
    }
}
