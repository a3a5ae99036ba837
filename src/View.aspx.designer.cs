namespace telraria
{
    public partial class View
    {
        protected global::System.Web.UI.WebControls.Table tbldownload;

        protected global::System.Web.UI.WebControls.Button cmddownload;

        protected global::System.Web.UI.WebControls.Label lbldownload;

        protected global::System.Web.UI.WebControls.TextBox txtId;

        protected global::System.Web.UI.WebControls.Label lblView;

        protected global::System.Web.UI.WebControls.LinkButton updateGPSstatus;
    }
}
