/*
 * Crawls a website through an embedded browser hosted in a tiny off-screen form and turns what it
 * finds into pages, images, scripts, style sheets and embedded media for a project. Verify and
 * Load reset the shared maps, run VerifyTask or LoadTask on a separate STA thread, wait for it,
 * and rethrow whatever exception the task stored in mException. The task opens the browser,
 * logging in first when not previewing, then FindPages walks pages depth-first: it navigates the
 * browser, reads the loaded HTML as XML and fills the per-type maps, and LoadTask afterwards
 * downloads every mapped resource with HttpWebRequest using cookies copied from the browser. Each
 * wait for the browser pumps window messages and polls flags that the browser's event handlers
 * set.
 */
namespace Jaltetor.TechWriter.Website
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Net;
    using System.Data;
    using Jaltetor.TechWriter.Common;
    using System.Threading;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.XPath;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Web;
    using mshtml;

    /// <summary>
    /// This source type can be used to import a project from an external website.  This 
    /// implementation uses an embedded web browser to navigate within the source website 
    /// and to load web pages.
    /// </summary>
    /// <preliminary/>
    public partial class GenericSource : WebsiteSource
    {
        /// <summary>
        /// Feature id passed to CoInternetSetFeatureEnabled; OpenBrowser declares a local of the
        /// same name and value that hides this one inside that method.
        /// </summary>
        private const int FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;
        private const int SET_FEATURE_ON_THREAD = 0x00000001;
        /// <summary>
        /// Flag telling CoInternetSetFeatureEnabled to apply the feature to the whole process;
        /// OpenBrowser passes it so the setting covers the browser control created afterwards.
        /// </summary>
        private const int SET_FEATURE_ON_PROCESS = 0x00000002;
        private const int SET_FEATURE_IN_REGISTRY = 0x00000004;
        private const int SET_FEATURE_ON_THREAD_LOCALMACHINE = 0x00000008;
        private const int SET_FEATURE_ON_THREAD_INTRANET = 0x00000010;
        private const int SET_FEATURE_ON_THREAD_TRUSTED = 0x00000020;
        private const int SET_FEATURE_ON_THREAD_INTERNET = 0x00000040;
        private const int SET_FEATURE_ON_THREAD_RESTRICTED = 0x00000080;
        /// <summary>
        /// Passed to InternetGetCookieEx so that cookies marked HttpOnly are included in the
        /// result, not just those visible to page script.
        /// </summary>
        private const int INTERNET_COOKIE_HTTPONLY = 0x00002000;
        /// <summary>
        /// Index of the extended window style for GetWindowLong and SetWindowLong; OpenBrowser adds
        /// WS_EX_TOOLWINDOW and removes WS_EX_APPWINDOW so the hidden container stays out of the
        /// taskbar and task switcher.
        /// </summary>
        private const int GWL_EXSTYLE = (-20);
        private const int WS_EX_APPWINDOW = 0x00040000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        /// <summary>
        /// Created by OpenBrowser and disposed and nulled by CloseBrowser; every navigation, DOM
        /// lookup and screenshot goes through it, so those calls need OpenBrowser first and must
        /// run on the task thread that created it.
        /// </summary>
        private WebsiteBrowser mBrowser;

        /// <summary>
        /// Form that hosts mBrowser; it is shown so the control gets a window handle, then pushed
        /// almost entirely below the bottom of the primary screen.
        /// </summary>
        private Form mContainer;

        /// <summary>
        /// Pages found so far, keyed by lower-cased page name; FindPages checks this key before
        /// recursing, which stops cycles, and LoadPages copies the values to Pages in sorted key
        /// order.
        /// </summary>
        private SortedDictionary<string,WebsitePage> mPageMap;
        /// <summary>
        /// The sheet, image, media and script maps are shared across all pages and keyed by
        /// lower-cased name, so a resource used by many pages is recorded and later downloaded
        /// once; the Find methods fill them during the crawl and the Load methods drain them
        /// afterwards.
        /// </summary>
        private SortedDictionary<string,WebsiteStyleSheet> mSheetMap;
        private SortedDictionary<string,WebsiteImage> mImageMap;
        private SortedDictionary<string,WebsiteEmbeddedMedia> mMediaMap;
        private SortedDictionary<string,WebsiteScript> mScriptMap;
        /// <summary>
        /// Maps the page name that was requested to the page name the browser ended on after a
        /// redirect; link names are rewritten through it so later pages point at the real target.
        /// </summary>
        private Dictionary<string, string> mRedirectMap;
        /// <summary>
        /// Every link seen on any page, keyed by lower-cased name; the same WebsiteReference object
        /// is reused for repeat links, so renaming or re-depthing it updates every page that holds
        /// it.
        /// </summary>
        private Dictionary<string, WebsiteReference> mLinkMap;
        /// <summary>
        /// Written by the task thread and read by Verify or Load only after Join, so no locking is
        /// involved.
        /// </summary>
        private Exception mException;
        private Project mProject;
        /// <summary>
        /// Query parameter names that MakePageName keeps in a page name; empty when
        /// DynamicParameter is null.
        /// </summary>
        private string[] mParameters;
        /// <summary>
        /// Prefix that decides whether a URL belongs to the site: any absolute URI that does not
        /// start with it is treated as external.
        /// </summary>
        private Uri mRootUri;
        /// <summary>
        /// Set by the Navigating event and cleared by DocumentCompleted; NavigateBrowser polls it
        /// to detect and wait out redirects.
        /// </summary>
        private bool mRedirectInprogress;
        /// <summary>
        /// Set before a navigation or form submit and cleared by DocumentCompleted or
        /// NavigateError; the polling loops in NavigateBrowser and Login stop once it is false.
        /// </summary>
        private bool mLoadInprogress;
        /// <summary>
        /// Worker thread of the running Verify or Load, kept so Cancel can abort it; null when
        /// nothing is running.
        /// </summary>
        private Thread mTask;
        /// <summary>
        /// Cookie jar for the HttpWebRequest calls; filled from the browser's cookies after Login,
        /// or left empty in preview mode.
        /// </summary>
        private CookieContainer mCookies;
        /// <summary>
        /// URL the browser shows after a form login; LoadPages crawls from it before the home page.
        /// Reset to null on every OpenBrowser.
        /// </summary>
        private string mLandingPage;
        /// <summary>
        /// HTTP status from the last NavigateError event; zero means no error was reported since
        /// NavigateBrowser last reset it.
        /// </summary>
        private int mNavigateError;

        /// <summary>
        /// Called with a null device handle and a volume of zero to silence wave output while pages
        /// load.
        /// </summary>
        [DllImport("winmm.dll", EntryPoint = "waveOutSetVolume")]
        public static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        /// <summary>
        /// Turns a urlmon feature on or off for the process or thread according to the flag word.
        /// </summary>
        [DllImport("urlmon.dll", EntryPoint = "CoInternetSetFeatureEnabled")]
        [return: MarshalAs(UnmanagedType.Error)]
        private static extern int CoInternetSetFeatureEnabled(int FeatureEntry, 
                [MarshalAs(UnmanagedType.U4)] int dwFlags, bool fEnable);

        /// <summary>
        /// The ANSI entry points are bound explicitly; both are used only to change the container's
        /// extended style.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongA", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hwnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongA", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hwnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos", SetLastError = true)]
        private static extern int SetWindowPos(IntPtr hwnd, int hwndInsertAfter, int x, int y, 
                int cx, int cy, int flags);

        /// <summary>
        /// Reads the WinINet cookies stored for a URL into a caller-supplied buffer; the size
        /// argument is in characters and is updated by reference.
        /// </summary>
        [DllImport("wininet.dll", EntryPoint = "InternetGetCookieEx", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InternetGetCookieEx(string pchURL, string pchCookieName, 
                StringBuilder pchCookieData, ref uint pcchCookieData, int dwFlags, IntPtr lpReserved);

        /// <summary>
        /// Asks a window to paint itself into the given device context; GetScreenshot uses it on
        /// the browser's handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PrintWindow")]
        public static extern bool PrintWindow(IntPtr hwnd, IntPtr hdcBlt, uint nFlags);

        /// <summary>
        /// Specifies the set of user interface controls that will be used to set the properties 
        /// of this Source Plug-In.
        /// </summary>
        /// <returns>An array of Controls for modifying the properties of this plug-in.</returns>
        /// <preliminary/>
        public override System.Windows.Forms.Control[] GetPropertyControls()
        {
            // Property pages in display order: general settings, verification, authentication,
            // crawl limits and screenshots.
            return new System.Windows.Forms.Control[] 
            {
                new GenericSourcePage(this), 
                new VerifyWebsitePage(this),
                new AuthenticationOptionsPage(this), 
                new CrawlOptionsPage(this), 
                new ScreenshotOptionsPage(this)
            };
        }

        /// <summary>
        /// Describes the type of source that is handled by this plug-in.
        /// </summary>
        /// <preliminary/>
        public override string SourceType
        {
            get { return "Website"; }
        }

        /// <summary>
        /// Calling this method from a separate thread will force this plug-in to terminate as soon 
        /// as possible.
        /// </summary>
        /// <preliminary/>
        public override void Cancel()
        {
            // The base call runs before the thread is aborted; Verify and Load suppress the stored
            // exception when CancelInprogress is true after Join.
            base.Cancel();

            // Only non-null between the start and the Join of a task, so a cancel at any other
            // time only runs the base call.
            if (this.mTask != null)
                this.mTask.Abort();
        }

        /// <summary>
        /// Returns the cookies for a URL as one string with commas between cookies, because
        /// CookieContainer.SetCookies expects comma-separated cookies; for example "a=1; b=2"
        /// becomes "a=1, b=2".
        /// </summary>
        public static string GetGlobalCookies(string uri)
        {
            // The buffer is 1024 characters. If the cookies do not fit, the call fails and an
            // empty string is returned rather than a partial cookie list.
            // Without the browser engine the WebsiteBrowser stand-in holds the cookies.
            if (!WebsiteBrowser.HasEngine)
                return( WebsiteBrowser.Cookies.GetCookieHeader(new Uri(uri)).Replace(';', ',') );

            // Size in characters; InternetGetCookieEx rewrites it through the ref argument.
            uint datasize = 1024;
            StringBuilder cookieData = new StringBuilder((int)datasize);
            // Both a successful call and a non-empty buffer are needed; any other outcome returns
            // an empty string, which Login passes to SetCookies.
            if (GenericSource.InternetGetCookieEx(uri, null, cookieData, ref datasize,
                    GenericSource.INTERNET_COOKIE_HTTPONLY, IntPtr.Zero)
                && cookieData.Length > 0)
            {
                return( cookieData.ToString().Replace(';', ',') );
            }
            else
            {
                return( string.Empty );
            }
        }
    
        /// <summary>
        /// Verifies that this source can be read and returns information about the items that 
        /// will be included in a TechWriter project.
        /// </summary>
        /// <param name="project">A reference to the project that this source will 
        /// be saved to.</param>
        /// <returns>An array IDescribable, which provides information about the 
        /// source items that are contained within the source data.</returns>
        /// <preliminary/>
        public override List<IDescribable> Verify(Project project)
        {
            try
            {
                // An unparsable RootPath becomes a DataException, the type Verify rethrows
                // unchanged.
                this.mRootUri = new Uri(this.RootPath);
            }
            catch (UriFormatException ex)
            {
                throw new System.Data.DataException(ex.Message, ex);
            }

            // Only the page, link and redirect maps are reset here, since preview crawling never
            // calls the Find methods that use the resource maps.
            this.mProject = project;
            this.mPageMap = new SortedDictionary<string,WebsitePage>();
            this.mLinkMap = new Dictionary<string, WebsiteReference>();
            this.mRedirectMap = new Dictionary<string, string>();
            this.mException = null;
            base.CancelInprogress = false;

            // The browser control is an ActiveX control and needs a single-threaded apartment, so
            // the crawl runs on its own STA thread while this caller blocks in Join.
            this.mTask = new Thread(new ThreadStart(this.VerifyTask));
            this.mTask.SetApartmentState(ApartmentState.STA);
            this.mTask.Start();
            this.mTask.Join();
            // Cleared after Join so a later Cancel does not abort a finished thread.
            this.mTask = null;

            if (this.mException != null && !base.CancelInprogress)
            {
                // The type test is exact: DataException and ApplicationException are rethrown as
                // they are, while subclasses and every other type, including the abort caused by
                // Cancel, are wrapped in ThreadException.
                if (this.mException.GetType() == typeof(DataException) ||
                        this.mException.GetType() == typeof(ApplicationException))
                {
                    throw this.mException;
                }
                else
                {
                    throw new ThreadException(this.mException);
                }
            }

            // Returns a new list over the pages LoadPages just collected.
            return (new List<IDescribable>(this.Pages.ToArray()));
        }

        /// <summary>
        /// Loads and crawls the website source to retrieve pages, images, and more.
        /// </summary>
        /// <param name="project">The TechWriter project, which will manage access to all 
        /// the source content.</param>
        /// <preliminary/>
        public override void Load(Project project)
        {
            // RootPath, HomePage and the project must all be set before any thread starts; each
            // missing one is reported separately.
            if (project == null)
            {
                throw new ArgumentNullException("project");
            }
            else
            if (this.RootPath == null)
            {
                throw new InvalidOperationException("RootPath property not set.");
            }
            else
            if (this.HomePage == null)
            {
                throw new InvalidOperationException("HomePage property not set.");
            }

            try
            {
                this.mRootUri = new Uri(this.RootPath);
            }
            catch (UriFormatException ex)
            {
                throw new System.Data.DataException(ex.Message, ex);
            }

            this.mProject = project;

            // Splits on commas only, without trimming, so "id,lang" yields the names "id" and
            // "lang" and each must equal a query parameter name exactly.
            if (this.DynamicParameter != null)
                this.mParameters = this.DynamicParameter.Split( new char[]{ ',' } );
            else
                this.mParameters = new string[0];

            // Every Load starts with empty maps, so resources found by an earlier run are not
            // carried over.
            this.mPageMap = new SortedDictionary<string,WebsitePage>();
            this.mSheetMap = new SortedDictionary<string,WebsiteStyleSheet>();
            this.mImageMap = new SortedDictionary<string,WebsiteImage>();
            this.mMediaMap = new SortedDictionary<string,WebsiteEmbeddedMedia>();
            this.mScriptMap = new SortedDictionary<string,WebsiteScript>();
            this.mLinkMap = new Dictionary<string, WebsiteReference>();
            this.mRedirectMap = new Dictionary<string, string>();
            this.mException = null;
            base.CancelInprogress = false;

            // Same STA thread pattern as Verify; LoadTask runs the full crawl and the resource
            // downloads.
            this.mTask = new Thread(new ThreadStart(this.LoadTask));
            this.mTask.SetApartmentState(ApartmentState.STA);
            this.mTask.Start();
            this.mTask.Join();
            this.mTask = null;

            // Same exception rules as Verify: nothing is thrown after a cancel, and non-data
            // exceptions are wrapped.
            if (this.mException != null && !base.CancelInprogress)
            {
                if (this.mException.GetType() == typeof(DataException) || 
                        this.mException.GetType() == typeof(ApplicationException))
                {
                    throw this.mException;
                }
                else
                {
                    throw new ThreadException(this.mException);
                }
            }

            // Reached only after a successful crawl; the title is cleared and the status set to
            // "Connected".
            this.Title = null;
            base.Status = "Connected";
        }

        public void OpenBrowser(bool preview)
        {
            // Cleared before any login so a landing page from an earlier run is not crawled again.
            this.mLandingPage = null;

            OperatingSystem os = Environment.OSVersion;

            // The mute is applied only on Windows NT version 6 or later.
            if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 6)
            {
                // Sounds may play while browsing, which may cause problems in an unattended process.
                GenericSource.waveOutSetVolume(IntPtr.Zero, 0);
            }

            // Local copy with the same value as the class constant; urlmon is called only on
            // Windows NT platforms.
            int FEATURE_DISABLE_NAVIGATION_SOUNDS = 21;
            // urlmon and the user32 window calls below exist on Windows only.
            if (os.Platform == PlatformID.Win32NT)
                GenericSource.CoInternetSetFeatureEnabled(FEATURE_DISABLE_NAVIGATION_SOUNDS, SET_FEATURE_ON_PROCESS, true);

            // The browser is sized to the configured screen size, so screenshots taken from it
            // have those dimensions.
            this.mBrowser = new WebsiteBrowser();
            this.mBrowser.Height = this.ScreenHeight;
            this.mBrowser.Width = this.ScreenWidth;
            // Scripts that call window.external reach this object instead of failing.
            this.mBrowser.ObjectForScripting = new WebBrowserExternalObject();
            // Script errors are suppressed and scroll bars hidden, so no error dialogs stop the
            // crawl and scroll bars do not appear in screenshots.
            this.mBrowser.ScriptErrorsSuppressed = true;
            this.mBrowser.ScrollBarsEnabled = false;
            // These four handlers drive all waiting: Navigating and DocumentCompleted track
            // redirects, Navigated disables page dialogs, and NavigateError records failures.
            this.mBrowser.Navigating += new WebBrowserNavigatingEventHandler(mBrowser_Navigating);
            this.mBrowser.Navigated += new WebBrowserNavigatedEventHandler(mBrowser_Navigated);
            this.mBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(mBrowser_DocumentCompleted);
            this.mBrowser.NavigateError += new WebBrowserNavigateErrorEventHandler(mBrowser_NavigateError);

            // Place the container off-screen
            this.mContainer = new Form();
            // The form must be shown to create its window handle, which the following window calls
            // and the hosted browser need.
            this.mContainer.ShowInTaskbar = false;
            this.mContainer.Height = 1;
            this.mContainer.Width = 1;
            this.mContainer.Show();
            IntPtr hWnd = this.mContainer.Handle;
            if (os.Platform == PlatformID.Win32NT)
            {
            // Turns the container into a tool window and drops the app-window style, so it has no
            // taskbar button.
            SetWindowLong(hWnd, GenericSource.GWL_EXSTYLE, (GetWindowLong(hWnd, GenericSource.GWL_EXSTYLE) | WS_EX_TOOLWINDOW) & ~WS_EX_APPWINDOW);
            // Moves the window so its top edge sits one pixel above the bottom of the primary
            // screen and gives it the configured screen size; the final argument is a fixed flag
            // word.
            SetWindowPos(hWnd, 0, 0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 1, ScreenWidth, ScreenHeight, 84);
            }

            // Add the Web Browser to the container
            this.mContainer.Controls.Add(this.mBrowser);
            // Docking fits the browser to the form's client area; growing the form by the
            // shortfall makes that area, and so the browser, ScreenWidth by ScreenHeight. For
            // example, a docked height of 760 with ScreenHeight 768 grows the form by 8.
            this.mBrowser.Dock = DockStyle.Fill;
            this.mContainer.Height += (this.ScreenHeight - this.mBrowser.Height);
            this.mContainer.Width += (this.ScreenWidth - this.mBrowser.Width);

            // Preview mode skips login entirely and uses an empty cookie jar, so verification
            // crawls the home page without authentication.
            if (preview == true)
            {
                this.mCookies = new CookieContainer();
                return;
            }

            // Login
            this.Login();
        }

        /// <summary>
        /// The form is closed before the browser it hosts is disposed; both fields are nulled so a
        /// later OpenBrowser starts from scratch.
        /// </summary>
        private void CloseBrowser()
        {
            this.mContainer.Close();
            this.mContainer = null;
            this.mBrowser.Dispose();
            this.mBrowser = null;
        }

        /// <summary>
        /// Import all website content.
        /// </summary>
        private void LoadTask()
        {
            // The order matters: LoadPages must run first because its Find calls fill the maps
            // that the image, script, style sheet and media loaders then download.
            try
            {
                this.OpenBrowser(false);

                // Import the web pages
                this.LoadPages(false);

                // Import the images
                this.LoadImages();
                
                // Import the scripts
                this.LoadScripts();

                // Import the style sheets
                this.LoadStyleSheets();

                // Import the media resources
                this.LoadMedia();

                this.CloseBrowser();
            }
            catch (IOException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (UriFormatException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (WebException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                this.mException = ex;
            }
        }

        public override string SuggestName()
        {
            string name = this.Domain;

            if (name.StartsWith("www.") && name.Length > 4)
                name = name.Substring(4);

            if (name.Length > 1)
                name = name.Substring(0, 1).ToUpper() + name.Substring(1).ToLower();

            // Runs after capitalisation, so only the first label of the remaining domain is kept.
            if (name.IndexOf('.') != -1)
                name = name.Substring(0, name.IndexOf('.'));

            return( name );
        }

        /// <summary>
        /// Check that this source resource is available.
        /// </summary>
        private void VerifyTask()
        {
            try
            {
                // A blank or whitespace-only name is replaced before the browser opens, so
                // verification always has a name for the screenshot image group.
                if (this.Name == null || this.Name.Trim().Length == 0)
                    this.Name = this.SuggestName();

                // Preview mode: no login, and LoadPages stops after one page.
                this.OpenBrowser(true);

                // Import the web pages
                this.LoadPages(true);

                this.CloseBrowser();
            }
            catch (IOException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (UriFormatException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (WebException ex)
            {
                this.mException = new System.Data.DataException(ex.Message, ex);
            }
            catch (Exception ex)
            {
                this.mException = ex;
            }
        }

        /// <summary>
        /// Any navigation start, including a redirect fired after the first navigation, marks a
        /// redirect as in progress.
        /// </summary>
        private void mBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            this.mRedirectInprogress = true;
        }

        /// <summary>
        /// Clears both flags: the end of a document load ends both the load wait and any redirect
        /// wait in NavigateBrowser.
        /// </summary>
        private void mBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.mRedirectInprogress = false;
            this.mLoadInprogress = false;
        }

        /// <summary>
        /// After each navigation, script is run in the page's window by a dispatch-id call that
        /// receives script text and its language; it replaces alert, close and print with empty
        /// functions so a page cannot open dialogs or close the window during the crawl.
        /// </summary>
        private void mBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (this.mBrowser.Document != null)
            {
                object document = this.mBrowser.Document.Window.DomWindow;

                if (document != null)
                {
                    Type documentType = document.GetType();
                    BindingFlags flags = BindingFlags.InvokeMethod | BindingFlags.Instance;
                    documentType.InvokeMember("[DispID=1165]", flags, null, document, new object[] { "window.alert=function() {};", "JScript" });
                    documentType.InvokeMember("[DispID=1165]", flags, null, document, new object[] { "window.close=function() {};", "JScript" });
                    documentType.InvokeMember("[DispID=1165]", flags, null, document, new object[] { "window.print=function() {};", "JScript" });
                }
            }
        }

        /// <summary>
        /// Records the failure status and ends the load wait; NavigateBrowser then throws a
        /// WebException because the status is non-zero.
        /// </summary>
        private void mBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            this.mNavigateError = e.StatusCode;
            this.mLoadInprogress = false;
        }

        /// <summary>
        /// Convert a URL to its corresponding article name.
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private string MakePageName(Uri url)
        {
            StringBuilder sb = new StringBuilder();

            // For a URL on another host the relative form is the full absolute URI, which is why
            // callers test names for an "http:" or "https:" prefix.
            string name = this.mRootUri.MakeRelativeUri(url).ToString();
            
            int index = name.IndexOf("?");

            if (index != -1)
                name = name.Substring(0, index);

            // The length test keeps a name of just "/" intact while "docs/" becomes "docs".
            if (name.Length > 1 && name.EndsWith("/"))
                name = name.Substring(0, name.Length - 1);

            index = name.IndexOf("#");

            if (index != -1)
                name = name.Substring(0, index);

            if (name.Length == 0)
                name = "/";

            sb.Append(name);

            // Parameters are appended in the order they appear in the URL, the first with "?" and
            // the rest with "&", and only when a DynamicParameter list is set.
            if (this.DynamicParameter != null && this.DynamicParameter.Length > 0 &&
                    url.Query != null && url.Query.Length > 0)
            {
                // "&amp;" is turned back into "&" because hrefs read from the HTML may still carry
                // the encoded separator.
                string[] query = url.Query.Replace("?", "").
                        Replace("&amp;", "&").Split( new char[] { '&' } );

                string separator = "?";

                foreach (string parameter in query)
                {
                    // A parameter without "=" yields one element, so it is compared by its whole
                    // text.
                    string[] pair = parameter.Split( new char[]{ '=' } );

                    foreach (string name2 in this.mParameters)
                    {
                        if (name2 == pair[0])
                        {
                            sb.Append(separator);
                            sb.Append(parameter);
                            separator = "&";
                        }
                    }
                }

            }

            return (sb.ToString());
        }

        /// <summary>
        /// Recursively find all pages.
        /// </summary>
        /// <param name="url"></param>
        private void FindPages(Uri url, int depth, bool preview)
        {
            // With a depth limit, a page deeper than PageCrawlDepth is not fetched or recorded at
            // all.
            if (this.LimitCrawlDepth == true && depth > this.PageCrawlDepth)
                return;

            // In preview mode at most one page is recorded, so verification fetches a single page.
            if (preview == true && this.mPageMap.Count == 1)
                return;
            
            XmlDocument xmlFile;
            HttpWebResponse httpResponse = null;

            // The page gets a name before any request, so a failing request still leaves a named
            // page marked NotAvailable.
            WebsitePage page = new WebsitePage();
            page.Name = this.MakePageName(url);

            try
            {
                // A HEAD request checks the URL before the browser loads it; a WebException here
                // skips the rest and records the page as not available.
                httpResponse = this.GetContentDetails(url.AbsoluteUri);
                page.LastModified = httpResponse.LastModified.ToString();

                if (page.Name.Length == 0)
                    page.Name = "/";

                // NavigateBrowser returns the URL the browser ended on, which differs from the
                // request when the site redirected.
                Uri baseUrl = this.NavigateBrowser(url);
                string baseName = this.MakePageName(baseUrl);

                // Each requested name is recorded in the redirect map at most once, so later links
                // to it can be renamed to the target.
                if (baseUrl.AbsoluteUri != url.AbsoluteUri && 
                        this.mRedirectMap.ContainsKey(page.Name) == false)
                {
                    // A home page that redirects outside the root cannot be crawled at all, so
                    // this stops the whole crawl with a DataException.
                    if (url.AbsoluteUri == new Uri(this.HomePage).AbsoluteUri &&
                            baseUrl.AbsoluteUri.StartsWith(this.mRootUri.AbsoluteUri) == false)
                    {
                        throw new DataException("The home page for the website redirects " +
                                "to page on another site: " + baseName);
                    }

                    this.mRedirectMap.Add(page.Name, baseName);
                }

                // Do not process page if it is for another web site...
                if (baseUrl.AbsoluteUri.StartsWith(this.mRootUri.AbsoluteUri) == false)
                    return;

                // A redirected URL is replaced by its target, except for the home page and the
                // configured extra URLs, which keep the names they were requested under.
                if (baseUrl.AbsoluteUri != url.AbsoluteUri &&
                     url.AbsoluteUri != this.HomePage && !base.OtherUrls.Contains(url.AbsoluteUri))
                {
                    // This url does not really exist...
                    url = baseUrl;

                    if (baseName.Length == 0)
                        baseName = "/";

                    // Change to real URL...
                    if (this.mLinkMap.ContainsKey(page.Name.ToLower()))
                    {
                        // The shared link object is renamed so pages that already hold it show the
                        // real name, and it is also stored under the new key so later links to the
                        // target find it.
                        this.mLinkMap[page.Name.ToLower()].Name = baseName;

                        if (!this.mLinkMap.ContainsKey(baseName.ToLower()))
                            this.mLinkMap.Add(baseName.ToLower(), this.mLinkMap[page.Name.ToLower()]);

                        page.Name = baseName;
                    }
                    else
                    {
                        page.Name = baseName;
                    }
                }

                // Stored after any redirect rewrite, so it is the URL the page's relative links
                // are resolved against.
                page.Url = url.AbsoluteUri;

                try
                {
                    this.mBrowser.Focus();
                    // A null result ends processing early, so the page is never added to the page
                    // map.
                    xmlFile = this.LoadHtml();

                    if (xmlFile == null)
                        return;

                    page.ContentLength = this.mBrowser.DocumentText.Length;
                }
                catch (FileNotFoundException)
                {
                    // On FileNotFoundException the HTML is loaded once more; ContentLength is not
                    // set on this path.
                    xmlFile = this.LoadHtml();

                    if (xmlFile == null)
                        return;
                }

                // Matching on local-name() finds the title whether or not the XML carries a
                // namespace.
                XPathNavigator navigator = xmlFile.CreateNavigator();
                XPathNavigator titleElem = navigator.SelectSingleNode("//*[local-name() = 'title']");

                if (titleElem != null)
                    page.PageTitle = HttpUtility.HtmlDecode(titleElem.Value);

                // The depth lets FindLinks give each newly found link this depth plus one.
                page.Depth = depth;

                // Resource collection is skipped in preview mode, which is why Verify does not
                // reset the resource maps.
                if (preview == false)
                {
                    this.FindMetaTags(navigator, page);
                    this.FindStyleSheets(navigator, page);
                    this.FindImages(navigator, page);
                    this.FindMedia(navigator, page);
                    this.FindScripts(navigator, page);
                }

                // The screenshot is cached under the page name in the first image group suffixed
                // with this source's name; LoadPages sets that group first, so index 0 is the
                // screenshot group.
                if (this.EnableScreenCapture == true || preview == true)
                {
                    Bitmap image = this.GetScreenshot();

                    page.ScreenshotId = mProject.ImageCache.PutImage(image, 
                            page.Name, base.ImageGroups[0] + '.' + Name, ".png" );
                    image.Dispose();
                }

                // Links are gathered only when crawling is enabled; FindLinks also decides each
                // link's depth and content type.
                if (preview == false && this.EnablePageCrawling == true)
                {
                    this.FindLinks(navigator, page);
                }
            }
            catch (WebException ex)
            {
                // The page is still recorded below, flagged as not available.
                page.NotAvailable = true;
            }
            finally
            {
                // Closes the HEAD response even when processing returned early or failed.
                if (httpResponse != null)
                    httpResponse.Close();
            }

            // The page is added before its links are followed, so a child page linking back to it
            // finds the key and does not recurse.
            if (!this.mPageMap.ContainsKey(page.Name.ToLower()))
                this.mPageMap.Add(page.Name.ToLower(), page);

            if (preview == false)
            {
                // Follows the page's links depth-first, which is why the order pages are reached
                // depends on link order.
                foreach (WebsiteReference reference in page.Links)
                {
                    // Links found before this page's redirect was known are renamed to the
                    // redirect target here.
                    if (this.mRedirectMap.ContainsKey(reference.Name))
                        reference.Name = this.mRedirectMap[reference.Name];

                    // A name holding a full http or https URI points outside the root and is
                    // marked external.
                    if (reference.Name.Length > 0 && (reference.Name.StartsWith("http:") ||
                            reference.Name.StartsWith("https:")))
                    {
                        reference.External = true;
                    }

                    // Only internal, available links whose HEAD content type starts with text/html
                    // are crawled; images, PDFs and failures are not.
                    if (reference.External == false && reference.NotAvailable == false &&
                            reference.ContentType.StartsWith("text/html"))
                    {
                        // Without authentication every such link is followed; with it, links
                        // starting with LogoutPage or equal to LoginPage are skipped so the
                        // session is not ended mid-crawl. LoadPages visits those two pages last.
                        if (this.AuthenticationMode == null || 
                                this.AuthenticationMode == "None" ||
                                 (base.LogoutPage == null || !reference.Url.StartsWith( base.LogoutPage )) && 
                                 reference.Url != base.LoginPage)
                        {
                            // Checked again here because an earlier sibling's recursion may
                            // already have recorded this page.
                            if (this.mPageMap.ContainsKey(reference.Name.ToLower()) == false)
                            {
                                this.FindPages(new Uri(reference.Url), reference.Depth, preview);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the text for all HTML pages.
        /// </summary>
        private void LoadPages(bool preview)
        {
            // Cached images from the previous run are removed for every group, named by group plus
            // "." plus this source's name.
            foreach (string group in base.ImageGroups)
            {
                // Remove any old images from the project image cache
                mProject.ImageCache.RemoveImages(group + '.' + Name);
            }

            base.ImageGroups.Clear();

            // Initialize the images groups
            base.ImageGroups.Add("Web Page Screenshots");
            // Order matters: index 0 is used for screenshots in FindPages and index 1 for
            // thumbnails in LoadImages.
            base.ImageGroups.Add("Image Thumbnails");

            // After a form login the landing page is crawled first at depth 0, before the home
            // page.
            if (preview == false && this.mLandingPage != null)
            {
                this.FindPages(new Uri(this.mLandingPage), 0, preview);
            }

            // Both preview and full runs crawl the home page; in preview this is the only page.
            this.FindPages(new Uri(this.HomePage), 0, preview);

            if (preview == false)
            {
                // Each extra URL is a crawl root at depth 0; pages already recorded are skipped
                // inside FindPages.
                foreach (string url in this.OtherUrls)
                    this.FindPages(new Uri(url), 0, preview);

                if (this.AuthenticationMode != null && this.AuthenticationMode != "None")
                {
                    // Logout and login pages are visited at depth PageCrawlDepth, after everything
                    // else, so with a depth limit their links go no further; logout comes before
                    // login.
                    if (this.LogoutPage != null)
                        this.FindPages(new Uri(this.LogoutPage), this.PageCrawlDepth, preview);

                    if (this.LoginPage != null)
                        this.FindPages(new Uri(this.LoginPage), this.PageCrawlDepth, preview);
                }
            }

            // All public lists are cleared; Pages is refilled here in key order and the rest by
            // the loaders that LoadTask runs next.
            this.Pages.Clear();
            this.Images.Clear();
            this.StyleSheets.Clear();
            this.Scripts.Clear();
            this.Media.Clear();

            foreach (WebsitePage page in this.mPageMap.Values)
            {
                this.Pages.Add(page);
            }
        }

        private HttpWebRequest CreateRequest(string url)
        {
            // WebRequest.Create returns a non-HTTP request for schemes such as file, so the cast
            // yields null and a DataException is thrown.
            HttpWebRequest request = WebRequest.Create(new Uri(url)) as HttpWebRequest;

            if (request == null)
                throw new DataException("Invalid URL.");

            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0)";
            // Shares the session cookies copied from the browser, so downloads are made under the
            // same login as the crawl.
            request.CookieContainer = this.mCookies;
            // The current Windows credentials are offered to servers that use integrated
            // authentication.
            request.Credentials = CredentialCache.DefaultCredentials;
            return (request);
        }

        /// <summary>
        /// Download and save all images.
        /// </summary>
        private void LoadImages()
        {
            // Downloads each internal image once; every image is added to Images, whether or not
            // it could be read.
            foreach (WebsiteImage imageRef in this.mImageMap.Values)
            {
                HttpWebResponse httpResponse = null;

                try
                {
                    HttpWebRequest request = this.CreateRequest(imageRef.Url);

                    httpResponse = request.GetResponse() as HttpWebResponse;

                    // An exact "text/html" content type means the server answered with a page
                    // instead of an image, so the image is marked not available and its type
                    // "Unknown".
                    if (httpResponse.ContentType == "text/html")
                    {
                        imageRef.NotAvailable = true;
                        imageRef.ImageType = "Unknown";
                    }
                    else
                    {
                        imageRef.ContentType = httpResponse.ContentType;
                        imageRef.LastModified = httpResponse.LastModified.ToString();
                        imageRef.FileLength = httpResponse.ContentLength;
                        // Decoding the body with GDI+ gives the dimensions; an undecodable body
                        // throws ArgumentException, caught below.
                        Bitmap bitmap = new Bitmap(httpResponse.GetResponseStream());
                        imageRef.Height = bitmap.Height;
                        imageRef.Width = bitmap.Width;

                        // The exact content type picks the image type; any variant not listed,
                        // such as one with parameters, falls to "Unknown".
                        switch (imageRef.ContentType)
                        {
                            case "image/bmp":
                            case "image/ms-bmp":
                            case "image/x-ms-bmp":
                            case "image/x-bmp":
                            case "image/x-win-bitmap":
                            case "image/x-windows-bmp":
                                imageRef.ImageType = "BMP";
                                break;

                            case "application/emf":
                            case "application/x-emf":
                            case "image/x-emf":
                            case "image/x-mgx-emf":
                                imageRef.ImageType = "EMF";
                                break;

                            case "image/gif":
                                imageRef.ImageType = "GIF";
                                break;

                            case "image/ico":
                            case "image/x-icon":
                                imageRef.ImageType = "Icon";
                                break;

                            case "image/jpeg":
                            case "image/jpg":
                            case "image/pjpeg":
                                imageRef.ImageType = "JPEG";
                                break;

                            case "image/png":
                                imageRef.ImageType = "PNG";
                                break;

                            case "image/tiff":
                                imageRef.ImageType = "TIFF";
                                break;
                            case "image/wmf":
                            case "image/x-wmf":
                            case "image/x-win-metafile":
                                imageRef.ImageType = "WMF";
                                break;

                            default:
                                imageRef.ImageType = "Unknown";
                                break;
                        }

                        // The value of a property item with id 0x9C9C is read as UTF-16 text,
                        // stripped of NUL characters and parsed with the comment model into
                        // description, remarks and user-defined comments.
                        foreach (System.Drawing.Imaging.PropertyItem prop in bitmap.PropertyItems)
                        {
                            if (prop.Id == 0x9C9C)
                            {
                                string value = Encoding.Unicode.GetString(prop.Value).Replace("\0", "");
                                CommentBlock comments = CommentBlock.Parse(value, base.CommentModel);
                                imageRef.Description = comments.Summary == null ? DocBookFragment.Empty : comments.Summary;
                                imageRef.Remarks = comments.Remarks == null ? DocBookFragment.Empty : comments.Remarks;
                                imageRef.UserDefinedComments = comments.UserDefined;
                            }
                        }

                        // The thumbnail fits within 320 by 240, and its cache file extension comes
                        // from the image type, so "JPEG" gives ".jpeg" and "Unknown" gives
                        // ".unknown".
                        Bitmap thumbnail = this.GetThumbnail(bitmap, 320, 240);
                        imageRef.ThumbnailId = mProject.ImageCache.PutImage(thumbnail, imageRef.Name, 
                                base.ImageGroups[1] + '.' + this.Name, "." + imageRef.ImageType.ToLower());
                        thumbnail.Dispose();
                        // Reset explicitly, since the image reference may hold an earlier value.
                        imageRef.NotAvailable = false;
                    }
                }
                catch (WebException ex)
                {
                    // Network failures and GDI+ decode failures both just mark the image
                    // unavailable; the loop carries on with the next image.
                    imageRef.NotAvailable = true;
                }
                catch (ArgumentException ex)
                {
                    // The image could not be read by GDI+.
                    imageRef.NotAvailable = true;
                }
                finally
                {
                    if (httpResponse != null)
                        httpResponse.Close();
                }

                // Added after the try, so failed images still appear with NotAvailable set.
                this.Images.Add(imageRef);
            }
        }

        /// <summary>
        /// Resize the image proportionaly to Width and Height max size allowed.
        /// </summary>
        /// <param name="imgToResize">The Image to resize</param>
        /// <param name="width">The width of the resized image</param>
        /// <param name="height">The height of the resized image</param>
        /// <returns></returns>
        private Bitmap GetThumbnail(Bitmap imgToResize, int width, int height)
        {
            // Scales by the smaller of the two ratios so the result fits both limits and keeps the
            // aspect ratio; an image already within the limits is returned as the same object, not
            // a copy.
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            if (sourceWidth <= width && sourceHeight <= height)
                return imgToResize;

            float percent = 0;
            float percentW = 0;
            float percentH = 0;

            // Example: 1000 by 500 into 320 by 240 gives ratios 0.32 and 0.48; the smaller, 0.32,
            // is used for a 320 by 160 result.
            percentW = (float)width / (float)sourceWidth;
            percentH = (float)height / (float)sourceHeight;

            if (percentH < percentW)
                percent = percentH;
            else
                percent = percentW;

            // Truncation can give a zero side for a very thin image, for example 10000 by 1 gives
            // height 0; Bitmap then throws ArgumentException, which LoadImages catches.
            int destWidth = (int)(sourceWidth * percent);
            int destHeight = (int)(sourceHeight * percent);

            Bitmap bitmap = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(bitmap);
            // High-quality bicubic interpolation is chosen for the downscale.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return bitmap;
        }


        /// <summary>
        /// Download and save all src files.
        /// </summary>
        private void LoadScripts()
        {
            // Each internal script is fetched with GET, its language taken from the content type,
            // and its leading comment parsed; every script is added to Scripts.
            foreach (WebsiteScript scriptRef in this.mScriptMap.Values)
            {
                HttpWebResponse httpResponse = null;

                try
                {
                    HttpWebRequest request = this.CreateRequest(scriptRef.Url);

                    httpResponse = request.GetResponse() as HttpWebResponse;

                    scriptRef.LastModified = httpResponse.LastModified.ToString();
                    scriptRef.FileLength = httpResponse.ContentLength;

                    // Exact match on the content type: a value with parameters such as a charset
                    // falls to "Unknown", which is still comment-parsed below.
                    switch (httpResponse.ContentType)
                    {
                        case "text/javascript":
                        case "text/jscript":
                        case "text/emcascript":
                        case "application/x-javascript":
                            scriptRef.ScriptLanguage = "JavaScript";
                            break;
                        case "text/vbscript":
                        case "text/vbs":
                            scriptRef.ScriptLanguage = "VBScript";
                            break;
                        case "text/tcl":
                            scriptRef.ScriptLanguage = "TCL";
                            break;
                        case "text/livescript":
                            scriptRef.ScriptLanguage = "LiveScript";
                            break;
                        case "text/php":
                            scriptRef.ScriptLanguage = "PHP";
                            break;
                        case "text/perlscript":
                            scriptRef.ScriptLanguage = "PerlScript";
                            break;
                        default:
                            scriptRef.ScriptLanguage = "Unknown";
                            break;
                    }

                    // The reader detects the encoding from a byte-order mark when one is present.
                    StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), true);

                    // Only JavaScript and unrecognised scripts have their comments read, using the
                    // JavaScript comment syntax.
                    if (scriptRef.ScriptLanguage == "JavaScript" || scriptRef.ScriptLanguage == "Unknown")
                    {
                        string comment = this.GetJavaComments(reader);
                        CommentBlock comments = CommentBlock.Parse(comment, base.CommentModel);
                        scriptRef.Description = comments.Summary == null ? DocBookFragment.Empty : comments.Summary;
                        scriptRef.Remarks = comments.Remarks == null ? DocBookFragment.Empty : comments.Remarks;
                        scriptRef.UserDefinedComments = comments.UserDefined;
                    }

                    // Close the resources.
                    reader.Close();
                }
                catch (WebException ex)
                {
                    scriptRef.NotAvailable = true;
                }
                finally
                {
                    if (httpResponse != null)
                        httpResponse.Close();
                }

                this.Scripts.Add(scriptRef);
            }
        }

        private string GetJavaComments(StreamReader reader)
        {
            bool started = false;
            bool isBefore = false;

            string text = reader.ReadToEnd();
            // Line endings are normalised to CRLF before the text is read line by line; the joined
            // result uses CRLF between lines.
            text = text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            StringReader strReader = new StringReader(text);
            StringBuilder sb = new StringBuilder();

            while (true)
            {
                string line = strReader.ReadLine();

                if (line == null)
                    break;

                // Lines are trimmed, so a continuation line " * text" keeps its "* text" when
                // appended.
                line = line.Trim();

                if (started == false)
                {
                    if (line.Length > 0)
                    {
                        // A "//" block continues while lines start with "//" and ends at the first
                        // line that does not, a blank line included. Example: "// Builds the
                        // menu." then "// Call init first." then "var x;" gives "Builds the menu."
                        // and "Call init first." on two lines.
                        if (line.StartsWith("//"))
                        {
                            started = true;
                            isBefore = true;

                            sb.Append(line.Substring(2).Trim());
                        }
                        else
                        if (line.StartsWith("/*"))
                        {
                            started = true;
                            isBefore = false;

                            int end = line.IndexOf("*/", 2);

                            if (end != -1)
                            {
                                sb.Append(line.Substring(2, end - 2).Trim());
                                break;
                            }
                            else
                            {
                                sb.Append(line.Substring(2).Trim());
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    if (isBefore == true)
                    {
                        if (line.StartsWith("//") == false)
                            break;

                        sb.Append("\r\n");
                        sb.Append(line.Substring(2).Trim());
                    }
                    else
                    {
                        sb.Append("\r\n");
                        int end = line.IndexOf("*/");

                        if (end != -1)
                        {
                            sb.Append(line.Substring(0, end).Trim());
                            break;
                        }
                        else
                        {
                            sb.Append(line);
                        }
                    }
                }
            }

            strReader.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Download and save all style sheets.
        /// </summary>
        private void LoadStyleSheets()
        {
            // Each internal style sheet is fetched, its leading block comment parsed into
            // description, remarks and user-defined comments, and every sheet is added to
            // StyleSheets.
            foreach (WebsiteStyleSheet cssRef in this.mSheetMap.Values)
            {
                HttpWebResponse httpResponse = null;

                try
                {
                    HttpWebRequest request = this.CreateRequest(cssRef.Url);

                    httpResponse = request.GetResponse() as HttpWebResponse;

                    cssRef.LastModified = httpResponse.LastModified.ToString();
                    cssRef.FileLength = httpResponse.ContentLength;

                    StreamReader reader = new StreamReader(httpResponse.GetResponseStream(), true);
                    string comment = this.GetCssComments(reader);
                    reader.Close();

                    CommentBlock comments = CommentBlock.Parse(comment, base.CommentModel);
                    cssRef.Description = comments.Summary == null ? DocBookFragment.Empty : comments.Summary;
                    cssRef.Remarks = comments.Remarks == null ? DocBookFragment.Empty : comments.Remarks;
                    cssRef.UserDefinedComments = comments.UserDefined;
                }
                catch (WebException ex)
                {
                    cssRef.NotAvailable = true;
                }
                finally
                {
                    if (httpResponse != null)
                        httpResponse.Close();
                }

                this.StyleSheets.Add(cssRef);
            }
        }

        private string GetCssComments(StreamReader reader)
        {
            bool started = false;
            StringBuilder comment = new StringBuilder();
            string text = reader.ReadToEnd();
            text = text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "\r\n");
            StringReader strReader = new StringReader(text);

            while (true)
            {
                string line = strReader.ReadLine();

                if (line == null)
                    break;

                line = line.Trim();

                if (started == false)
                {
                    if (line.Length > 0)
                    {
                        if (line.StartsWith("/*") == false)
                            break;

                        started = true;
                        int end = line.IndexOf("*/");

                        if (end != -1)
                        {
                            comment.Append(line.Substring(2, end - 2).Trim());
                            break;
                        }
                        else
                        {
                            comment.Append(line.Substring(2).Trim());
                        }
                    }
                }
                else
                {
                    comment.Append("\r\n");
                    int end = line.IndexOf("*/");

                    if (end != -1)
                    {
                        comment.Append(line.Substring(0, end).Trim());
                        break;
                    }
                    else
                    {
                        comment.Append(line);
                    }
                }
            }

            return (comment.ToString());
        }

        /// <summary>
        /// Download and save all media files.
        /// </summary>
        private void LoadMedia()
        {
            // Only response headers are used: the last-modified date and content length are read
            // and the response is closed without reading the body.
            foreach (WebsiteEmbeddedMedia mediaRef in this.mMediaMap.Values)
            {
                HttpWebResponse httpResponse = null;

                try
                {
                    HttpWebRequest request = this.CreateRequest(mediaRef.Url);

                    httpResponse = request.GetResponse() as HttpWebResponse;

                    mediaRef.LastModified = httpResponse.LastModified.ToString();
                    mediaRef.FileLength = httpResponse.ContentLength;
                    httpResponse.Close();
                }
                catch (WebException ex)
                {
                    mediaRef.NotAvailable = true;
                }
                finally
                {
                    if (httpResponse != null)
                        httpResponse.Close();
                }

                this.Media.Add(mediaRef);
            }
        }

        /// <summary>
        /// Records every script element with a src attribute on the page; internal ones are also
        /// queued in mScriptMap for LoadScripts.
        /// </summary>
        private void FindScripts(XPathNavigator navigator, WebsitePage page)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            Uri baseUri = new Uri(page.Url);
            page.Scripts = new List<WebsiteReference>();
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'script' and @src]");

            while (iterator.MoveNext())
            {
                // Add the simple reference
                string name = this.GetAttribute(iterator.Current, "src");
                // When a language attribute is present it decides the type and overrides the type
                // attribute.
                string type = this.GetAttribute(iterator.Current, "type");
                string language = this.GetAttribute(iterator.Current, "language");

                // "javascript" and "jscript" prefixes map to JavaScript and "vbscript" to
                // VBScript; "xml" drops the element, and any other language is kept as written.
                if (language != null)
                {
                    if (language.ToLower().StartsWith("javascript") ||
                            language.ToLower().StartsWith("jscript"))
                    {
                        type = "JavaScript";
                    }
                    else
                    if (language.ToLower().StartsWith("vbscript"))
                    {
                        type = "VBScript";
                    }
                    else
                    if (language.ToLower() == "xml")
                    {
                        name = null;
                    }
                    else
                    {
                        type = language;
                    }
                }
                else
                {
                    // Without a language attribute, known MIME types are mapped to names,
                    // "text/xml" drops the element, and any other type, null included, is kept
                    // unchanged.
                    switch (type)
                    {
                        case "application/x-javascript":
                        case "text/javascript":
                        case "text/jscript":
                        case "text/emcascript":
                            type = "JavaScript";
                            break;
                        case "text/vbscript":
                        case "text/vbs":
                            type = "VBScript";
                            break;
                        case "text/tcl":
                            type = "TCL";
                            break;
                        case "text/livescript":
                            type = "LiveScript";
                            break;
                        case "text/php":
                            type = "PHP";
                            break;
                        case "text/perlscript":
                            type = "PerlScript";
                            break;
                        case "text/xml":
                            name = null;
                            break;
                        default:
                            break;
                    }
                }

                if (name != null)
                {
                    WebsiteReference reference = this.MakeReference(baseUri, name, null, type);

                    // Duplicates within one page are detected by lower-cased name, so each script
                    // appears once per page.
                    if (reference != null && map.ContainsKey(reference.Name.ToLower()) == false)
                    {
                        map.Add(reference.Name.ToLower(), null);
                        page.Scripts.Add(reference);

                        // External scripts are listed on the page but never downloaded.
                        if (reference.External == false &&
                                this.mScriptMap.ContainsKey(reference.Name.ToLower()) == false)
                        {
                            WebsiteScript scriptRef = new WebsiteScript();
                            scriptRef.Name = reference.Name;
                            scriptRef.Url = reference.Url;
                            this.mScriptMap.Add(reference.Name.ToLower(), scriptRef);
                        }
                    }
                }
            }

            page.Scripts.Sort();
        }

        /// <summary>
        /// Collects links from a, iframe and frame elements, fetches the content type of each new
        /// internal link, and builds the page's link list from shared WebsiteReference objects.
        /// </summary>
        private void FindLinks(XPathNavigator navigator, WebsitePage page)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            Uri baseUri = new Uri(page.Url);
            page.Links = new List<WebsiteReference>();
            int count = 0;
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'a' " +
                    "or local-name() = 'iframe' or local-name() = 'frame']");

            while (iterator.MoveNext())
            {
                // Add the simple reference
                string tip = this.GetAttribute(iterator.Current, "title");

                // Without a title attribute the element's decoded text becomes the tooltip.
                if (tip == null)
                    tip = HttpUtility.HtmlDecode(iterator.Current.Value);

                string name = null;
                string type = null;

                // Element names are compared exactly; anything that is neither "a" nor "iframe" is
                // handled as a frame.
                if (iterator.Current.Name == "a")
                {
                    name = this.GetAttribute(iterator.Current, "href");
                    type = "Link";
                }
                else
                if (iterator.Current.Name == "iframe")
                {
                    name = this.GetAttribute(iterator.Current, "src");
                    type = "Inline Frame";
                }
                else
                {
                    name = this.GetAttribute(iterator.Current, "src");
                    type = "Frame";
                }

                if (name != null)
                {
                    WebsiteReference reference = this.MakeReference(baseUri, name, tip, type);

                    // Duplicates within one page are detected by exact name, not lower-cased. The
                    // logout exclusion only applies when LogoutPage is set.
                    if (reference != null && !map.ContainsKey(reference.Name) &&
                            (this.AuthenticationMode == null ||
                            this.AuthenticationMode == "None" ||
                            this.LogoutPage == null ||
                            !reference.Url.StartsWith(this.LogoutPage)))
                    {
                        map.Add(reference.Name, null);

                        // Set after the duplicate key was recorded, so the map holds the name as
                        // it was before this change.
                        if (reference.Name.Length == 0)
                            reference.Name = "/";

                        // The first time a link is seen site-wide, its content type is looked up;
                        // external links get "unknown" and are therefore never crawled.
                        if (this.mLinkMap.ContainsKey(reference.Name.ToLower()) == false)
                        {
                            if (reference.External == true)
                            {
                                reference.ContentType = "unknown";
                            }
                            else
                            {
                                try
                                {
                                    // A HEAD request, retried as GET on 403 by GetContentDetails;
                                    // a WebException marks the link unavailable so FindPages will
                                    // not follow it.
                                    HttpWebResponse response = this.GetContentDetails(
                                            new Uri(reference.Url).AbsoluteUri);
                                    reference.ContentType = response.ContentType;
                                }
                                catch (WebException ex)
                                {
                                    reference.NotAvailable = true;
                                }
                            }

                            reference.Depth = page.Depth + 1;
                            this.mLinkMap.Add(reference.Name.ToLower(), reference);
                            // Only links new to the whole site count toward the breadth limit.
                            // With PageCrawlBreadth 10, the eleventh new link is stored in
                            // mLinkMap, then the method returns before adding it to the page or
                            // scanning further.
                            count++;

                            if (this.LimitCrawlBreadth == true && count > this.PageCrawlBreadth)
                                return;
                        }
                        else
                        {
                            // A repeat link reuses the shared object, and its depth is lowered to
                            // this page's depth plus one when that is smaller; for example, depth
                            // 3 seen from a page at depth 1 becomes 2.
                            reference = this.mLinkMap[reference.Name.ToLower()];

                            if (reference.Depth > page.Depth)
                                reference.Depth = page.Depth + 1;
                        }

                        page.Links.Add(reference);
                    }
                }
            }
        }

        /// <summary>
        /// Collects img elements; internal images are queued in mImageMap with their first tooltip
        /// as description, for LoadImages to download.
        /// </summary>
        private void FindImages(XPathNavigator navigator, WebsitePage page)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            Uri baseUri = new Uri(page.Url);
            page.Images = new List<WebsiteReference>();
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'img']");

            while (iterator.MoveNext())
            {
                // Add the simple reference
                string tip = this.GetAttribute(iterator.Current, "alt");

                if (tip == null)
                    tip = this.GetAttribute(iterator.Current, "title");

                // The alt text is preferred as the tooltip, with the title attribute as fallback.
                string name = this.GetAttribute(iterator.Current, "src");

                if (name != null)
                {
                    WebsiteReference reference = this.MakeReference(baseUri, name, tip, null);

                    // Duplicates within one page are detected by lower-cased name.
                    if (reference != null && !map.ContainsKey(reference.Name.ToLower()))
                    {
                        map.Add(reference.Name.ToLower(), null);
                        page.Images.Add(reference);

                        if (reference.External == false)
                        {
                            // Cache the resource information
                            if (!this.mImageMap.ContainsKey(reference.Name.ToLower()))
                            {
                                WebsiteImage imageRef = new WebsiteImage();
                                imageRef.Name = reference.Name;
                                imageRef.Description = new DocBookFragment(reference.Tooltip);
                                imageRef.Url = reference.Url;

                                this.mImageMap.Add(reference.Name.ToLower(), imageRef);
                            }
                            else
                            {
                                // A repeat image takes the name stored first, so differently cased
                                // references share one spelling.
                                reference.Name = this.mImageMap[reference.Name.ToLower()].Name;
                            }
                        }
                    }
                }
            }

            page.Images.Sort();
        }

        /// <summary>
        /// Collects link elements whose type attribute is exactly "text/css"; a missing rel, or one
        /// containing "stylesheet", qualifies, so alternate style sheets are included too.
        /// </summary>
        private void FindStyleSheets(XPathNavigator navigator, WebsitePage page)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            Uri baseUri = new Uri(page.Url);
            page.StyleSheets = new List<WebsiteReference>();
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'link' " +
                    "and @type='text/css']");

            while (iterator.MoveNext())
            {
                string type = this.GetAttribute(iterator.Current, "rel");

                if (type == null || type.ToLower().Contains("stylesheet"))
                {
                    string tip = this.GetAttribute(iterator.Current, "title");
                    string name = this.GetAttribute(iterator.Current, "href");
                    string media = this.GetAttribute(iterator.Current, "media");

                    if (name != null)
                    {
                        // The media attribute is passed as the reference type, so ReferenceType
                        // holds the media query rather than a MIME type.
                        WebsiteReference reference = this.MakeReference(baseUri, name, tip, media);

                        if (reference != null && !map.ContainsKey(reference.Name.ToLower()))
                        {
                            map.Add(reference.Name.ToLower(), null);
                            page.StyleSheets.Add(reference);

                            // Only internal sheets are queued for LoadStyleSheets; external ones
                            // stay listed on the page.
                            if (reference.External == false &&
                                    !this.mSheetMap.ContainsKey(reference.Name.ToLower()))
                            {
                                WebsiteStyleSheet sheetRef = new WebsiteStyleSheet();
                                sheetRef.Name = reference.Name;
                                sheetRef.Url = reference.Url;

                                this.mSheetMap.Add(reference.Name.ToLower(), sheetRef);
                            }
                        }
                    }
                }
            }

            page.StyleSheets.Sort();
        }

        /// <summary>
        /// Records each meta element's opening tag and takes description, keywords, author and date
        /// from named meta elements; an XML comment island can then override the description.
        /// </summary>
        private void FindMetaTags(XPathNavigator navigator, WebsitePage page)
        {
            page.MetaTags = new List<string>();
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'meta']");

            while (iterator.MoveNext())
            {
                string tag = null;
                
                try
                {
                    // Serialising a node can throw ArgumentException, in which case the meta
                    // element is skipped entirely.
                    tag = iterator.Current.OuterXml.Trim();
                }
                catch (ArgumentException ex)
                {
                    // Unescaped ampersands can cause these exceptions...
                    continue;
                }

                int angle = tag.IndexOf(">");

                // Keeps only the opening tag: "<meta name=\"a\" content=\"b\"></meta>" is cut
                // after the first ">", while a self-closing tag ending in ">" stays as it is.
                if (angle < tag.Length - 1)
                    tag = tag.Substring(0, angle + 1).Trim();

                page.MetaTags.Add(tag);

                XPathNavigator nameAttr = iterator.Current.SelectSingleNode("@name");
                XPathNavigator contentAttr = iterator.Current.SelectSingleNode("@content");

                if (nameAttr != null && contentAttr != null)
                {
                    // Names are compared in upper case, so "description" and "Description" match
                    // alike; later matching meta elements overwrite earlier values.
                    switch (nameAttr.Value.ToUpper())
                    {
                        case "DESCRIPTION":
                        case "DC.DESCRIPTION":
                            page.Description = new DocBookFragment(HttpUtility.HtmlDecode(contentAttr.Value));
                            break;
                        case "KEYWORDS":
                        case "DC.SUBJECT":
                            page.Keywords = HttpUtility.HtmlDecode(contentAttr.Value);
                            break;
                        case "AUTHOR":
                        case "DC.CREATOR":
                            page.Author = HttpUtility.HtmlDecode(contentAttr.Value);
                            break;
                        // A DC.DATE value replaces the Last-Modified header value FindPages
                        // stored, and it is stored without entity decoding.
                        case "DC.DATE":
                            page.LastModified = contentAttr.Value;
                            break;
                        default:
                            break;
                    }
                }
            }

            // An xml element with id "comments" takes precedence: its content is parsed with the
            // comment model and replaces description, remarks and user-defined comments.
            XPathNavigator commentsXml = navigator.SelectSingleNode("//*[local-name() = " +
                    "'xml' and @id='comments']");

            if (commentsXml != null)
            {
                CommentBlock comments = CommentBlock.Parse(commentsXml.InnerXml, base.CommentModel);
                page.Description = comments.Summary == null ? DocBookFragment.Empty : comments.Summary;
                page.Remarks = comments.Remarks == null ? DocBookFragment.Empty : comments.Remarks;
                page.UserDefinedComments = comments.UserDefined;
            }
        }

        /// <summary>
        /// Collects object, embed and applet elements, working out a media type and source for
        /// each, and queues internal sources in mMediaMap for LoadMedia.
        /// </summary>
        private void FindMedia(XPathNavigator navigator, WebsitePage page)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            Uri baseUri = new Uri(page.Url);
            page.Media = new List<WebsiteReference>();
            XPathNodeIterator iterator = navigator.Select("//*[local-name() = 'object' or " +
                    "local-name() = 'embed' or local-name() = 'applet']");

            while (iterator.MoveNext())
            {
                string type = null;
                string name = null;
                string classid = this.GetAttribute(iterator.Current, "classid");
                string mimeType = this.GetAttribute(iterator.Current, "type");
                string tip = this.GetAttribute(iterator.Current, "title");

                // For an applet the code attribute is the source and the alt text is a fallback
                // tooltip.
                if (iterator.Current.Name == "applet")
                {
                    type = "Java Applet";
                    name = this.GetAttribute(iterator.Current, "code");

                    if (tip == null)
                        tip = this.GetAttribute(iterator.Current, "alt");
                }
                else
                if (iterator.Current.Name == "object")
                {
                    if (classid != null)
                    {
                        // The class id is upper-cased and compared with a fixed table; each entry
                        // gives a media type and the param element that holds the source.
                        switch (classid.ToUpper())
                        {
                            case "CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6":
                                type = "Windows Media";
                                name = this.GetObjectParameter(iterator.Current, "URL");
                                break;
                            case "CLSID:22D6F312-B0F6-11D0-94AB-0080C74C7E95":
                                type = "Windows Media";
                                name = this.GetObjectParameter(iterator.Current, "FILENAME");
                                break;
                            case "CLSID:D27CDB6E-AE6D-11CF-96B8-444553540000":
                                type = "Shockwave/Flash";
                                name = this.GetObjectParameter(iterator.Current, "MOVIE");
                                break;
                            case "CLSID:02BF25D5-8C17-4B23-BC80-D3488ABDDC6B":
                                type = "Quicktime";
                                name = this.GetObjectParameter(iterator.Current, "SRC");
                                break;
                            case "CLSID:CFCDAA03-8BE4-11CF-B84B-0020AFBBCCFA":
                                type = "Real Audio";
                                name = this.GetObjectParameter(iterator.Current, "SRC");
                                break;
                            case "CLSID:8AD9C840-044E-11D1-B3E9-00805F499D93":
                                type = "Java Applet";
                                name = this.GetObjectParameter(iterator.Current, "CODE");
                                break;
                            default:
                                // Class ids matching this prefix and suffix pattern are also
                                // treated as Java applets.
                                if (classid.ToUpper().StartsWith("CLSID:CAFEEFAC-") &&
                                        classid.ToUpper().EndsWith("-ABCDEFFEDCBA"))
                                {
                                    type = "Java Applet";
                                    name = this.GetObjectParameter(iterator.Current, "CODE");
                                }
                                break;
                        }
                    }

                    // The MIME type is consulted only when the class id gave no type.
                    if (type == null && mimeType != null)
                    {
                        switch (mimeType.ToLower())
                        {
                            case "video/x-ms-wmv":
                            case "application/x-mplayer2":
                                type = "Windows Media";
                                name = this.GetObjectParameter(iterator.Current, "SRC");
                                break;
                            case "application/x-shockwave-flash":
                                type = "Shockwave/Flash";
                                name = this.GetObjectParameter(iterator.Current, "MOVIE");
                                break;
                            case "video/quicktime":
                                type = "Quicktime";
                                name = this.GetObjectParameter(iterator.Current, "SRC");
                                break;
                            case "audio/x-pn-realaudio-plugin":
                                type = "Real Audio";
                                name = this.GetObjectParameter(iterator.Current, "SRC");
                                break;
                            default:
                                if (mimeType.ToLower().StartsWith("application/x-silverlight"))
                                {
                                    type = "Silverlight";
                                    name = this.GetObjectParameter(iterator.Current, "SOURCE");
                                }
                                else
                                if (mimeType.ToLower().StartsWith("application/x-java-applet"))
                                {
                                    type = "Java Applet";
                                    name = this.GetObjectParameter(iterator.Current, "CODE");
                                }
                                break;
                        }
                    }

                    if (type == null)
                        type = "Unknown";

                    // This is not part of the Object Spec, but added in case of project that 
                    // don's idenitify the type correctly.
                    if (name == null)
                    {
                        // The data attribute is accepted only as an absolute http or https URL;
                        // relative values are discarded.
                        name = this.GetAttribute(iterator.Current, "data");

                        if (name != null && !name.StartsWith("http:") && !name.StartsWith("https:"))
                            name = null;
                    }
                }
                else
                if (iterator.Current.Name == "embed")
                {
                    // An embed element's source is its src attribute.
                    name = this.GetAttribute(iterator.Current, "src");

                    if (mimeType == null && name != null)
                    {
                        // Embed does not have mime types, try caching from object
                        string key = this.mRootUri.MakeRelativeUri(new Uri(baseUri, name)).ToString();

                        if (this.mMediaMap.ContainsKey(key.ToLower()))
                        {
                            type = this.mMediaMap[key.ToLower()].MediaType;
                        }
                        else
                        {
                            // Without a type attribute the MIME type comes from a HEAD request; a
                            // WebException here leaves FindMedia and reaches FindPages, which
                            // marks the whole page as not available.
                            HttpWebResponse response = this.GetContentDetails(new Uri(baseUri, name).ToString());
                            mimeType = response.ContentType;
                        }
                    }

                    // Embed types use the same MIME mapping as objects.
                    if (mimeType != null)
                    {
                        switch (mimeType.ToLower())
                        {
                            case "video/x-ms-wmv":
                            case "application/x-mplayer2":
                                type = "Windows Media";
                                break;
                            case "application/x-shockwave-flash":
                                type = "Shockwave/Flash";
                                break;
                            case "video/quicktime":
                                type = "Quicktime";
                                break;
                            case "audio/x-pn-realaudio-plugin":
                                type = "Real Audio";
                                break;
                            default:
                                if (mimeType.ToLower().StartsWith("application/x-silverlight"))
                                {
                                    type = "Silverlight";
                                }
                                else
                                if (mimeType.ToLower().StartsWith("application/x-java-applet"))
                                {
                                    type = "Java Applet";
                                }
                                break;
                        }
                    }
                    else
                    {
                        type = "Unknown";
                    }
                }

                // Elements with no resolvable source are dropped; others become references whose
                // ReferenceType holds the media type.
                if (name != null)
                {
                    WebsiteReference reference = this.MakeReference(baseUri, name, tip, type);

                    if (reference != null && !map.ContainsKey(reference.Name.ToLower()))
                    {
                        map.Add(reference.Name.ToLower(), null);
                        page.Media.Add(reference);

                        // Only internal media not already known is queued, storing the type and
                        // the first tooltip as its description.
                        if (reference.External == false &&
                                !this.mMediaMap.ContainsKey(reference.Name.ToLower()))
                        {
                            WebsiteEmbeddedMedia mediaRef = new WebsiteEmbeddedMedia();
                            mediaRef.Name = reference.Name;
                            mediaRef.Url = reference.Url;
                            mediaRef.MediaType = type;
                            mediaRef.Description = new DocBookFragment(reference.Tooltip);
                            this.mMediaMap.Add(reference.Name.ToLower(), mediaRef);
                        }
                    }
                }
            }

            page.Media.Sort();
        }

        private string GetObjectParameter(XPathNavigator obj, string name)
        {
            // Matches a direct param child whose name attribute equals the requested name ignoring
            // case, via XPath translate to upper case; the name is inserted into the expression as
            // given by callers.
            XPathNavigator param = obj.SelectSingleNode("*[local-name() = 'param' and " +
                    "translate(@name,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ') = '" +
                    name.ToUpper() + "']/@value");

            // A missing or whitespace-only value returns null, so callers fall back to other
            // sources.
            if (param != null && param.Value.Trim().Length > 0)
                return param.Value;

            return null;
        }

        private string GetAttribute(XPathNavigator element, string name)
        {
            // A missing or blank attribute gives null; otherwise entities are decoded, so
            // "a&amp;b" becomes "a&b".
            XPathNavigator attr = element.SelectSingleNode("@" + name);

            if (attr != null && attr.Value.Trim().Length > 0)
                return HttpUtility.HtmlDecode(attr.Value);

            return null;
        }

        private WebsiteReference MakeReference(Uri baseUrl, string name, string tooltip, string type)
        {
            WebsiteReference reference = new WebsiteReference();

            try
            {
                // Ignore page references...
                if (name.StartsWith("#"))
                    return null;

                // Remove the fragment...
                int loca = name.IndexOf("#");
                
                // The fragment is dropped before resolving, so "a.html#top" and "a.html" become
                // the same reference.
                if (loca != -1)
                    name = name.Substring(0, loca);

                name = name.Trim();

                // An absolute name ignores the base; a relative one is resolved against it.
                Uri url = new Uri(baseUrl, name);

                // Ignore Javascript, Mailto, and other special link types.
                if (url.Scheme != "http" && url.Scheme != "https")
                    return null;

                if (url.AbsolutePath.EndsWith("/WebResource.axd")) // .NET JavaScript.
                    return null;

                reference.Url = url.AbsoluteUri;

                // Internal references are named like pages, rewritten through the redirect map,
                // and marked external again if that yields a full URI.
                if (url.AbsoluteUri.StartsWith(this.mRootUri.AbsoluteUri))
                {
                    reference.Name = this.MakePageName(url);
                    reference.External = false;

                    if (mRedirectMap.ContainsKey(reference.Name))
                        reference.Name = mRedirectMap[reference.Name];

                    if (reference.Name.Length > 0 && (reference.Name.StartsWith("http:") ||
                            reference.Name.StartsWith("https:")))
                    {
                        reference.External = true;
                    }
                }
                else
                {
                    // External references use their absolute URI as the name.
                    reference.Name = url.AbsoluteUri;
                    reference.External = true;
                }

                reference.Tooltip = tooltip;
                reference.ReferenceType = type;
                return reference;
            }
            catch (UriFormatException ex)
            {
                // A malformed URI silently drops the reference.
                return null;
            }
        }

        /// <summary>
        /// Sends a HEAD request and returns the response for its header values; a 403 answer is
        /// retried as GET, and any other failure is rethrown.
        /// </summary>
        private HttpWebResponse GetContentDetails(string url)
        {
            HttpWebResponse httpResponse = null;

            try
            {
                HttpWebRequest request = this.CreateRequest(url);
                
                // HEAD avoids downloading the body when only the headers are needed.
                request.Method = "HEAD";
                httpResponse = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // A WebException may carry the server's response, which is needed to test for a
                // 403 status.
                httpResponse = ex.Response as HttpWebResponse;
                
                if (httpResponse != null && 
                        httpResponse.StatusCode == HttpStatusCode.Forbidden)
                {
                    HttpWebRequest request = this.CreateRequest(url);

                    // Get is needed for some servers, like ASP.NET, to return application/pfd, text/html...
                    httpResponse = request.GetResponse() as HttpWebResponse;
                }
                else
                {
                    // Rethrowing with throw keeps the original stack trace; callers treat
                    // WebException as "not available".
                    throw;
                }
            }
            catch 
            {
                throw;
            }
            finally
            {
                // The response is closed before it is returned, so callers read only
                // header-derived properties such as ContentType and LastModified.
                if (httpResponse != null)
                    httpResponse.Close();
            }

            return (httpResponse);
        }

        public void Login()
        {
            // Basic mode sends an Authorization header holding the Base64 of "user:password" with
            // the navigation to LoginPage; for example "u:p" becomes "dTpw".
            if (this.AuthenticationMode == "Basic")
            {
                byte[] data = Encoding.UTF8.GetBytes(this.LoginUsername + ":" + this.LoginPassword);
                string headers = "Authorization: Basic " + Convert.ToBase64String(data) + "\r\n";
                this.NavigateBrowser(new Uri(this.LoginPage), headers);
            }
            else
            if (this.AuthenticationMode == "Form")
            {
                // Form mode loads the login page, fills the named username and password inputs,
                // submits the form, and waits for the response.
                this.NavigateBrowser(new Uri(this.LoginPage));

                IHTMLInputElement mUserNameElem = this.GetInputElementByName(this.LoginUsernameElement);

                if (mUserNameElem == null)
                    throw new DataException("Could not locate Username input element on Login form.");
                
                mUserNameElem.value = this.LoginUsername;

                IHTMLInputElement mPasswordElem = this.GetInputElementByName(this.LoginPasswordElement);

                if (mPasswordElem == null)
                    throw new DataException("Could not locate Password input element on Login form.");

                mPasswordElem.value = this.LoginPassword;

                IHTMLFormElement mForm = mUserNameElem.form;
                HTMLInputElement mSubmit = this.GetSubmitButton(mForm);
            
                // Set before submitting so DocumentCompleted or NavigateError can clear it.
                this.mLoadInprogress = true;
                
                // The form's first submit input is clicked when there is one; otherwise the form
                // is submitted directly.
                if (mSubmit != null)
                    mSubmit.click();
                else
                    mForm.submit();

                // Waits at most 400 rounds of 40 ms, about 16 seconds, pumping messages so the
                // browser events can run on this thread.
                for (int count = 0; count < 400; count++)
                {
                    // This is necessary to run is a separate thread
                    Application.DoEvents();
                    Thread.Sleep(40);
                    Application.DoEvents();

                    if (this.mLoadInprogress == false)
                        break;
                }

                // Needed to handle redirects after Login.
                this.mLandingPage = this.mBrowser.Url.AbsoluteUri;
            }
            else
            {
                // Any other mode, including no authentication, just loads the home page to set up
                // the browser and its cookies.
                this.NavigateBrowser(new Uri(this.HomePage));
            }

            // Used for loading images, script files, etc.
            this.mCookies = new CookieContainer();
            // Copies the browser's cookies for its current URL into the request cookie jar, so
            // later downloads share the browser session.
            this.mCookies.SetCookies(this.mBrowser.Url, 
                    GetGlobalCookies(this.mBrowser.Url.AbsoluteUri));
        }

        private HTMLInputElement GetSubmitButton(IHTMLFormElement form)
        {
            // Walks the form's elements by index and returns the first input whose type is
            // "submit"; other elements, such as button elements, are skipped.
            for (int i = 0; i < form.length; i++)
            {
                HTMLInputElement element = form.item(i, i) as HTMLInputElement;
                if (element != null && element.type == "submit")
                {
                    return element;
                }
            }
            return null;
        }

        private IHTMLInputElement GetInputElementByName(string name)
        {
            // The WebsiteBrowser stand-in has no DOM, so no input element is found.
            if (this.mBrowser.Document == null)
                return null;

            // Returns the first INPUT element whose name matches exactly, or null if there is
            // none.
            HtmlElementCollection elements = this.mBrowser.Document.GetElementsByTagName("INPUT");

            foreach (HtmlElement element in elements)
            {
                if (element.Name == name)
                    return element.DomElement as IHTMLInputElement;
            }

            return null;
        }

        public Uri NavigateBrowser(Uri url)
        {
            return( this.NavigateBrowser(url, null) );
        }

        /// <summary>
        /// Navigates and blocks until the page loads, any redirect settles, and the configured wait
        /// passes, then returns the browser's final URL.
        /// </summary>
        public Uri NavigateBrowser(Uri url, string headers)
        {
            // Flags are reset first so events left over from an earlier navigation cannot end this
            // wait.
            this.mRedirectInprogress = false;
            this.mLoadInprogress = true;
            this.mNavigateError = 0;

            // Up to five attempts, each re-issuing the navigation; attempt n polls 250 + 120n²
            // times at 40 ms, so about 10, 15, 29, 53 and 87 seconds.
            for (int loop = 0; loop < 5; loop++)
            {
                // Headers are passed only when given, which Login uses for Basic authentication.
                if (headers != null)
                {
                    this.mBrowser.Navigate(url.AbsoluteUri, "", null, headers);
                }
                else
                {
                    this.mBrowser.Navigate(url.AbsoluteUri);
                }

                for (int count = 0; count < 250 + ( 120 * loop * loop ); count++)
                {
                    // This is necessary to run is a separate thread
                    Application.DoEvents();
                    Thread.Sleep(40);
                    Application.DoEvents();

                    if (this.mLoadInprogress == false)
                        break;
                }

                if (this.mLoadInprogress == false)
                    break;
            }

            // A recorded navigation error is turned into a WebException; running out of attempts
            // without an error does not throw.
            if (this.mNavigateError != 0)
            {
                throw new WebException("Unable to load page.");
            }

            // Gives a redirect up to five 20 ms rounds to start, so a redirect fired just after
            // load is still waited for.
            for (int count = 0; count < 5; count++)
            {
                // Give the navigator a chance to handle redirects...
                Thread.Sleep(20);
                Application.DoEvents();

                if (this.mRedirectInprogress == true)
                    break;
            }

            // After 100 rounds of 20 ms, about 2 seconds, the wait stops as soon as the browser is
            // no longer busy, even if DocumentCompleted never cleared the flag.
            int attempts = 100;

            while (this.mRedirectInprogress == true)
            {
                // Give the navigator a chance to complete any pending redirections...
                Thread.Sleep(20);
                Application.DoEvents();
                attempts--;

                if (attempts <= 0 && this.mBrowser.IsBusy == false)
                    break;
            }

            // PageWaitTime is in seconds and is waited in 20 ms steps; for example 1.5 gives 75
            // steps.
            int total = Convert.ToInt32(this.PageWaitTime * 1000.0 / 20.0);

            for (int count = 0; count < total; count++)
            {
                // Give page time to load any image, scripts, and AJAX related delayed content. User configurable...
                Thread.Sleep(20);
                Application.DoEvents();
            }

            // The browser's current URL reflects any redirect, which FindPages compares with the
            // requested one.
            return (this.mBrowser.Url);
        }

        public Bitmap GetScreenshot()
        {
            // The WebsiteBrowser stand-in renders nothing: a blank image of the browser's size.
            if (!WebsiteBrowser.HasEngine)
                return new Bitmap(this.mBrowser.Width, this.mBrowser.Height);

            // This format is best for Print Window API
            Bitmap bitmap = new Bitmap(this.mBrowser.Width, this.mBrowser.Height, PixelFormat.Format16bppRgb555);
            // The bitmap matches the browser's size; PrintWindow paints the browser window into
            // the bitmap's device context, which works with the window off-screen.
            Graphics g = Graphics.FromImage(bitmap);
            IntPtr hdc = g.GetHdc();
            IntPtr winControl = this.mBrowser.Handle;
            IntPtr hWnd = winControl;
            PrintWindow(hWnd, hdc, 0);
            // The device context is released before the bitmap is returned, so the caller can use
            // the image.
            g.ReleaseHdc(hdc);
            g.Flush();

            return bitmap;
        }
    }
}
