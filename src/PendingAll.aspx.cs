/*
 * Lists in an HTML table inside pnlDynamic each claimer paired with a household by HHNumber whose
 * AgriCompStatus matches the flag given to dynatable, which Page_Load passes as false. Each row
 * shows the full name, IDnumber, village and a compensation in FC summed from Master.GetTreesPrice
 * and Master.GetFieldsPrice, and a total row ends the table. A USD cell is added only when rate is
 * nonzero. Each row also carries a LinkButton whose Command event sends the user to View.aspx for
 * that IDnumber. The table is rebuilt on every request, so the dynamic buttons exist when a
 * postback raises their event.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.Linq;
using System.Data.SqlClient;

namespace telraria
{
    public partial class PendingAll : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.User.Identity.IsAuthenticated)
            {
                Response.Redirect("~/Default.aspx");
            }
            // On a postback the table is built twice, the second build clearing the first. Either
            // way, the LinkButtons are recreated with the same IDs before postback events are
            // raised, which lets lnkDetails_Click run.
            dynatable(false);
            if (this.Page.IsPostBack)
            {
                dynatable(false);
            }
        }

        /// <summary>
        /// Empty handler: a click here only causes the rebuild done in Page_Load.
        /// </summary>
        protected void btnsearch_Click(object sender, EventArgs e)
        {

        }

        private void dynatable(bool status)
        {

            
            // The label is reset so that only this build's heading or message shows.
            lblView.Text = "";
            // A postback builds the table again, so the earlier build is dropped first.
            pnlDynamic.Controls.Clear();
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();

            // The two from clauses with the HHNumber test pair each claimer with every household
            // of that number, and a claimer with no household is left out.
            var comp = from person in dbclaimer.HHCLAIMERs
                       from hh in dbclaimer.HOUSEHOLDs
                       where person.HHNumber == hh.HHNumber && person.AgriCompStatus == status
                       select new {thefirst = person.HHFirstName,
                           themiddle = person.HHMiddleName,
                           thefam = person.HHFamName,
                           theid=person.IDnumber,
                           thevillage=hh.Village,
                           
                           };
         
            // Count() runs its own query before the foreach runs the join again. With no pairs,
            // only the message is shown and pnlDynamic stays empty after the Clear above.
            if (comp.Count() > 0)
            {
                lblView.Text = "<b><u>Pending compensation</u></b><br /><br />";
                HtmlTable tb = new HtmlTable();
                double total = 0;
                // rate is set only here, so every rate check below sees 0 and the USD cells stay
                // out. A double divided by 0 throws nothing, so number and total2 are still
                // computed but never shown.
                double rate = 0;
                double number = 0;
                double price=0;
                HtmlTableRow tbr = new HtmlTableRow();
                tbr.Align = "center";
                tbr.BgColor = "#D1DDF1";
                tbr.Style.Add("font-weight", "bold");
                HtmlTableCell tl = new HtmlTableCell();
                tl.InnerText = "FULL NAME";
                HtmlTableCell tch = new HtmlTableCell();
                tch.InnerText = "ID NUMBER";
                 HtmlTableCell tth = new HtmlTableCell();
                tth.InnerText = "VILLAGE";
                 HtmlTableCell thd = new HtmlTableCell();
                thd.InnerText = "COMPENSATION";
                 HtmlTableCell tl0 = new HtmlTableCell();
                tl0.InnerText = "USD";
                tbr.Controls.Add(tl);
                tbr.Controls.Add(tch);
                tbr.Controls.Add(tth);
                tbr.Controls.Add(thd);
                // The header, each data row and the total row all use the same rate check. That
                // way the USD column appears in all of them or in none.
                if(rate!=0)
                    tbr.Controls.Add(tl0);
                tb.Controls.Add(tbr);
                Master ms4 = new Master();
                // Row striping: count0 goes 0 to 1 on the first row, which is not tinted and is
                // reset to -1. The second row goes -1 to 0 and is tinted, and the third returns to
                // 1, so every second row gets this colour.
                string sem = "#f4f7fb";
                int count0 = 0;
                foreach (var hhc in comp)
                {
                    count0++;

                     // The compensation sums both Master price lookups for this IDnumber, each
                     // called with an empty second argument, and also feeds the running total.
                     price = ms4.GetTreesPrice(hhc.theid,"")+ms4.GetFieldsPrice(hhc.theid,"");
                       
                       number=Math.Round(price/rate,2);


                        total += price;

                        HtmlTableRow tbr1 = new HtmlTableRow();
                        tbr1.Align = "left";
                        if (count0 == 0) tbr1.BgColor = sem;

                        HtmlTableCell tl1 = new HtmlTableCell();
                        tl1.InnerText = hhc.thefirst+" "+hhc.themiddle+" "+hhc.thefam;
                        HtmlTableCell tch1 = new HtmlTableCell();
                        tch1.InnerText = hhc.theid;
                        HtmlTableCell tth1 = new HtmlTableCell();
                        tth1.InnerText = hhc.thevillage;
                        HtmlTableCell thd1 = new HtmlTableCell();
                        thd1.Align = "center";
                        // The double uses default formatting with an FC suffix, so 1500 shows as
                        // 1500FC.
                        thd1.InnerText = price + "FC";
                        HtmlTableCell tl01 = new HtmlTableCell();
                        tl01.Align = "center";
                        tl01.InnerText = number + "$";
                        tbr1.Controls.Add(tl1);
                        tbr1.Controls.Add(tch1);
                        tbr1.Controls.Add(tth1);
                        tbr1.Controls.Add(thd1);
                        if (rate != 0)
                            tbr1.Controls.Add(tl01);
                        HtmlTableCell tmore1 = new HtmlTableCell();
                        LinkButton lnkDetails = new LinkButton();
                        // The ID is built from the IDnumber so the rebuilt button matches the one
                        // clicked, and CommandArgument carries the IDnumber to the handler.
                        lnkDetails.ID = "id" + hhc.theid;
                        lnkDetails.Text = "more details";
                        lnkDetails.CommandArgument = hhc.theid;
                        lnkDetails.Command += new CommandEventHandler(lnkDetails_Click);
                        tmore1.Controls.Add(lnkDetails);
                        tbr1.Controls.Add(tmore1);
                        tb.Controls.Add(tbr1);
                        if (count0 == 1) count0 = -1;
                    
                }
                double total2=Math.Round(total/rate, 2);
                HtmlTableRow tbr2 = new HtmlTableRow();
                tbr2.Align = "center";
                tbr2.BgColor = "#D1DDF1";
                tbr2.Style.Add("font-weight", "bold");
                HtmlTableCell t2l = new HtmlTableCell();
                t2l.Align = "right";
                // Spanning the name, ID and village columns puts the total under the compensation
                // column.
                t2l.ColSpan = 3;
                t2l.InnerText = "TOTAL:";
                HtmlTableCell t2th = new HtmlTableCell();
                t2th.Align = "center";
                t2th.InnerText = total+"FC";
                HtmlTableCell t2hd = new HtmlTableCell();
                t2hd.Align = "center";
                if (rate != 0)
                    t2hd.InnerText = total2 + "$";
                tbr2.Controls.Add(t2l);
                tbr2.Controls.Add(t2th);
                if (rate != 0)
                    tbr2.Controls.Add(t2hd);
                tb.Controls.Add(tbr2);
                pnlDynamic.Controls.Add(tb);

            }
            else
                lblView.Text =
                    "No record found";
        }

        protected void lnkDetails_Click(object sender, CommandEventArgs e)
        {
            // e.CommandArgument is the row's IDnumber, and proj is sent empty.
            Response.Redirect("View.aspx?id=" + e.CommandArgument+"&proj=");
        }
    }
}
