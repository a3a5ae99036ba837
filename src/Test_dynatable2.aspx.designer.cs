namespace telraria
{
    public partial class Test_dynatable2
    {
        protected global::System.Web.UI.WebControls.Label Label1;
    }
}
