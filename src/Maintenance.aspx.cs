/*
 * Provides two maintenance actions for GPS_STATUS. Button1 collects each distinct (ID, north,
 * east) triple from COMP_TREE and then COMP_FIELD, adds any triple missing from GPS_STATUS, and
 * logs "ADDED" or "ALREADY IN DB" for each one in Label1. Button2 lists every coordinate pair in
 * GPS_STATUS that more than one ID uses, with those IDs shown under the pair in Label2.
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
    public partial class Maintenance : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Label1.Text = "";

            DataFenberaDataContext DB = new DataFenberaDataContext();

            var oQuery = from COMP_TREE t in DB.COMP_TREEs
                         select new {IdNum=t.IDnumber, Ngps=t.GpsN, Egps=t.GpsE};

            // Distinct applies to the projected triple, so repeated tree rows with the same ID and
            // coordinates are checked only once.
            foreach (var oItem in oQuery.Distinct())
            {
                updateGPS(oItem.IdNum, oItem.Ngps, oItem.Egps);
            }


            var oQuery2 = from COMP_FIELD f in DB.COMP_FIELDs
                          select new { IdNum = f.IDnumber, Ngps = f.GpsN, Egps = f.GpsE };

            foreach (var oItem in oQuery2.Distinct())
            {
                updateGPS(oItem.IdNum, oItem.Ngps, oItem.Egps);
            }



        }

        /// <summary>
        /// Opens a data context per call and disposes it in finally, even if the count or the
        /// insert throws. A triple is inserted only when no row matches all three values exactly.
        /// The logged values are HTML-encoded, and "&amp;gt;&amp;gt;" displays as "&gt;&gt;".
        /// </summary>
        private void updateGPS(string id, string gpsn, string gpse)
        {
            DataFenberaDataContext DB = new DataFenberaDataContext();


            try
            {
                var count =
                   (from t in DB.GPS_STATUS
                    where t.IDNumber == id && t.GpsN == gpsn && t.GpsE == gpse
                    select new { t.IDNumber, t.GpsN, t.GpsE }).Count();

                if (count == 0)
                {
                    GPS_STATUS gs = new GPS_STATUS();
                    gs.IDNumber = id;
                    gs.GpsN = gpsn;
                    gs.GpsE = gpse;
                    DB.GPS_STATUS.InsertOnSubmit(gs);
                    DB.SubmitChanges();
                    Label1.Text = Label1.Text + HttpUtility.HtmlEncode(id) + "|" + HttpUtility.HtmlEncode(gpsn) + "|" + HttpUtility.HtmlEncode(gpse) + "&gt;&gt;ADDED.<br/>";
                }
                else
                {
                    Label1.Text = Label1.Text + HttpUtility.HtmlEncode(id) + "|" + HttpUtility.HtmlEncode(gpsn) + "|" + HttpUtility.HtmlEncode(gpse) + "&gt;&gt;ALREADY IN DB.<br/>";
                }


            }
            finally
            {
                DB.Dispose();
            }
        }



        protected void Button2_Click(object sender, EventArgs e)
        {
            Label2.Text = "";
            DataFenberaDataContext DB = new DataFenberaDataContext();
            var Coords = from x in DB.GPS_STATUS
                             select new { x.GpsN, x.GpsE };

            var Coords2 = from x in DB.GPS_STATUS
                         select new { x.IDNumber, x.GpsN, x.GpsE };

            String temp = "";


            foreach (var item in Coords.Distinct())
            {
                temp = "";
                // For each distinct pair, this scans every distinct triple and appends each
                // matching IDNumber followed by "|".
                foreach (var item2 in Coords2.Distinct())
                {
                    if (item2.GpsN == item.GpsN && item2.GpsE == item.GpsE)
                    {
                        temp = temp + item2.IDNumber + "|";
                    }
                }
                string[] tt = temp.Split('|');
                // The trailing "|" always leaves one empty entry after Split. One ID ("A|") gives
                // 2 entries and two IDs ("A|B|") give 3, so more than 2 means the pair is shared.
                // The loop below also prints that empty last entry as a blank line.
                if (tt.Length > 2)
                {
                    Label2.Text = Label2.Text + "<b>GPS N: " + HttpUtility.HtmlEncode(item.GpsN) + " - GPS E:" + HttpUtility.HtmlEncode(item.GpsE) + "</b><br/>";
                    for (int i = 0; i < tt.Length; i++)
                    {
                        Label2.Text += HttpUtility.HtmlEncode(tt[i]) + "<br/>";
                    }

                }
            }

        }
    }
}
