/*
 * Drives the login form through Site sessions. It checks that each seeded account is greeted on
 * the home page and has the access level that Master reports. It also checks the error for a bad
 * password and the redirect of an anonymous request to the login page.
 */
using Xunit;

namespace telraria.Tests
{
    public class LoginTests
    {
        [Theory]
        [InlineData("clerk", "clerk2026", 1)]
        [InlineData("officer", "officer2026", 2)]
        [InlineData("admin", "admin2026", 3)]
        public void SeededUserLogsInWithItsLevel(string user, string password, int level)
        {
            Site site = Site.Login(user, password);
            Assert.Contains("Logged in as " + user, site.Get("Default.aspx"));
            Assert.Equal(level, new Master().GetAccessLevel(user));
        }

        [Fact]
        public void WrongPasswordLogsNobodyIn()
        {
            Site site = Site.Login("admin", "wrong");
            Assert.DoesNotContain("Logged in as", site.Get("Default.aspx"));
            // A fresh session posts the form itself so the error text is read from the postback's
            // own response, which Login throws away.
            Assert.Contains("Wrong user name or password", new Site().PostBack("Default.aspx", new Site().Get("Default.aspx"),
                new System.Collections.Generic.Dictionary<string, string> { { "ctl00$MainContent$txtUsername", "admin" }, { "ctl00$MainContent$txtPassword", "x" } }, "ctl00$MainContent$cmdLogin"));
            // An unknown user name gets -1 from GetAccessLevel.
            Assert.Equal(-1, new Master().GetAccessLevel("nobody"));
        }

        [Fact]
        public void PageBeforeLoginLandsOnLoginPage()
        {
            Site site = new Site();
            site.Get("PendingAll.aspx");
            // LastUrl holds the URL reached after redirects were followed, so this checks where
            // the request ended up.
            Assert.EndsWith("/Default.aspx", site.LastUrl);
        }
    }
}
