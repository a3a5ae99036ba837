namespace telraria
{
    public partial class Test_dynatable
    {
        protected global::System.Web.UI.WebControls.TextBox jsvill;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
