using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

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

        protected void lnkEmployeeWhole_Click(object sender, CommandEventArgs e)
        {

            // Get the "Command" property (contains the ID of the selected entity and the project)
            string _command = e.CommandArgument + "";

            String[] _commands = _command.Split('|');

            Response.Redirect("View.aspx?id=" + _commands[0] + "&proj=" + _commands[1]);

        }
    }
}
