/*
 * Single-value lookups and existence checks against the DataFenberaDataContext tables TREEs,
 * HHCLAIMERs, HOUSEHOLDs, COMP_TREEs and COMP_FIELDs. Each method creates its own context, filters
 * one table on a key, and either projects a column from the first match or reports whether any row
 * matches. The Get-style lookups use First(), so a key with no matching row throws
 * InvalidOperationException rather than returning a default. The is/has checks use Any(), so a
 * missing key gives false. No state is kept between calls, so the methods can be called in any
 * order.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Drawing.Imaging;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace telraria
{
    public partial class Master
    {
        /// <summary>
        /// Returns the Rate of the first tree whose Name equals the argument, converted to a string
        /// with ToString.
        /// </summary>
        public string getTreePrice(string treename)
        {
            DataFenberaDataContext db = new DataFenberaDataContext();


            string data =

                (from t in db.TREEs

                     where t.Name == treename

                     select t.Rate).First().ToString();


            return data;

        }

        /// <summary>
        /// Maps a household number to a claimer's IDnumber. If several claimers share the number,
        /// only the first row returned is used.
        /// </summary>
        public string GetID(string HHnumber)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();


            string data =

                (from t in db.HHCLAIMERs

                 where t.HHNumber== HHnumber

                     select t.IDnumber).First().ToString();


            return data;


        }

        /// <summary>
        /// Inverse of GetID: maps a claimer IDnumber back to its HHNumber, again taking only the
        /// first matching row.
        /// </summary>
        public string GetHHnumber(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();


            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.HHNumber).First().ToString();


            return data;

        }
        public string GetHHHead(string hhn)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();


            string data =

                (from t in db.HOUSEHOLDs

                 where t.HHNumber == hhn

                 select t.HHhead).First().ToString();


            return data;

        }
        public string GetVillage(string hhn)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();


            string data =

                (from t in db.HOUSEHOLDs

                 where t.HHNumber == hhn

                 select t.Village).First().ToString();


            return data;

        }
        /// <summary>
        /// Joins first and family name with one space, so "Ana" and "Lopez" give "Ana Lopez".
        /// </summary>
        public string GetClaimer(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();
            
            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.HHFirstName + " " + t.HHFamName).First().ToString();


            return data;

        }
        public string GetFirstName(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.HHFirstName).First().ToString();


            return data;

        }
        public string GetMiddleName(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            // A null middle name is turned into "" by the ?? operator, so callers get an empty
            // string instead of null.
            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.HHMiddleName).First() ?? "";


            return data;

        }
        public string GetFamilyName(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.HHFamName).First().ToString();


            return data;

        }
        /// <summary>
        /// As with GetMiddleName, a null Interviewer becomes "".
        /// </summary>
        public string GetInterviewer(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.Interviewer).First() ?? "";


            return data;

        }

        /// <summary>
        /// Returns the Supervised column of the first matching claimer as text from ToString.
        /// </summary>
        public string Supervised(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.Supervised).First().ToString();


            return data;

        }

        /// <summary>
        /// Returns the Chiefed column of the first matching claimer as text from ToString.
        /// </summary>
        public string Chiefed(string id)
        {

            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HHCLAIMERs

                 where t.IDnumber == id

                 select t.Chiefed).First().ToString();


            return data;

        }
        /// <summary>
        /// Returns the household's InterviewDate as text in month/day/year order.
        /// </summary>
        public string GetIntDate(string hhn)
        {
            DateTime dtm;
            DataFenberaDataContext db = new DataFenberaDataContext();

            string data =

                (from t in db.HOUSEHOLDs

                 where t.HHNumber == hhn

                 select t.InterviewDate).First().ToString();

             // Parses the text back under the current culture, the same culture that produced it
             // with ToString, so the round trip stays consistent.
             dtm = Convert.ToDateTime(data);

             // For example, 5 March 2021 becomes "03/05/2021". In a custom format string, "/" is
             // replaced by the current culture's date separator.
             data = dtm.ToString("MM/dd/yyyy");
            


            return data;

        }

        /// <summary>
        /// Checks whether the claimer ID has any COMP_TREEs rows.
        /// </summary>
        public bool hasTrees(string Idtosearch, string task)
        {
            DataFenberaDataContext db = new DataFenberaDataContext();


            bool data =
                
                (from x in db.COMP_TREEs
                     where x.IDnumber == Idtosearch
                     select x).Any();

              // A non-empty task replaces the first answer with a check limited to that
              // ProjectTask. An empty task keeps the answer for all tasks.
              if(task != "")
                data =

                (from x in db.COMP_TREEs
                     where x.IDnumber == Idtosearch && x.ProjectTask == task
                     select x).Any();


            return data;

        }

        /// <summary>
        /// Same pattern as hasTrees, applied to COMP_FIELDs: an empty task checks every task, a
        /// non-empty one only that ProjectTask.
        /// </summary>
        public bool hasFields(string Idtosearch, string task)
        {
            DataFenberaDataContext db = new DataFenberaDataContext();


            bool data =

                (from x in db.COMP_FIELDs
                 where x.IDnumber == Idtosearch
                 select x).Any();

            if (task != "")
                data =

                (from x in db.COMP_FIELDs
                 where x.IDnumber == Idtosearch && x.ProjectTask == task
                 select x).Any();


            return data;

        }

        /// <summary>
        /// Returns true when a household with this HHNumber exists. This lets callers avoid the
        /// exception that GetHHHead, GetVillage or GetIntDate throw for an unknown number.
        /// </summary>
        public bool isinHOUSEHOLD(string tosearch)
        {
            DataFenberaDataContext db = new DataFenberaDataContext();
            
            

            bool data =
                (from x in db.HOUSEHOLDs
                 where x.HHNumber == tosearch
                 select x).Any();

           


            return data;

        }

        /// <summary>
        /// Returns true when a claimer with this IDnumber exists. This is the guard to use before
        /// the ID-based Get methods.
        /// </summary>
        public bool isinHHCLAIMER(string tosearch)
        {
            DataFenberaDataContext db = new DataFenberaDataContext();



            bool data =

                (from x in db.HHCLAIMERs
                    where x.IDnumber == tosearch
                     select x).Any();




            return data;

        }
   }
}
