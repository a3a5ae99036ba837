namespace telraria
{
    public partial class Confirmation
    {
        protected global::System.Web.UI.WebControls.Label lblInfo;
        protected global::System.Web.UI.WebControls.Label lbladd;
        protected global::System.Web.UI.WebControls.FileUpload fileUploader;
        protected global::System.Web.UI.WebControls.Button cmdsavephoto;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.LinkButton lnkSkip;
    }
}
