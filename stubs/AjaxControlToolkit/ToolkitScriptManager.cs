// Stand-in for AjaxControlToolkit's ToolkitScriptManager (the toolkit is served by no package
// registry): the plain ASP.NET AJAX ScriptManager does all the pages ask of it.
namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : System.Web.UI.ScriptManager
    {
    }
}
