namespace telraria
{
    public partial class EditTreesFields
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox jsvill;

        protected global::System.Web.UI.WebControls.TextBox jsint;

        protected global::System.Web.UI.WebControls.TextBox jsown;

        protected global::System.Web.UI.WebControls.TextBox jsproj;

        protected global::System.Web.UI.WebControls.TextBox jscrop;

        protected global::System.Web.UI.WebControls.TextBox jstree;

        protected global::System.Web.UI.WebControls.TextBox jstproj;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
