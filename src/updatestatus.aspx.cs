using System;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace telraria
{
    public partial class updatestatus : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (User.Identity.IsAuthenticated == false)
            {
                // Redirect(string) ends the response, so nothing below runs for anonymous users.
                Response.Redirect("~/Default.aspx");
            }

            // The LinkButtons are created in code, so each postback must rebuild them before
            // events fire; otherwise the clicked "Change" link has no control to raise its
            // Command. Nothing is drawn on the first GET.
            if (this.Page.IsPostBack)
            {
                dynatable(Request["id"]);
            }
        }

        //::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
        // Dynatable lists the claimant's GPS points in a table, 
        // with an update link on each of the rows
        // id is the id number
        //:::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
        private void dynatable(string id)
        {
            // lnkUpdate_Click rebuilds after Page_Load already did, so without clearing the panel
            // would hold two tables.
            pnlDynamic.Controls.Clear();


            DataFenberaDataContext dbFenbera = new DataFenberaDataContext();
            var points = from d in dbFenbera.GPS_STATUS
                           where d.IDNumber == id
                           select new
                           {
                               d.IDNumber,
                               d.GpsN,
                               d.GpsE,
                               d.Status
                           };
            HtmlTable table = new HtmlTable();

            // Count() runs its own query and the foreach below runs it again; the header appears
            // only when the claimant has GPS points.
            if (points.Count() > 0)
            {
                //Whenever the counter is greater than 0 create a sort of a title or 
                //header for the table with the column names as follows;
                //GPS N, GPS E, Status
                //Background color and text style are set for the header so that in the heading top
                //of the table that's where the headings will be found
                HtmlTableRow tr = new HtmlTableRow();

                tr.Align = @"center";
                tr.BgColor = "#D1DDF1";
                tr.Style.Add("font-weight", "bold");

                HtmlTableCell tc = new HtmlTableCell();
                tc.InnerText = "GPS N";
                HtmlTableCell tc3 = new HtmlTableCell();
                tc3.InnerText = "GPS E";
                HtmlTableCell tc2 = new HtmlTableCell();
                tc2.InnerText = "Status";
                HtmlTableCell tc4 = new HtmlTableCell();
                tc4.InnerText = "";


                tr.Controls.Add(tc);
                tr.Controls.Add(tc3);
                tr.Controls.Add(tc2);

                table.Controls.Add(tr);
            }


            //The rows for the claimant's GPS points appear in that part of the table

            int counter = 0;
            foreach (var point in points)
            {
                // Starts at 1, giving IDs linkid1, linkid2 and so on. The IDs depend on row
                // position, so a click reaches the intended row only if the query returns rows in
                // the same order on postback.
                counter = counter + 1;

                HtmlTableRow tr = new HtmlTableRow();
                HtmlTableCell tc = new HtmlTableCell();
                tc.Align = @"center";
                tc.InnerText = point.GpsN;
                HtmlTableCell tc2 = new HtmlTableCell();
                tc2.Align = @"center";
                tc2.InnerText = point.GpsE;

                String statusCell;

                // Any value other than true shows as Pending.
                if (point.Status == true)
                {
                    statusCell = "Paid";
                }
                else
                {
                    statusCell = "Pending";
                }


                HtmlTableCell tc3 = new HtmlTableCell();
                tc3.Align = @"center";
                tc3.InnerText = statusCell;

                //Adding All the link button to the last cell, if we want to delete or 
                //edit all we have to do is access this link button via its command
                //commands.

                HtmlTableCell tcLink = new HtmlTableCell();
                LinkButton linkb = new LinkButton();
                linkb.ID = "linkid" + counter;
                linkb.Text = "Change";
                // Packs the row key as "id|GpsN|GpsE", for example "123|0.51|30.2".
                // lnkUpdate_Click splits on "|" and takes parts 0 to 2, so none of these values
                // may contain "|".
                linkb.CommandArgument = point.IDNumber + "|" + point.GpsN + "|" + point.GpsE;
                linkb.Command += new CommandEventHandler(lnkUpdate_Click);
                tcLink.Controls.Add(linkb);



                tr.Controls.Add(tc);
                tr.Controls.Add(tc2);
                tr.Controls.Add(tc3);
                tr.Controls.Add(tcLink);


                table.Controls.Add(tr);



            }

            pnlDynamic.Controls.Add(table);

        }
        //:::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
        //Linkbutton Update method. accepts the link button and argument
        //with the arguments it checks the ID number, GPS co-ordinates they will
        //used to identify a specific line in the table. If the line is found 
        //the method will change the status of the GPS point from false to true or
        //vice versa.
        //:::::::::::::::::::::::::::::::::::::::::::::::::::::::::::
        protected void lnkUpdate_Click(Object sender, CommandEventArgs e)
        {
            Master masterClass = new Master();
            int accesslevel = masterClass.GetAccessLevel(User.Identity.Name);
            // Only access level 3 may change a status.
            if (accesslevel == 3)
            {
                string lnkargument = e.CommandArgument as string;
                string[] parts = lnkargument.Split('|');
                string id, gpsn, gpse;
                id = parts[0];
                gpsn = parts[1];
                gpse = parts[2];





                DataFenberaDataContext dbFenbera = new DataFenberaDataContext();
                IQueryable<GPS_STATUS> points;
                // Every row matching all three values is toggled, not just the first.
                points = from d in dbFenbera.GPS_STATUS
                        where d.IDNumber == id && d.GpsN == gpsn && d.GpsE == gpse
                        select d;

                //we need only one value to be updated so a for loop will 
                //execute the update command of the LINQ then changes will be submitted
                //Status is a boolean value so we will try to check each of the values
                //assigning opposite values to both of them in the end - always opposite
                //values so that they change when need be

                foreach (GPS_STATUS point in points)
                {
                    // true becomes false, and false or null becomes true.
                    if (point.Status == true)
                    {
                        point.Status = false;
                    }
                    else if (point.Status == false)
                    {
                        point.Status = true;
                    }
                    else if (point.Status == null)
                    {
                        point.Status = true;
                    }
                    else
                    point.Status = false;
                }

                // One submit covers all matched rows. The rebuild then shows the new status, since
                // the Page_Load table was drawn before the change.
                dbFenbera.SubmitChanges();
                dynatable(Request["id"]);
            }
            else //show a message to the user that he or she does not have sufficient
                //privileges to perform the update task
            {
                // The script is written ahead of the page markup.
                Response.Write("<script>alert('You do not have the sufficient privileges to perform this operation');</script>");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            handlepageload.Visible = false;
        }

        protected void CloseWindow_Click(object sender, EventArgs e)
        {
            ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "closePage", "window.close();", true);
        }
    }
}
