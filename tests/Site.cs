/*
 * Acts as a small browser for the tests: each Site keeps its own cookies and the last URL it
 * reached, and Get and the postback methods all send through Send. A postback scrapes the current
 * form out of the HTML from an earlier call, overlays the test's values and posts the result, so a
 * test must pass in the page it last fetched for that path. Db returns a fresh LINQ to SQL context
 * on each call, holding no entities from earlier calls. The assembly attribute runs tests one at a
 * time, since they all share one site and one database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace telraria.Tests
{
    // A browser session against the site that tests/run.sh starts: cookies, redirects and
    // the ASP.NET form a page holds (its hidden state fields included). Tests stay clear of
    // System.Web in their own process: once it is loaded there, Mono no longer reads the test
    // assembly's connection string, and Master's data context fails.
    public class Site
    {
        /// <summary>
        /// Base address; a path that doesn't start with "http" is appended to it.
        /// </summary>
        public static string Url = "http://127.0.0.1:8080/";
        /// <summary>
        /// Each instance has its own jar, so each Site is a separate session, and the login cookie
        /// lives here.
        /// </summary>
        readonly CookieContainer cookies = new CookieContainer();
        /// <summary>
        /// Set by every Send to the response URI, which is the URL after any redirects.
        /// </summary>
        public string LastUrl;

        /// <summary>
        /// Returns the session whether or not the login worked; callers check the pages they fetch
        /// to find out.
        /// </summary>
        public static Site Login(string user, string password)
        {
            Site site = new Site();
            string html = site.Get("Default.aspx");
            site.PostBack("Default.aspx", html, new Dictionary<string, string> {
                { "ctl00$MainContent$txtUsername", user }, { "ctl00$MainContent$txtPassword", password } }, "ctl00$MainContent$cmdLogin");
            return site;
        }

        public static DataFenberaDataContext Db()
        {
            return new DataFenberaDataContext();
        }

        public string Get(string path)
        {
            return Send(path, "GET", null, null);
        }

        public string PostBack(string path, string html, IDictionary<string, string> fields, string button)
        {
            var form = Fields(html, fields);
            // A submit button is posted only when pressed, and Fields skips submit inputs, so the
            // pressed button's name and value are added here.
            if (button != null) form[button] = Value(html, button) ?? "";
            return Send(path, "POST", "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(Encode(form)));
        }

        /// <summary>
        /// For link buttons and similar controls, which post back through __EVENTTARGET and
        /// __EVENTARGUMENT instead of a button field.
        /// </summary>
        public string PostBack(string path, string html, IDictionary<string, string> fields, string eventTarget, string eventArgument)
        {
            var form = Fields(html, fields);
            form["__EVENTTARGET"] = eventTarget;
            form["__EVENTARGUMENT"] = eventArgument ?? "";
            return Send(path, "POST", "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(Encode(form)));
        }

        public string PostFile(string path, string html, IDictionary<string, string> fields, string button, string fileField, string fileName, byte[] bytes)
        {
            var form = Fields(html, fields);
            if (button != null) form[button] = Value(html, button) ?? "";
            // The GUID keeps the boundary string from occurring inside the data.
            string boundary = "----telraria" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            Action<string> write = s => { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            foreach (var f in form)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            // The file part always goes last and is always sent as a JPEG.
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: image/jpeg\r\n\r\n");
            body.Write(bytes, 0, bytes.Length);
            // The CRLF ends the file bytes; the closing boundary ends in "--".
            write("\r\n--" + boundary + "--\r\n");
            return Send(path, "POST", "multipart/form-data; boundary=" + boundary, body.ToArray());
        }

        /// <summary>
        /// Page methods are posted as JSON to the page path followed by "/" and the method name.
        /// </summary>
        public string PageMethod(string path, string method, string json)
        {
            return Send(path + "/" + method, "POST", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        string Send(string path, string method, string contentType, byte[] body)
        {
            var request = (HttpWebRequest)WebRequest.Create(path.StartsWith("http") ? path : Url + path);
            request.CookieContainer = cookies;
            request.Method = method;
            request.Timeout = 120000;
            if (body != null)
            {
                request.ContentType = contentType;
                using (var s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            // Error statuses throw WebException; the response it carries is read like any other,
            // so tests can inspect error pages, while a failure with no response still throws.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                LastUrl = response.ResponseUri.ToString();
                return reader.ReadToEnd();
            }
        }

        // The form's current values: inputs (checked boxes only), selected options and textareas.
        static Dictionary<string, string> Fields(string html, IDictionary<string, string> overlay)
        {
            var form = new Dictionary<string, string>();
            // Scans with regexes, not an HTML parser, so only double-quoted attributes are seen.
            foreach (Match m in Regex.Matches(html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
                // Buttons and file inputs are left out here; PostBack and PostFile add them when
                // they are used.
                if (name == null || type == "submit" || type == "button" || type == "file" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, "\\bchecked\\b", RegexOptions.IgnoreCase)) continue;
                // A checked box with no value posts "on", as browsers do.
                form[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null) continue;
                var options = Regex.Matches(m.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>().Select(o => o.Value).ToList();
                // A list with no selected option posts its first option, as a browser would; a
                // list with no options posts nothing.
                string chosen = options.FirstOrDefault(o => Regex.IsMatch(o, "\\bselected\\b", RegexOptions.IgnoreCase)) ?? options.FirstOrDefault();
                if (chosen != null) form[name] = Attr(chosen, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                // The newline right after the opening tag is dropped, as browsers do.
                if (name != null) form[name] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            }
            // Test values replace scraped ones and may add fields the page lacks.
            if (overlay != null) foreach (var f in overlay) form[f.Key] = f.Value;
            return form;
        }

        static string Value(string html, string name)
        {
            // Takes the first input with exactly that double-quoted name; with none, the caller
            // posts the button with an empty value.
            Match m = Regex.Match(html, "<input\\b[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return m.Success ? Attr(m.Value, "value") : null;
        }

        static string Attr(string tag, string name)
        {
            Match m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            // The value is HTML-decoded, so &amp; in the markup comes back as &.
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        static string Encode(Dictionary<string, string> form)
        {
            // WebUtility.UrlEncode writes spaces as + and escapes & and =, so each value stays one
            // field in the body.
            return string.Join("&", form.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
        }
    }
}
