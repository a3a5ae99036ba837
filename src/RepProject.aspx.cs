/*
 * Lists every claimer who has tree or field compensation under the chosen project, with that
 * project's FC amount per claimer, an optional USD column and a total row. As in the village
 * report, Page_Load rebuilds the table on every postback so the detail links exist again when
 * their Command event is raised. lnkDetails_Click splits the link's "ID|project" argument into
 * View.aspx's id and proj values.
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
    public partial class RepProject : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.DropDownList drpProject;
        protected System.Web.UI.WebControls.TextBox txtrate;
        protected System.Web.UI.WebControls.Button btnsearch;
        protected System.Web.UI.WebControls.Label lblView;
        protected System.Web.UI.WebControls.Panel pnlDynamic;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            { Response.Redirect("~/Default.aspx"); }

            Master m = new Master();
            m.SetDropDownReloaded(drpProject, "Select", m.GetProjectsForDropDown());
            if (this.Page.IsPostBack)
            {
                dynatable(drpProject.SelectedValue);
            }
        }

        protected void btnsearch_Click(object sender, EventArgs e)
        {
        }

        private void dynatable(string project)
        {
            lblView.Text = "";
            DataFenberaDataContext dbclaimer = new DataFenberaDataContext();

            // A claimer matches when any of their COMP_TREE or COMP_FIELD rows has this
            // ProjectTask. The Any() tests become subqueries, so each claimer appears once.
            var per = from person in dbclaimer.HHCLAIMERs
                      where person.COMP_TREEs.Any(t => t.ProjectTask == project) || person.COMP_FIELDs.Any(f => f.ProjectTask == project)
                      select new { person.HHFirstName, person.HHMiddleName, person.HHFamName, person.IDnumber };

            if (per.Count() > 0)
            {
                // The project name is HTML-encoded because lblView renders its text as markup; the
                // cells use InnerText, which the control encodes.
                lblView.Text = "<b><u>" + HttpUtility.HtmlEncode(project.ToUpper()) + "</u></b><br /><br />";
                HtmlTable htmlTable = new HtmlTable();
                double rate = 0;
                if (txtrate.Text != "")
                {
                    // A failed parse leaves rate at 0, which drops every USD cell, including the
                    // header and the footer.
                    double.TryParse(txtrate.Text, out rate);
                }
                double total = 0;
                //header
                HtmlTableRow htmlRow_header = new HtmlTableRow();
                htmlRow_header.Align = "center";
                htmlRow_header.BgColor = "#D1DDF1";
                htmlRow_header.Style.Add("font-weight", "bold");
                addcell(htmlRow_header, "FULL NAME");
                addcell(htmlRow_header, "ID NUMBER");
                addcell(htmlRow_header, "COMPENSATION");
                if (rate != 0)
                {
                    addcell(htmlRow_header, "USD");
                }
                htmlTable.Controls.Add(htmlRow_header);
                Master m = new Master();

                foreach (var p in per)
                {
                    // Prices are limited to this project. For example, 40000 from trees plus 10000
                    // from fields, with a rate of 2500, shows 50000FC and 20$.
                    double tree_and_fields_price = m.GetTreesPrice(p.IDnumber, project) + m.GetFieldsPrice(p.IDnumber, project);
                    total = total + tree_and_fields_price;

                    HtmlTableRow htmlRow = new HtmlTableRow();
                    htmlRow.Align = "left";
                    addcell(htmlRow, p.HHFirstName + " " + p.HHMiddleName + " " + p.HHFamName);
                    addcell(htmlRow, p.IDnumber);
                    addcell(htmlRow, tree_and_fields_price + "FC").Align = "center";
                    if (rate != 0)
                    {
                        addcell(htmlRow, Math.Round(tree_and_fields_price / rate, 2) + "$").Align = "center";
                    }
                    //more details
                    LinkButton lnkDetails = new LinkButton();
                    lnkDetails.ID = "id" + p.IDnumber;
                    lnkDetails.Text = "more details";
                    lnkDetails.CommandArgument = p.IDnumber + "|" + project;
                    lnkDetails.Command += new CommandEventHandler(lnkDetails_Click);
                    addcell(htmlRow, "").Controls.Add(lnkDetails);
                    htmlTable.Controls.Add(htmlRow);
                }
                HtmlTableRow htmlRow_footer = new HtmlTableRow();
                htmlRow_footer.Align = "center";
                htmlRow_footer.BgColor = "#D1DDF1";
                htmlRow_footer.Style.Add("font-weight", "bold");
                HtmlTableCell htmlcell_total = addcell(htmlRow_footer, "TOTAL:");
                htmlcell_total.Align = "right";
                // ColSpan 2 covers FULL NAME and ID NUMBER, so the total sits under COMPENSATION.
                htmlcell_total.ColSpan = 2;
                addcell(htmlRow_footer, total + "FC");
                if (rate != 0)
                {
                    addcell(htmlRow_footer, Math.Round(total / rate, 2) + "$");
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
        /// Returns the appended cell so callers can set Align or ColSpan or add controls; the order
        /// of calls is the column order.
        /// </summary>
        private HtmlTableCell addcell(HtmlTableRow row, string text)
        {
            HtmlTableCell cell = new HtmlTableCell();
            cell.InnerText = text;
            row.Controls.Add(cell);
            return cell;
        }

        protected void lnkDetails_Click(object sender, CommandEventArgs e)
        {

            // Get the "Command" property (contains the ID of the selected entity and the project)
            string _command = e.CommandArgument + "";

            // Because the argument always contains "|", Split yields a second item even when the
            // project is empty.
            String[] _commands = _command.Split('|');

            Response.Redirect("View.aspx?id=" + _commands[0] + "&proj=" + _commands[1]);

        }
    }
}
