namespace telraria
{
    public partial class PendingAll
    {
        protected global::System.Web.UI.WebControls.Label lblView;
        protected global::System.Web.UI.WebControls.Panel pnlDynamic;
    }
}
