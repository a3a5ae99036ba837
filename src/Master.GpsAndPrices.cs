/*
 * Handles GPS ownership and pricing for the capture pages, backed by LINQ to SQL tables reached
 * through DataFenberaDataContext. savegpscoordinates claims a coordinate pair for one ID, and
 * getidfromcoordinates reads the claim back. PostedRowsValid checks posted tree or field rows
 * before anything is saved. GetTreesPrice and GetFieldsPrice total a holder's cost from tree
 * counts or field dimensions times unit rates, and GetFieldsPrice looks each crop's rate up
 * through getCropPrice.
 */
using System;
using System.Web;
using System.Net.Mail;
using System.Linq;


namespace telraria
{
    public partial class Master
    {
        /// <summary>
        /// Returns true when this ID may use the pair. If any row already has these coordinates, it
        /// succeeds only when exactly one of them belongs to this ID. If no row has them, it
        /// inserts a new row for this ID. The context is disposed on every path.
        /// </summary>
        public bool savegpscoordinates(string id, string gpsn, string gpse)
        {


            DataFenberaDataContext context = new DataFenberaDataContext();

            try
            {

                // owned is always a subset of owners, so when owners is empty owned is empty too.
                var owned = from t in context.GPS_STATUS where t.IDNumber == id && t.GpsN == gpsn && t.GpsE == gpse select new { t.IDNumber, t.GpsN, t.GpsE };
                var owners = from t in context.GPS_STATUS where t.GpsN == gpsn && t.GpsE == gpse select new { t.GpsN, t.GpsE };

                // Any other holder of the same pair blocks this ID, so one location maps to one
                // owner.
                if (owners.Count() > 0)
                {
                    if (owned.Count() == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }


                }
                else
                {

                    if (owned.Count() == 0)
                    {
                        GPS_STATUS gss = new GPS_STATUS();
                        gss.IDNumber = id;
                        gss.GpsN = gpsn;
                        gss.GpsE = gpse;
                        context.GPS_STATUS.InsertOnSubmit(gss);
                        // The row is committed right away, so a later call for the same pair by
                        // another ID returns false.
                        context.SubmitChanges();
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }

            }
            finally { context.Dispose(); }
        }


        /// <summary>
        /// True when every tree row (trees) or field row that rows.js posts can be saved: each
        /// column holds one value a row, which a comma typed in a box breaks, each tree count is a
        /// whole number and each field dimension a number. The capture pages ask before saving
        /// anything, since each row commits on its own.
        /// </summary>
        public bool PostedRowsValid(HttpRequest request, bool trees)
        {
            // Only the first column of the chosen set is checked as numbers; the rest are only
            // counted.
            string[] columns = trees ? new[] { "numtrees1", "trees1", "TgpsN1", "TgpsE1", "Tproject1" }
                : new[] { "dimension1", "ownership1", "clast1", "FgpsN1", "FgpsE1", "Fproject1", "C1-1", "C2-1", "C3-1", "C4-1" };
            // For trees, "3,5" gives two rows. An empty box gives one empty entry, which fails
            // parsing, so a missing count makes the post invalid.
            string[] numbers = request[columns[0]].Split(',');
            int count;
            double dimension;
            // Every column must split into as many parts as the first column. With numtrees1 "3,5"
            // and trees1 "oak", the lengths are 1 and 2, so the result is false. The parsed values
            // are discarded, and only parse success counts.
            return columns.All(c => request[c].Split(',').Length == numbers.Length)
                && numbers.All(n => trees ? int.TryParse(n, out count) : double.TryParse(n, out dimension));
        }


        public string getidfromcoordinates(string gpsn, string gpse)
        {


            DataFenberaDataContext context = new DataFenberaDataContext();


            var owners = from t in context.GPS_STATUS where t.GpsN == gpsn && t.GpsE == gpse select new { t.IDNumber, t.GpsN, t.GpsE };

            // There is no ordering, so if several rows share the pair, the ID is whichever row the
            // query yields first. The method returns "" when no row matches.
            foreach (var item in owners)
            {
                return item.IDNumber;
            }

            return "";
        }


        /// <summary>
        /// Maps a completion flag to the status text shown for agricultural compensation.
        /// </summary>
        public string AgriCompStatusValue(bool b)
        {
            if (b == true)
            {
                return "Concluded";
            }
            else if (b == false)
            {
                return "Pending";
            }
            else
            {
                return "";
            }
        }


        public string boolvalue(bool value)
        {

            if (value == true)
            {
                return "Yes";
            }
            else 
            {
                return "No";
            }

        }



        // get price per trees
        public double GetTreesPrice(string id, string task)
        
        {
            
            DataFenberaDataContext context = new DataFenberaDataContext();
            var treesqueries = from thetree in context.COMP_TREEs 
                                   where thetree.IDnumber == id
                                   select new { Treename = thetree.Tree, thetree.Number, thetree.ProjectTask };
            
             // An empty task totals all of the ID's trees. Any other value narrows the query to
             // that ProjectTask.
             if(task != "")
                 
            
            {
                treesqueries = from thetree in context.COMP_TREEs
                        where thetree.IDnumber == id && thetree.ProjectTask == task
                        select new { Treename = thetree.Tree, thetree.Number, thetree.ProjectTask };
            }
            
            double total = 0.0;
            foreach (var item in treesqueries)
            {

                // The unit price is converted to a whole number before multiplying. Example: 4
                // trees at 10 plus 2 trees at 25 totals 90.
                double price = Convert.ToInt32(getTreePrice(item.Treename));
                double amount = item.Number * price;
                total = total + amount;

            }
          
            return total;


            
        }

        // get the price of the fields : crop dimension * cost per cropdimen
        public double GetFieldsPrice(string id, string task)
        { 
        
            DataFenberaDataContext context = new DataFenberaDataContext();
            // Each field's Dimension is paired with its FieldCode so that its crops can be found
            // below. An empty task includes every task.
            var fieldsqueries = from thefield in context.COMP_FIELDs
                                where thefield.IDnumber == id
                                select new  { dime = thefield.Dimension, thefield.FieldCode};

              if (task != "")
              
              {
                  fieldsqueries = from thefield in context.COMP_FIELDs where thefield.IDnumber == id && thefield.ProjectTask == task
                              select new { dime = thefield.Dimension, thefield.FieldCode};
            
              }
            
            double total = 0.0;

            // This runs one crop query for each field, matching on FieldCode alone.
            foreach (var thedimeforfield in fieldsqueries)
            {
                

            // now get which crops are there in the field

            var cropsfromthefield = from thecrop in context.COMP_CROPs
                                    where thecrop.FieldCode == thedimeforfield.FieldCode
                                    select new { cr = thecrop.Crop };

            // A field with several crops is charged its full dimension once per crop. A field of
            // 2.5 with crops rated 4 and 6 adds 10 + 15 = 25.
            foreach (var item in cropsfromthefield)
            {
                // get the price of each crop and multiply it by the dimension calculated before
                int cropperunit = Convert.ToInt32(getCropPrice(item.cr));
                double amount = thedimeforfield.dime * cropperunit;
                total = total + amount;
            
            }

            }

            return total;
           
        }

        /// <summary>
        /// Returns the Rate of the first CROPs row with this name, as text, and callers convert it
        /// back to a number.
        /// </summary>
        public string getCropPrice(string croptype)
        {
            DataFenberaDataContext context = new DataFenberaDataContext();
            var query = from p in context.CROPs
                        where p.Name == croptype
                        select p.Rate;
            // First() throws InvalidOperationException when no crop has this name, so an unknown
            // crop aborts the whole field total.
            string price =  query.First().ToString();
            return price;

        }

    }
}
