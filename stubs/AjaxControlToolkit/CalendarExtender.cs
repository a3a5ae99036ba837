// Stand-in for AjaxControlToolkit's CalendarExtender (the toolkit is served by no package
// registry): beside the target TextBox it draws the browser's own date picker, and a picked
// date is written into the TextBox as month/day/year, the form Convert.ToDateTime reads.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }

        public string Format { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID);
            writer.Write("<input type=\"date\" id=\"" + ClientID + "\" onchange=\"var d=this.value.split('-');"
                + "if(d.length==3)document.getElementById('" + target.ClientID + "').value=d[1]+'/'+d[2]+'/'+d[0];\" />");
        }
    }
}
