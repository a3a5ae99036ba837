/*
 * Builds a village compensation report for signed-in users. On each postback it joins claimers to
 * households in the chosen village, prices each claimer's trees and fields through Master, and
 * renders an HTML table into pnlDynamic, with an optional USD column. Page_Load refills the
 * village list and rebuilds the table on every postback, which also recreates the per-row
 * LinkButtons so their Command event can reach lnkDetails_Click. That handler sends the browser to
 * View.aspx with the claimer's ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Linq;

using System.Data.Linq;

namespace telraria
{
    public class AdvancedReport : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList drpVillage;
        protected System.Web.UI.WebControls.TextBox txtrate;
        protected System.Web.UI.WebControls.Button btnsearch;
        protected System.Web.UI.WebControls.Label lblView;
        protected System.Web.UI.WebControls.Panel pnlDynamic;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Anonymous visitors are sent to the start page. Response.Redirect with one argument
            // ends the response, so nothing below runs for them.
            if (!User.Identity.IsAuthenticated)
            { Response.Redirect("~/Default.aspx"); }

            Master m = new Master();
            m.SetDropDownReloaded(drpVillage, "Select Village", m.GetVillagesForDropDown());
            if (this.Page.IsPostBack)
            {
                // The table is built here rather than in a click handler because ASP.NET raises
                // postback events only after Page_Load. Dynamic controls must exist again, with
                // the same IDs, by then, or the details links would not fire.
                dynatable(drpVillage.SelectedValue);
            }
        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Clears lblView, then shows either the heading and the table or "No record found". The
        /// query filters on drpVillage.SelectedValue directly.
        /// </summary>
        private void dynatable(string village)
        {
            lblView.Text = "";
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();

          // Pairs every HHCLAIMER with every HOUSEHOLD that has the same HHNumber and sits in the
          // selected village, so a claimer appears once per matching household row. LINQ to SQL
          // runs this on the database, and Count() and the foreach each send their own query.
          var per = from person in dbclaimer.HHCLAIMERs
                      from hh in dbclaimer.HOUSEHOLDs
                      where person.HHNumber == hh.HHNumber && hh.Village  == drpVillage.SelectedValue
                      select new  { person.HHFirstName, person.HHMiddleName, person.HHFamName, person.IDnumber, hh.Village };


          if (per.Count() > 0)
            {
                lblView.Text = "<b><u>" + drpVillage.SelectedValue.ToUpper() + "</u></b><br /><br />";
                //Dynamic table
                HtmlTable htmlTable = new HtmlTable();
                // These are per-row and running values in FC; total collects the sum shown in the
                // footer.
                double tree_and_fields_price = 0;
                double total_trees_and_fields=0;
                double rate=0;
                // A blank or unparsable rate leaves rate at 0, because TryParse writes 0 on
                // failure. The USD header, cells and footer are then all left out, so every row
                // keeps the same number of columns.
                if(txtrate.Text!="")
                {
                     double.TryParse(txtrate.Text, out rate);
                }
                double total = 0;
                //header
                HtmlTableRow htmlRow_header = new HtmlTableRow();
                htmlRow_header.Align = "center";
                htmlRow_header.BgColor = "#D1DDF1";
                htmlRow_header.Style.Add("font-weight", "bold");
                HtmlTableCell fullname = new HtmlTableCell();
                fullname.InnerText = "FULL NAME";
                HtmlTableCell idnumber = new HtmlTableCell();
                idnumber.InnerText = "ID NUMBER";
                HtmlTableCell village_cell = new HtmlTableCell();
                village_cell.InnerText = "VILLAGE";
                HtmlTableCell compensation = new HtmlTableCell();
                compensation.InnerText = "COMPENSATION";
                HtmlTableCell dollar = new HtmlTableCell();
                dollar.InnerText = "USD";
                htmlRow_header.Controls.Add(fullname);
                htmlRow_header.Controls.Add(idnumber);
                htmlRow_header.Controls.Add(village_cell);
                htmlRow_header.Controls.Add(compensation);
                    if (rate != 0)
                    {
                        htmlRow_header.Controls.Add(dollar);
                    }
                htmlTable.Controls.Add(htmlRow_header);
                Master m = new Master();

                //end header
                string BgColor1 = "#f4f7fb";
                // count drives the row shading. The first row raises it to 1 and resets it to -1
                // at the end, so the next row sees 0 and gets BgColor1. Rows 2, 4, 6 and so on are
                // shaded; rows 1, 3, 5 are not.
                int count = 0;
                foreach (var p in  per)
                {
                    count = count + 1;

                
                    // The empty project argument prices trees and fields over all projects. For
                    // example, a price of 150000 with a rate of 2000 gives Math.Round(75.0, 2) =
                    // 75. The quotient is computed for every row but is only added to the row when
                    // rate is not 0.
                    tree_and_fields_price = m.GetTreesPrice(p.IDnumber, "") + m.GetFieldsPrice(p.IDnumber, "");
                    total_trees_and_fields = Math.Round(tree_and_fields_price / rate, 2);
                    total = total + tree_and_fields_price;

                    //claimer info
                    HtmlTableRow htmlRow = new HtmlTableRow();
                    htmlRow.Align = "left";

                    if (count == 0)
                    {
                        htmlRow.BgColor = BgColor1;
                    }

                    HtmlTableCell cell_fullname1 = new HtmlTableCell();
                    cell_fullname1.InnerText = p.HHFirstName + " " + p.HHMiddleName + " " + p.HHFamName;
                    HtmlTableCell cell_idnumber1 = new HtmlTableCell();
                    cell_idnumber1.InnerText = p.IDnumber;
                    HtmlTableCell cell_village1 = new HtmlTableCell();
                    cell_village1.InnerText = p.Village;
                    HtmlTableCell cell_Compensation = new HtmlTableCell();
                    cell_Compensation.Align = "center";
                    cell_Compensation.InnerText = tree_and_fields_price + "FC";
                    HtmlTableCell cell_amount = new HtmlTableCell();
                    cell_amount.Align = "center";
                    cell_amount.InnerText = total_trees_and_fields + "$";
                    HtmlTableCell cell_more = new HtmlTableCell();
                    //more details
                    LinkButton lnkDetails = new LinkButton();
                    // The ID is built from the claimer's IDnumber, so it stays the same between
                    // requests; that is how the postback finds the clicked link.
                    lnkDetails.ID = "id" + p.IDnumber;
                    lnkDetails.Text = "more details";
                    lnkDetails.CommandArgument = p.IDnumber + "" ;
                    lnkDetails.Command += new CommandEventHandler(lnkDetails_Click);
                    cell_more.Controls.Add(lnkDetails);

                    htmlRow.Controls.Add(cell_fullname1);
                    htmlRow.Controls.Add(cell_idnumber1);
                    htmlRow.Controls.Add(cell_village1);
                    htmlRow.Controls.Add(cell_Compensation);
                        if (rate != 0)
                        {
                            htmlRow.Controls.Add(cell_amount);
                        }
                    htmlRow.Controls.Add(cell_more);
                    htmlTable.Controls.Add(htmlRow);

                    if (count == 1)
                    {
                        count = -1;
                    }
                }
                    double total_dollars = Math.Round(total / rate, 2);
                    HtmlTableRow htmlRow_footer = new HtmlTableRow();
                    htmlRow_footer.Align = "center";
                    htmlRow_footer.BgColor = "#D1DDF1";
                    htmlRow_footer.Style.Add("font-weight", "bold");
                    HtmlTableCell htmlcell_total = new HtmlTableCell();
                    htmlcell_total.Align = "right";
                    // The TOTAL label spans the name, ID and village columns, so the FC total
                    // lines up under COMPENSATION.
                    htmlcell_total.ColSpan = 3;
                    htmlcell_total.InnerText = "TOTAL:";
                    HtmlTableCell total_cell = new HtmlTableCell();
                    total_cell.Align = "center";
                    total_cell.InnerText = total + "FC";
                    HtmlTableCell total_dollars_cell = new HtmlTableCell();
                    total_dollars_cell.Align = "center";
                    if (rate != 0)
                    {
                        total_dollars_cell.InnerText = total_dollars + "$";
                    }
                    htmlRow_footer.Controls.Add(htmlcell_total);
                    htmlRow_footer.Controls.Add(total_cell);
                    if (rate != 0)
                    {
                        htmlRow_footer.Controls.Add(total_dollars_cell);
                    }
                    htmlTable.Controls.Add(htmlRow_footer);

                pnlDynamic.Controls.Add(htmlTable);
                }
            else
            {
                lblView.Text = "No record found";
            }
        }

        /// <summary>
        /// Redirects to View.aspx for the clicked claimer, with proj left empty, like the
        /// all-project prices shown in this table.
        /// </summary>
        protected void lnkDetails_Click(object sender, CommandEventArgs e)
        {

            // Get the "Command" property (contains the ID of the selected entity)
            Object _command = e.CommandArgument;
            
            Response.Redirect("View.aspx?id=" + _command + "&proj=");

        }
    }

}
