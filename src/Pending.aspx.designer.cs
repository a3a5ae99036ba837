namespace telraria
{
    public partial class Pending
    {
        protected global::System.Web.UI.WebControls.Table tbldownload;
        protected global::System.Web.UI.WebControls.Button cmddownload;
        protected global::System.Web.UI.WebControls.Label lbldownload;
        protected global::System.Web.UI.WebControls.TextBox txtId;
        protected global::System.Web.UI.WebControls.Label lblView;
        protected global::System.Web.UI.WebControls.LinkButton UpdateStatus;
        protected global::System.Web.UI.WebControls.Button btnprev;
        protected global::System.Web.UI.WebControls.Button btnnext;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    }
}
