namespace telraria
{
    public partial class CaptureClaims
    {
        protected global::System.Web.UI.WebControls.TextBox idtxt;
        protected global::System.Web.UI.WebControls.Button btnload;
        protected global::System.Web.UI.WebControls.Label lblInfoPhoto;
        protected global::System.Web.UI.WebControls.Label lblpersonalinfo;
        protected global::System.Web.UI.WebControls.Panel Panel4;
        protected global::System.Web.UI.WebControls.Panel Panel5;
        protected global::System.Web.UI.WebControls.Panel Panel6;
        protected global::System.Web.UI.WebControls.TextBox jsown;
        protected global::System.Web.UI.WebControls.TextBox jsproj;
        protected global::System.Web.UI.WebControls.TextBox jscrop;
        protected global::System.Web.UI.WebControls.TextBox jstree;
        protected global::System.Web.UI.WebControls.TextBox jstproj;
        protected global::System.Web.UI.WebControls.TextBox hiddenid;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
