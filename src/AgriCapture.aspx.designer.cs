namespace telraria
{
    public partial class AgriCapture
    {
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.Table TblHouseHold;
        protected global::System.Web.UI.WebControls.TableRow TableRow1;
        protected global::System.Web.UI.WebControls.TableCell TableCell1;
        protected global::System.Web.UI.WebControls.TableCell TableCell2;
        protected global::System.Web.UI.WebControls.DropDownList DropDownVillage;
        protected global::System.Web.UI.WebControls.TableCell TableCell3;
        protected global::System.Web.UI.WebControls.TableCell TableCell4;
        protected global::System.Web.UI.WebControls.TextBox txthhnumber;
        protected global::System.Web.UI.WebControls.TableRow TableRow2;
        protected global::System.Web.UI.WebControls.TableCell TableCell5;
        protected global::System.Web.UI.WebControls.TableCell TableCell6;
        protected global::System.Web.UI.WebControls.TextBox txthead;
        protected global::System.Web.UI.WebControls.TableRow TableRow3;
        protected global::System.Web.UI.WebControls.TableCell TableCell7;
        protected global::System.Web.UI.WebControls.TableCell TableCell8;
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected global::System.Web.UI.WebControls.TextBox txtinterviewdate;
        protected global::AjaxControlToolkit.CalendarExtender CalendarExtender1;
        protected global::System.Web.UI.WebControls.Panel Panel3;
        protected global::System.Web.UI.WebControls.Table tblGenInfo;
        protected global::System.Web.UI.WebControls.TextBox txtid;
        protected global::System.Web.UI.WebControls.TextBox txtFirstName;
        protected global::System.Web.UI.WebControls.TextBox txtMidname;
        protected global::System.Web.UI.WebControls.TextBox txtFamname;
        protected global::System.Web.UI.WebControls.DropDownList DropDownInterviewer;
        protected global::System.Web.UI.WebControls.CheckBox CheckSupervisor;
        protected global::System.Web.UI.WebControls.CheckBox CheckChef;
        protected global::System.Web.UI.WebControls.Panel Panel4;
        protected global::System.Web.UI.WebControls.CheckBox chkFields;
        protected global::System.Web.UI.WebControls.GridView FieldDetails;
        protected global::System.Web.UI.WebControls.Label CropLabel;
        protected global::System.Web.UI.WebControls.GridView CropDetails;
        protected global::System.Web.UI.WebControls.Panel Panel5;
        protected global::System.Web.UI.WebControls.CheckBox chkTrees;
        protected global::System.Web.UI.WebControls.GridView TreeDetails;
        protected global::System.Web.UI.WebControls.Panel Panel6;
        protected global::System.Web.UI.WebControls.Table tblFurther;
        protected global::System.Web.UI.WebControls.CheckBox CheckUnresearched;
        protected global::System.Web.UI.WebControls.TextBox txtLocation;
        protected global::System.Web.UI.WebControls.TextBox txtRespCom;
        protected global::System.Web.UI.WebControls.TextBox txtFieldCom;
        protected global::System.Web.UI.WebControls.Button cmdsave;
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
