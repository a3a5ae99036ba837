/*
 * Shows a login form, or the signed-in name once the user is authenticated. On click, the password
 * is hashed and looked up in the SECURITY table with the user name. A match sets a non-persistent
 * forms-authentication cookie and reloads this page.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace telraria
{
    public partial class _Default : System.Web.UI.Page
    {
        protected Panel pnlLogin;
        protected TextBox txtUsername;
        protected TextBox txtPassword;
        protected Button cmdLogin;
        protected Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (User.Identity.IsAuthenticated)
            {
                pnlLogin.Visible = false;
                lblMessage.Text = "Logged in as " + HttpUtility.HtmlEncode(User.Identity.Name);
            }
        }

        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            // Passwords are kept as the hex SHA-256 of their UTF-8 bytes.
            string hash = string.Concat(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(txtPassword.Text)).Select(b => b.ToString("x2")));
            DataFenberaDataContext db = new DataFenberaDataContext();
            if (db.SECURITies.Any(s => s.Username == txtUsername.Text && s.Password == hash))
            {
                FormsAuthentication.SetAuthCookie(txtUsername.Text, false);
                // Response.Redirect(string) ends the response by throwing ThreadAbortException, so
                // the error message below is set only when no matching row was found.
                Response.Redirect("~/Default.aspx");
            }
            lblMessage.Text = "Wrong user name or password";
        }
    }
}
