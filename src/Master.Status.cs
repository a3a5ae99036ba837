/*
 * Reads and updates compensation records through a LINQ to SQL data context: getstatus reports
 * whether a GPS_STATUS row for an ID and coordinate pair is paid, TotalPerGps values the crops and
 * trees recorded at one location, and change flips a claimer's AgriCompStatus and saves it. Each
 * method creates its own DataFenberaDataContext, so calls share no state and need no particular
 * order.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Web.UI.WebControls.Expressions;
using System.Web.Services;


namespace telraria
{
    /// <summary>
    /// To contain all master or global functions that may be needed by any web form
    /// </summary>
    public partial class Master
    {

       

        /// <summary>
        /// Determines whether field is paid or pending
        /// </summary>
        /// <param name="id"></param>
        /// <param name="gpsn"></param>
        /// <param name="gpse"></param>
        /// <returns></returns>
        public string getstatus(string id, string gpsn, string gpse)
        {
            DataFenberaDataContext db;
            string status;
            db = new DataFenberaDataContext();
            var theresult = db.GPS_STATUS.Where(thestatus => thestatus.IDNumber == id && thestatus.GpsN == gpsn && thestatus.GpsE == gpse).Select(thestatus => new { Status = thestatus.Status, });
            status = "";
            // If several rows match, the last one read decides the result; if none match, the
            // empty string set above is returned.
            foreach (var f in theresult)
            {
                // A null or false Status both yield "Pending".
                if (f.Status == true && f.Status != null)
                {
                    status = "Paid";
                }
                else
                {
                    status = "Pending";                    
                }

            }
            return status;
        }

        
        /// <summary>
        /// Determines the total amount that should be paid to a farmer given their ID, Gps cordinates and a project task
        /// </summary>
        /// <param name="gpsn"></param>
        /// <param name="gpse"></param>
        /// <param name="theId"></param>
        /// <param name="task"></param>
        /// <returns></returns>
        public double TotalPerGps(string gpsn, string gpse, string theId, string task)
        {
            DataFenberaDataContext fieldsdb;

            DataFenberaDataContext treesdb;

            double cropsamount, treeamount, theprice;
            double famount;


            cropsamount = 0;
            treeamount = 0;
            theprice = 0;

            fieldsdb = new DataFenberaDataContext();
            var fields = fieldsdb.COMP_FIELDs.Where(thefield => thefield.IDnumber == theId).Select(fvalue => new {
                id = fvalue.IDnumber,
                Ownership = fvalue.Ownership,
                Dimension = fvalue.Dimension,
                Cultiv = fvalue.Cultiv,
                ProjectTask = fvalue.ProjectTask,
                FieldCode = fvalue.FieldCode,
                GpsN = fvalue.GpsN,
                GpsE = fvalue.GpsE,
            });

            // An empty task keeps the query over every task for this ID; otherwise the query is
            // rebuilt with an added ProjectTask filter.
            if (task != "")
            {
                fields = fieldsdb.COMP_FIELDs.Where(thefield => thefield.IDnumber == theId && thefield.ProjectTask == task).Select(fvalue => new
                {
                    id = fvalue.IDnumber,
                    Ownership = fvalue.Ownership,
                    Dimension = fvalue.Dimension,
                    Cultiv = fvalue.Cultiv,
                    ProjectTask = fvalue.ProjectTask,
                    FieldCode = fvalue.FieldCode,
                    GpsN = fvalue.GpsN,
                    GpsE = fvalue.GpsE,
                });
            }

            treesdb = new DataFenberaDataContext();
            var trees = treesdb.COMP_TREEs.Where(thetree => thetree.IDnumber == theId).Select(thetree => new
            {
                id = thetree.IDnumber,
                Treename = thetree.Tree,
                Number = thetree.Number,
                ProjectTask = thetree.ProjectTask,
                GpsN = thetree.GpsN,
                GpsE = thetree.GpsE,
            });

            if (task != "")
            {
                trees = treesdb.COMP_TREEs.Where(thetree => thetree.IDnumber == theId && thetree.ProjectTask == task).Select(thetree => new
                {
                    id = thetree.IDnumber,
                    Treename = thetree.Tree,
                    Number = thetree.Number,
                    ProjectTask = thetree.ProjectTask,
                    GpsN = thetree.GpsN,
                    GpsE = thetree.GpsE,
                });
            }

            // The coordinate match is done in memory after the query runs, so every field of the
            // ID is read before filtering.
            foreach (var f in fields)
            {
                if (f.GpsN == gpsn && f.GpsE == gpse && f.id == theId)
                {

                    // Crops are queried once per matching field, reusing the fields context.
                    var crops = fieldsdb.COMP_CROPs.Where(thecrop => thecrop.FieldCode == f.FieldCode).Select(thecrop => new
                    {
                        cr = thecrop.Crop,
                    });

                    foreach (var l in crops)
                    {
                        // Each crop on the field adds Dimension times its price. For example, a
                        // field of dimension 2 with crops priced 50 and 30 adds 100 + 60 = 160.
                        theprice = Convert.ToInt32(getCropPrice(l.cr));
                        famount = f.Dimension * theprice;
                        cropsamount = cropsamount + famount;
                    }

                }
            }

            double theamount, tdepreciation, tvaluecount;
            foreach (var t in trees)
            {
                if (t.GpsN == gpsn && t.GpsE == gpse && t.id == theId)
                {
                    // The tree price is converted to an int before being multiplied by the tree
                    // count.
                    theamount = Convert.ToInt32(getTreePrice(t.Treename));
                    famount = t.Number * theamount;
                    // Trees are credited at 80% of their value after a 20% deduction. For example,
                    // 10 trees at price 5 give 50, minus 10, adding 40.
                    tdepreciation = famount * 0.2;
                    tvaluecount = famount - tdepreciation;
                    treeamount = treeamount + tvaluecount;
                }
            }


            // The total is crops plus trees. With no matching fields or trees, 0 is returned.
            theprice = cropsamount + treeamount;
            return theprice;
        }


        /// <summary>
        /// To toggle from concluded to pending or from pending to concluded
        /// </summary>
        /// <param name="id"></param>
        /// <param name="currentstatus"></param>
        public void change(string id, string currentstatus)
        {
            DataFenberaDataContext db;
            IQueryable<HHCLAIMER> theresult;

            db = new DataFenberaDataContext();
            // Every HHCLAIMER row with this ID is updated, not just the first.
            theresult = db.HHCLAIMERs.Where(person => person.IDnumber==id);
            foreach (var p in theresult)
            {
                // Any status other than "Concluded" or "Pending" leaves the rows unchanged.
                if (currentstatus == "Concluded")
                {
                    p.AgriCompStatus = false;
                }
                else if (currentstatus == "Pending")
                {
                    p.AgriCompStatus = true;
                }
                
            }
            // One call saves the changes to all matched rows. It runs even when nothing changed.
            db.SubmitChanges();
        }

       


    }
}
