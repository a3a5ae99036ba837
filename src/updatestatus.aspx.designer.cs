namespace telraria
{
    public partial class updatestatus
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label lblView;

        protected global::System.Web.UI.WebControls.Panel pnlDynamic;

        protected global::System.Web.UI.WebControls.Panel handlepageload;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.LinkButton CloseWindow;
    }
}
