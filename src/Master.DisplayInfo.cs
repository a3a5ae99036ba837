/*
 * Builds an HTML report for one claimer ID and writes it into the given Label. The report has the
 * household photo and personal details, optional additional notes, then per GPS point the fields
 * with their crop values and the trees with their net values, and finally a grand total and the
 * compensation status. Each section comes from its own deferred query, so the field and tree
 * queries run again for every GPS point they are scanned against. A non-empty task narrows fields
 * and trees to that project task and drops the per-point headers.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Linq.Expressions;

namespace telraria
{
    public partial class Master
    {
        /// <summary>
        /// Replaces disp.Text rather than adding to it, and sets the compstatus field as a side
        /// effect. An empty task shows every field and tree of the ID; any other value is matched
        /// exactly against ProjectTask.
        /// </summary>
        public void DisplayInfo(string theId, string task, Label disp)
        {
            /*get person*/

            var dbclaimer = new DataFenberaDataContext();
            // Joins claimer to household on HHNumber, so every joined row produces its own
            // repeated block of personal details.
            var getperson = from person in dbclaimer.HHCLAIMERs from hh in dbclaimer.HOUSEHOLDs where person.IDnumber == theId && person.HHNumber == hh.HHNumber
                            select new
                            {
                                person.HHNumber,
                                hh.Village,
                                hh.HHhead,
                                hh.InterviewDate,
                                hh.PhotoPath,
                                person.HHFirstName,
                                person.HHMiddleName,
                                person.HHFamName,
                                person.IDnumber,
                                person.Interviewer,
                                person.Supervised,
                                person.Chiefed,
                                person.AgriCompStatus
                            };
            var dbadd = new DataFenberaDataContext();
            // Only the first row of this query decides whether the additional-information section
            // appears at all.
            var getadd = from add in dbadd.FURTHER_INFOs
                         where add.IDnumber == theId
                         select new
                         {
                           add.FTunresearched,
                           add.Location,
                           add.RespComm,
                           add.FieldComm
                         };
            var dbf = new DataFenberaDataContext();

            // Not filtered by task and replaced below when a task is given, so both queries must
            // select the same members in the same order to share one anonymous type.
            var getfield = from thefield in dbf.COMP_FIELDs
                           where thefield.IDnumber == theId
                           select new
                           {
                               thefield.Ownership,
                               thefield.Dimension,
                               thefield.Cultiv,
                               thefield.ProjectTask,
                               thefield.FieldCode,
                               thefield.GpsN,
                               thefield.GpsE
                           };
            if (task != "")
            {
                getfield = from thefield in dbf.COMP_FIELDs
                           where thefield.IDnumber == theId && thefield.ProjectTask == task
                           select new
                           {
                               thefield.Ownership,
                               thefield.Dimension,
                               thefield.Cultiv,
                               thefield.ProjectTask,
                               thefield.FieldCode,
                               thefield.GpsN,
                               thefield.GpsE
                           };
            }

            var dbt = new DataFenberaDataContext();

            // Tree is renamed Treename here, and both tree queries need the same member names and
            // order so the reassignment below compiles.
            var gettree = from thetree in dbt.COMP_TREEs
                          where thetree.IDnumber == theId
                       select new
                       {
                           Treename = thetree.Tree,
                           thetree.Number,
                           thetree.ProjectTask,
                           thetree.GpsN,
                           thetree.GpsE
                       };
            if (task != "")
            {
                gettree = from thetree in dbt.COMP_TREEs
                          where (thetree.IDnumber == theId) && (thetree.ProjectTask == task)
                          select new
                          {
                              Treename = thetree.Tree,
                              thetree.Number,
                              thetree.ProjectTask,
                              thetree.GpsN,
                              thetree.GpsE
                          };
            }
            // Cleared first because every later step appends with +=.
            disp.Text = "";
            if (task != "")
            {
                // The task is HTML-encoded before it goes into the bold note, as are the text
                // values below.
                disp.Text = "*Note that the below household may have fields/trees not affected by \"<b>" + HttpUtility.HtmlEncode(task) + "</b>\" and not listed here<br /><br />";
            }
            foreach (var tt in getperson)
            {
                disp.Text += "<table>";
                // The photo column acts as a flag: only the exact string "1" shows a thumbnail
                // named after the household number, so household 42 gives Photos/42_thumb.jpg. Any
                // other value, including null, shows default.jpg and leaves out the head's name
                // under the picture.
                if (tt.PhotoPath == "1")
                {
                    disp.Text += "<tr align=\"center\"><td><img src=\"Photos/" + HttpUtility.HtmlAttributeEncode(Convert.ToString(tt.HHNumber)) + "_thumb.jpg\" alt=\"Head of House\" /></td></tr>";
                    disp.Text += "<tr align=\"center\"><td>" + HttpUtility.HtmlEncode(tt.HHhead) + "</td></tr>";
                }
                else
                {
                    disp.Text += "<tr align=\"center\"><td><img src=\"default.jpg\" alt=\"Head of House\" /></td></tr>";
                }
                disp.Text += "</table>";
                disp.Text += "<center><strong><u>GENERAL INFORMATION</u></strong></center>";
                disp.Text += "<table>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>First Name:</td><td>" + HttpUtility.HtmlEncode(tt.HHFirstName) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Middle name:</td><td>" + HttpUtility.HtmlEncode(tt.HHMiddleName) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Family name:</td><td>" + HttpUtility.HtmlEncode(tt.HHFamName) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Id Number:</td><td>" + HttpUtility.HtmlEncode(tt.IDnumber) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Interviewer:</td><td>" + HttpUtility.HtmlEncode(tt.Interviewer) + "</td></tr>";
                // boolvalue turns the converted flags into display text, and a null flag converts
                // to false.
                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Verified by Fieldwork Supervisor:</td><td>" + boolvalue(Convert.ToBoolean(tt.Supervised)) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Verified by Chef de village/Camp:</td><td>" + boolvalue(Convert.ToBoolean(tt.Chiefed)) + "</td></tr>";
                disp.Text += "</table>";
                // A null interview date converts to DateTime.MinValue and is printed as that date.
                DateTime _date = Convert.ToDateTime(tt.InterviewDate);
                disp.Text += "<br /><center><strong><u>HOUSEHOLD DETAILS</u></strong></center>";
                disp.Text += "<table>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Village:</td><td>" + HttpUtility.HtmlEncode(tt.Village) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>HH number:</td><td>" + HttpUtility.HtmlEncode(Convert.ToString(tt.HHNumber)) + "</td></tr>";
                disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Name of Household head:</td><td>" + HttpUtility.HtmlEncode(tt.HHhead) + "</td></tr>";
                // Uses the full month name, a two-digit day and a four-digit year, with month
                // names taken from the current culture.
                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Interview date:</td><td>" + _date.ToString("MMMM dd, yyyy") + "</td></tr>";
                disp.Text += "</table><br/>";
            }


            // Count, each First() below and the loop each run the query again.
            if (getadd.Count() > 0)
            {
                // The section is shown only when the first row has something set: the flag is not
                // false, or one of the three texts differs from "". A null text also differs from
                // "", so it opens the section too. Once the section is open, every row is listed,
                // even empty ones.
                if (getadd.First().FTunresearched != false
                    || getadd.First().Location != "" || getadd.First().RespComm != ""
                    || getadd.First().FieldComm != "")
                {
                    foreach (var add in getadd)
                    {
                        disp.Text += "<br /><center><strong><u>ADDITIONAL INFORMATION</u></strong></center>";
                        disp.Text += "<table>";
                        disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Other Fields/Trees Unresearched?:</td><td>" + boolvalue(Convert.ToBoolean(add.FTunresearched)) + "</td></tr>";
                        disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Location:</td><td>" + HttpUtility.HtmlEncode(add.Location) + "</td></tr>";
                        disp.Text += "<tr bgcolor=\"#D1DDF1\"><td>Respondant Comments:</td><td>" + HttpUtility.HtmlEncode(add.RespComm) + "</td></tr>";
                        disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Fieldworker Comments:</td><td>" + HttpUtility.HtmlEncode(add.FieldComm) + "</td></tr>";
                        disp.Text += "</table><br/>";
                    }
                }
            }

            // Drives the rest of the report: fields and trees are printed and totalled only under
            // a GPS point listed here. Any at other coordinates are left out of both the listing
            // and the grand total.
            var db = new DataFenberaDataContext();
            var get = from t in db.GPS_STATUS
                      where t.IDNumber == theId
                      select new { t.IDNumber, t.GpsN, t.GpsE };
            // Running totals across all GPS points: ftotal holds crop values and ttotal holds net
            // tree values, and both feed the grand total below.
            double ftotal = 0, ttotal = 0;
            foreach (var row in get)
            {
                // Only the view without a task gets a per-point header. Its outer table and cell
                // are closed at the end of the loop body under the same condition.
                if (task == "")
                {
                    string paid = getstatus(theId, row.GpsN, row.GpsE);
                    string c = "";
                    // Only the exact text "Paid" colours the header white; any other status,
                    // including an empty one, makes it red.
                    if (paid == "Paid")
                    {
                        c = "white";
                    }
                    else
                    {
                        c = "red";
                    }
                    // The header total comes from TotalPerGps, not from the sums built in this
                    // method.
                    disp.Text += "<table border=\"1\" width=\"80%\"><tr align=\"left\" bgcolor=\"black\"><th width=\"80%\" style=\"color:white\">" +
                              "GPS N:" + HttpUtility.HtmlEncode(Convert.ToString(row.GpsN)) + " - " +
                              "GPS E:" + HttpUtility.HtmlEncode(Convert.ToString(row.GpsE)) + "</th width=\"20%\"><th style=\"color:" + c + "\">" +
                              "  TOTAL: " + TotalPerGps(row.GpsN, row.GpsE, theId, task) + "FC - " + paid + "</th></tr>";
                    disp.Text += "<tr align=\"center\"><td colspan=\"2\">";
                }
                // Checked again for every GPS point with the same arguments.
                if (hasFields(theId, task))
                {

                    int fcounter = 0;
                    // Re-runs the field query for every GPS point and keeps only fields whose
                    // coordinates equal this point's exactly.
                    foreach (var fvalue in getfield)
                    {
                        if (fvalue.GpsN == row.GpsN && fvalue.GpsE == row.GpsE)
                        {
                            fcounter = fcounter + 1;
                            if (fcounter > 0)
                            {
                                // Only the first matching field opens the fields table and its
                                // heading, so a point without fields prints nothing here.
                                if (fcounter == 1)
                                {
                                    disp.Text += "<table border=\"0\">";
                                    disp.Text += "<tr align=\"center\"><td colspan=\"5\"><strong><u>FIELDS</u></strong></td></tr>";
                                }
                                // An empty or null project task is shown as None.
                                string ptask = fvalue.ProjectTask; if (ptask == "" || ptask == null) { ptask = "None"; }

                                disp.Text += "<tr bgcolor=\"#D1DDF1\"><th>Field " + fcounter + "</th>" +
                                     "<th>Affecting Project/Task: " + HttpUtility.HtmlEncode(ptask) + "</th>" +
                                     "<th>Ownership: " + HttpUtility.HtmlEncode(Convert.ToString(fvalue.Ownership)) + "</th>" +
                                     "<th>Dimension: " + fvalue.Dimension + "m2.</th>" +
                                     "<th>Cultiv. last 12 months: " + boolvalue(Convert.ToBoolean(fvalue.Cultiv)) + "</th></tr>";
                                disp.Text += "<tr><td colspan=\"5\">";

                                // Lists the crops by the field's code, and each crop is valued
                                // over the field's whole area.
                                var getcrops = from the_crop in dbf.COMP_CROPs
                                               where the_crop.FieldCode == fvalue.FieldCode
                                               select new
                                               {
                                                   cr = the_crop.Crop
                                               };
                                disp.Text += "<table align=\"center\">";
                                disp.Text += "<tr bgcolor=\"#EFF3FB\"><td>Crop Type</td><td>Unit Price</td><td>Total</td></tr>";
                                foreach (var mycrop in getcrops)
                                {
                                    // The unit price is converted to a whole number before use.
                                    // For example, 50 m2 at 200 FC gives 10000 FC, which is added
                                    // to ftotal.
                                    int cropprice = Convert.ToInt32(getCropPrice(mycrop.cr));
                                    double totprice = fvalue.Dimension * cropprice;
                                    ftotal += totprice;
                                    disp.Text += "<tr><td>" + HttpUtility.HtmlEncode(Convert.ToString(mycrop.cr)) + "</td><td>" + cropprice + "FC</td><td>" + totprice + "FC</td></tr>";
                                }
                            }
                            // Closes the crop table, then the cell and row opened for this field.
                            disp.Text += "</table>";
                            disp.Text += "</td></tr>";
                        }
                    }
                    // Closes the fields table only if the first match opened it.
                    if (fcounter > 0)
                    {
                        disp.Text += "</table>";
                    }
                }
                if (hasTrees(theId, task))
                {
                    int tcounter = 0;

                    foreach (var tvalue in gettree)
                    {
                        if (tvalue.GpsN == row.GpsN && tvalue.GpsE == row.GpsE)
                        {
                            tcounter = tcounter + 1;
                            // As with fields, the first matching tree opens the seven-column table
                            // and its header row.
                            if (tcounter == 1)
                            {
                                disp.Text += "<table border=\"0\">";
                                disp.Text += "<tr align=\"center\"><td colspan=\"7\"><strong><u>TREES</u></strong></td></tr>";
                                disp.Text += "<tr bgcolor=\"#D1DDF1\" align=\"center\"><th>Tree</th><th>Affecting Project/Task</th><th>No. of trees</th><th>Unit Price</th><th>Total</th><th>Valeur Abres de remplacement</th><th>Net a payer</th></tr>";
                            }

                            double treeprice = Convert.ToInt32(getTreePrice(tvalue.Treename));
                            double tottreeprice = tvalue.Number * treeprice;
                            // A fifth of the gross value is set aside for replacement trees, and
                            // only the rest counts. For example, 10 trees at 500 FC give 5000 FC
                            // gross, 1000 FC replacement and 4000 FC net.
                            double replacement = tottreeprice * 0.20;
                            double net = tottreeprice - replacement;
                            // ttotal adds up net values only, never the gross.
                            ttotal = ttotal + net;
                            string ptask = tvalue.ProjectTask; if (ptask == "" || ptask == null) { ptask = "None"; }
                            disp.Text += "<tr align=\"center\"><td align=\"left\">" + HttpUtility.HtmlEncode(Convert.ToString(tvalue.Treename)) + "</td><td>" + HttpUtility.HtmlEncode(ptask) + "</td><td>" + tvalue.Number + "</td><td>" + treeprice + "FC</td><td>" + tottreeprice + "FC</td><td>" + replacement + "FC</td><td>" + net + "FC</td></tr>";
                        }
                    }
                    if (tcounter > 0)
                    {
                        disp.Text += "</table>";
                    }
                }
                // Closes the cell and table opened by the per-point header, which exists only when
                // there is no task.
                if (task == "")
                {
                    disp.Text += "</td></tr></table>";
                }

            }

            // Re-runs the person query, so compstatus ends up with the last row's value. It keeps
            // its earlier value when no row matches.
            foreach (var ss in getperson)
            {
                compstatus = ss.AgriCompStatus;
            }

            // The grand total is the sum of crop values and net tree values from all listed GPS
            // points.
            double tot = ftotal + ttotal;
            // Counts all fields and trees of the ID for the task, whatever their GPS point. When
            // there are none, the whole report, personal details included, is replaced by a single
            // message.
            if (getfield.Count() == 0 && gettree.Count() == 0)
            {
                disp.Text = "No record found";
            }
            else
            {
                disp.Text += "<br /><table><tr bgcolor=\"black\" style=\"color:white\"><td><b>TOTAL: " + tot + "FC<br /></td></tr></table>";
                // The status line is red when false and black when true, and AgriCompStatusValue
                // supplies the wording.
                if (compstatus == false)
                {
                    disp.Text += "<br /><table><tr style=\"color:red\"><td><b>Compensation status: " + AgriCompStatusValue(compstatus) + "<br /></td></tr></table>";
                }
                else if (compstatus == true)
                {
                    disp.Text += "<br /><table><tr style=\"color:black\"><td><b>Compensation status: " + AgriCompStatusValue(compstatus) + "<br /></td></tr></table>";
                }
            }






        }
    }
}
