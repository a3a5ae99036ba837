namespace telraria
{
    public partial class AgriEdit
    {
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.Table TblDelete;
        protected global::System.Web.UI.WebControls.TextBox idtxt;
        protected global::System.Web.UI.WebControls.Button btnDelete;
        protected global::System.Web.UI.WebControls.Label lblInfo;
        protected global::System.Web.UI.WebControls.Panel Panel4;
        protected global::System.Web.UI.WebControls.Table Table1;
        protected global::System.Web.UI.WebControls.TextBox txtidphoto;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label lblInfoPhoto;
        protected global::System.Web.UI.WebControls.Label lblcurrentphoto;
        protected global::System.Web.UI.WebControls.Label lbladd;
        protected global::System.Web.UI.WebControls.FileUpload fileUploader;
        protected global::System.Web.UI.WebControls.Button cmdsavephoto;
        protected global::System.Web.UI.WebControls.Label lblphoto;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtinterviewdate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.TextBox jsvill;
        protected global::System.Web.UI.WebControls.TextBox jsint;
        protected global::System.Web.UI.WebControls.Label lblpersonalinfo;
        protected global::System.Web.UI.WebControls.Panel Panel3;
        protected global::System.Web.UI.WebControls.Table Table2;
        protected global::System.Web.UI.WebControls.TextBox txtidtree;
        protected global::System.Web.UI.WebControls.Button tree;
        protected global::System.Web.UI.WebControls.Panel pnldynatree;
        protected global::System.Web.UI.WebControls.Label disptree;
        protected global::System.Web.UI.WebControls.Button addtrees;
        protected global::System.Web.UI.WebControls.Panel Panel5;
        protected global::System.Web.UI.WebControls.Table Table3;
        protected global::System.Web.UI.WebControls.TextBox txtidfield;
        protected global::System.Web.UI.WebControls.Button field;
        protected global::System.Web.UI.WebControls.Panel pnldynafield;
        protected global::System.Web.UI.WebControls.Label dispfield;
        protected global::System.Web.UI.WebControls.Button addfields;
    }
}
