using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Jaltetor.TechWriter;
using Jaltetor.TechWriter.Website;
using Xunit;

namespace TechWriter.Tests
{
    /// <summary>
    /// Crawls a small site served on 127.0.0.1 through GenericSource's Verify and Load.
    /// </summary>
    public class WebsiteTests : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly string mRoot;
        /// <summary>
        /// Static, but the constructor sets it again for every test instance before Serve can read
        /// it.
        /// </summary>
        private static byte[] sPng;

        public WebsiteTests()
        {
            using (MemoryStream png = new MemoryStream())
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                sPng = png.ToArray();
            }
            // With a non-negative tick count the port lies between 18000 and 18999; for example,
            // 123456 ticks give 18000 + 456 = 18456.
            int port = 18000 + Environment.TickCount % 1000;
            mRoot = "http://127.0.0.1:" + port + "/";
            mListener.Prefixes.Add(mRoot);
            mListener.Start();
            // A background thread cannot keep the test process alive while it waits in GetContext.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private static string Page(string title, string body)
        {
            // HTML and TITLE are written in capitals, so reading the title ignores case for the
            // Home title check to pass.
            return "<!DOCTYPE html><HTML><head><TITLE>" + title + "</TITLE></head><body>" + body + "</body></HTML>";
        }

        private void Serve()
        {
            // Closing the listener in Dispose ends the loop: IsListening turns false, and a
            // GetContext blocked at that moment throws, which the catch turns into a return.
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); } catch (Exception) { return; }
                HttpListenerResponse response = context.Response;
                string path = context.Request.Url.AbsolutePath, type = "text/html", text = null;
                byte[] data = null;
                // A request counts as authorized if it carries the expected Basic header or the
                // session cookie the login page hands out.
                bool authorized = context.Request.Headers["Authorization"] == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("bob:pw"))
                    || (context.Request.Headers["Cookie"] ?? "").Contains("session=ok");
                // The authorization check comes first, so even /secure/ answers 401 without
                // credentials; only an authorized request for /secure/ gets the cookie and the
                // login page.
                if (path.StartsWith("/secure/") && !authorized)
                    response.StatusCode = 401;
                else if (path == "/secure/")
                {
                    response.AppendHeader("Set-Cookie", "session=ok; path=/");
                    text = Page("Login", "<a href='area.html'>area</a>");
                }
                else if (path == "/old.html")
                {
                    // old.html redirects to news.html, which is why the crawl lists news.html
                    // under the old link's URL.
                    response.Redirect(mRoot + "news.html");
                }
                else switch (path)
                {
                    // The home page links to every kind of item the crawler sorts: a style sheet,
                    // a script, an image, an embedded object with a movie param, local pages, a
                    // redirect, a missing page, the protected area and an outside host.
                    case "/index.html":
                        text = Page("Home", "<LINK rel='stylesheet' type='text/css' href='style.css'><SCRIPT src='app.js' type='text/javascript'></SCRIPT>" +
                            "<IMG src='logo.png' alt='Logo'><object type='application/x-shockwave-flash'><param name='movie' value='movie.swf'></object>" +
                            "<A href='about.html'>About</A><a href='old.html'>Old</a><a href='missing.html'>Missing</a><a href='secure/area.html'>Area</a>" +
                            "<a href='http://example.invalid/'>Out</a>");
                        break;
                    case "/about.html": text = Page("About", "<a href='index.html'>Home</a><a href='deep1.html'>Deep</a>"); break;
                    case "/deep1.html": text = Page("Deep 1", "<a href='deep2.html'>Deeper</a>"); break;
                    case "/deep2.html": text = Page("Deep 2", "<a href='index.html'>Home</a>"); break;
                    case "/news.html": text = Page("News", "<p>News & more</p>"); break;
                    case "/secure/area.html": text = Page("Area", "<a href='../index.html'>Home</a>"); break;
                    case "/secure/logout.html": text = Page("Logout", ""); break;
                    case "/style.css": type = "text/css"; text = "/* Site styles\n   for every page */\nbody { margin: 0 }"; break;
                    case "/app.js": type = "text/javascript"; text = "// Application script\n// Loads the menu\nvar menu = 1;"; break;
                    case "/logo.png": type = "image/png"; data = sPng; break;
                    case "/movie.swf": type = "application/x-shockwave-flash"; data = new byte[100]; break;
                    // Unknown paths get 404 with an empty body, which makes missing.html a broken
                    // link.
                    default: response.StatusCode = 404; break;
                }
                response.ContentType = type;
                // Binary responses send data, text ones are UTF-8 encoded, and a 401 or 404 with
                // neither sends an empty body.
                data = data ?? Encoding.UTF8.GetBytes(text ?? "");
                response.ContentLength64 = data.Length;
                // A HEAD request gets the headers, including the content length, but no body.
                if (context.Request.HttpMethod != "HEAD")
                    response.OutputStream.Write(data, 0, data.Length);
                response.Close();
            }
        }

        /// <summary>
        /// With no page wait and depth 2, the crawl from home reaches about.html and then
        /// deep1.html, but not deep2.html.
        /// </summary>
        private GenericSource NewSource()
        {
            GenericSource source = new GenericSource();
            source.Name = "Site";
            source.RootPath = mRoot;
            source.HomePage = mRoot + "index.html";
            source.PageWaitTime = 0;
            source.CommentModel = Jaltetor.TechWriter.Common.CommentModel.JavaDoc;
            source.LimitCrawlDepth = true;
            source.PageCrawlDepth = 2;
            return source;
        }

        private static string[] Names(GenericSource source)
        {
            return source.Pages.Select(p => p.Name).ToArray();
        }

        [Fact]
        public void VerifyThenLoadCrawlsTheSiteWithBasicLogin()
        {
            WebsiteProject project = new WebsiteProject();
            GenericSource source = NewSource();
            project.Sources.Add(source);
            // Before any login is set up, Verify reports only the home page.
            Assert.Equal(new[] { "index.html" }, source.Verify(project).Select(p => p.Name));

            source.AuthenticationMode = "Basic";
            source.LoginUsername = "bob";
            source.LoginPassword = "pw";
            // The login page sets the session cookie and links on to area.html; the logout page
            // lies under /secure/ too, so it is served only with credentials.
            source.LoginPage = mRoot + "secure/";
            source.LogoutPage = mRoot + "secure/logout.html";
            source.Load(project);

            // deep2 lies beyond depth 2; old.html is recorded under its redirect; missing.html is broken.
            Assert.Equal(new[] { "about.html", "deep1.html", "index.html", "news.html", "secure", "secure/area.html", "secure/logout.html" }, Names(source));
            WebsitePage home = source.Pages.Single(p => p.Name == "index.html");
            Assert.Equal("Home", home.PageTitle);
            Assert.True(home.Links.Single(l => l.Name == "missing.html").NotAvailable);
            Assert.True(home.Links.Single(l => l.Name == "http://example.invalid/").External);
            Assert.Equal("news.html", home.Links.Single(l => l.Url.EndsWith("old.html")).Name);

            WebsiteImage image = source.Images.Single();
            // Width 40 comes from the generated bitmap, and the type from the PNG data.
            Assert.Equal(new object[] { "logo.png", "PNG", 40, false }, new object[] { image.Name, image.ImageType, image.Width, image.NotAvailable });
            Assert.Equal("style.css", source.StyleSheets.Single().Name);
            // The opening comment of the style sheet and of the script becomes each one's
            // description.
            Assert.Contains("Site styles", source.StyleSheets.Single().Description.ToString());
            Assert.Equal("JavaScript", source.Scripts.Single().ScriptLanguage);
            Assert.Contains("Application script", source.Scripts.Single().Description.ToString());
            WebsiteEmbeddedMedia media = source.Media.Single();
            // FileLength is the length of the 100-byte array served for movie.swf, held as a long.
            Assert.Equal(new object[] { "movie.swf", "Shockwave/Flash", 100L }, new object[] { media.Name, media.MediaType, media.FileLength });
        }

        [Fact]
        public void BasicLoginWithoutALogoutPageCrawlsTheSite()
        {
            GenericSource source = NewSource();
            source.AuthenticationMode = "Basic";
            source.LoginUsername = "bob";
            source.LoginPassword = "pw";
            source.LoginPage = mRoot + "secure/";
            source.Load(new WebsiteProject());

            // secure/logout.html is missing here because no page links to it; it was listed before
            // only as the configured LogoutPage.
            Assert.Equal(new[] { "about.html", "deep1.html", "index.html", "news.html", "secure", "secure/area.html" }, Names(source));
        }

        [Fact]
        public void CrawledSiteMapsIntoASummaryTopicPerItemType()
        {
            TechWriterProject project = TechWriterProject.Create();
            GenericSource source = NewSource();
            project.Sources.Add(source);
            source.Load(project);
            project.Outputs.Add(new Jaltetor.TechWriter.Common.DocBookOutput("Xml", "site"));
            // The project is saved and reopened before building, so the build uses the crawled
            // items as they were saved.
            project.Save(Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, "site.techwriter"));
            project = TechWriterProject.Open(project.Path);
            // Building the Xml output writes site.xml, which must hold a titled section for each
            // kind of crawled item.
            Assert.True(project.Build(new TrialLicense(), "Xml", false));
            string book = File.ReadAllText(Path.Combine(project.OutputPath, "site.xml"));
            Assert.All(new[] { "Pages", "Images", "Style Sheets", "Scripts", "Embedded Media" }, title => Assert.Contains("<title>" + title + "</title>", book));
        }

        [Fact]
        public void BreadthLimitStopsAtTheFirstNewLinksOfAPage()
        {
            GenericSource source = NewSource();
            // Only the first two new links of each page are followed.
            source.LimitCrawlBreadth = true;
            source.PageCrawlBreadth = 2;
            source.Load(new WebsiteProject());

            // Home keeps about.html and old.html only, so neither the area nor the broken link is reached.
            Assert.Equal(new[] { "about.html", "news.html" }, source.Pages.Single(p => p.Name == "index.html").Links.Select(l => l.Name));
            Assert.Equal(new[] { "about.html", "deep1.html", "index.html", "news.html" }, Names(source));
        }

        [Fact]
        public void WithoutLoginTheProtectedAreaIsNotAvailable()
        {
            GenericSource source = NewSource();
            // Depth 1 reaches only pages linked straight from home, and without a login the secure
            // link answers 401 and is marked not available.
            source.PageCrawlDepth = 1;
            source.Load(new WebsiteProject());

            Assert.Equal(new[] { "about.html", "index.html", "news.html" }, Names(source));
            Assert.True(source.Pages.Single(p => p.Name == "index.html").Links.Single(l => l.Name == "secure/area.html").NotAvailable);
        }
    }
}
