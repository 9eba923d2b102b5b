using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Jaltetor.TechWriter.Website
{
    /// <summary>
    /// The WebBrowser GenericSource drives, with the NavigateError event the plain control lacks.
    /// On .NET Framework the Internet Explorer engine loads the pages and reports errors through a
    /// DWebBrowserEvents2 sink. Where the control has no engine (Mono's WebBrowser loads nothing and
    /// raises no event), this class stands in for the engine: Navigate loads the page over HTTP
    /// with the given headers and a process-wide cookie store (as wininet keeps one), follows HTTP
    /// redirects and raises Navigating, Navigated and DocumentCompleted, or NavigateError. The
    /// stand-in runs no script, builds no DOM (Document stays null) and renders nothing.
    /// </summary>
    public class WebsiteBrowser : WebBrowser
    {
        /// <summary>
        /// False under Mono, whose WebBrowser has no engine.
        /// </summary>
        public static readonly bool HasEngine = Type.GetType("Mono.Runtime") == null;

        /// <summary>
        /// The stand-in's cookies, shared by every instance like the browser's own store.
        /// </summary>
        public static readonly CookieContainer Cookies = new CookieContainer();

        private AxHost.ConnectionPointCookie mCookie;
        private Uri mUrl;
        private string mText = string.Empty;

        public event WebBrowserNavigateErrorEventHandler NavigateError;

        public new Uri Url
        {
            get { return HasEngine ? base.Url : mUrl; }
        }

        public new string DocumentText
        {
            get { return HasEngine ? base.DocumentText : mText; }
        }

        public new HtmlDocument Document
        {
            get { return HasEngine ? base.Document : null; }
        }

        public new bool IsBusy
        {
            get { return HasEngine && base.IsBusy; }
        }

        public new void Navigate(string urlString)
        {
            Navigate(urlString, "", null, null);
        }

        public new void Navigate(string urlString, string targetFrameName, byte[] postData, string additionalHeaders)
        {
            if (HasEngine)
            {
                base.Navigate(urlString, targetFrameName, postData, additionalHeaders);
                return;
            }

            Uri url = new Uri(urlString);
            OnNavigating(new WebBrowserNavigatingEventArgs(url, targetFrameName));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0)";
            request.CookieContainer = Cookies;

            // Headers come as "Name: value" lines, each ended by CR LF.
            foreach (string line in (additionalHeaders ?? "").Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                int colon = line.IndexOf(':');
                request.Headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), true))
                {
                    mText = reader.ReadToEnd();
                    mUrl = response.ResponseUri;
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                mText = string.Empty;
                mUrl = url;
                OnNavigateError(new WebBrowserNavigateErrorEventArgs(url.AbsoluteUri, targetFrameName,
                    response == null ? -1 : (int)response.StatusCode, false));
                if (response != null)
                    response.Close();
                return;
            }

            OnNavigated(new WebBrowserNavigatedEventArgs(mUrl));
            OnDocumentCompleted(new WebBrowserDocumentCompletedEventArgs(mUrl));
        }

        protected virtual void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            if (NavigateError != null)
                NavigateError(this, e);
        }

        protected override void CreateSink()
        {
            base.CreateSink();
            if (HasEngine)
                mCookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new Sink(this), typeof(DWebBrowserEvents2));
        }

        protected override void DetachSink()
        {
            if (mCookie != null)
            {
                mCookie.Disconnect();
                mCookie = null;
            }
            base.DetachSink();
        }

        /// <summary>
        /// The engine's event interface, with the one event WebBrowser does not surface.
        /// </summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DWebBrowserEvents2
        {
            [DispId(271)]
            void NavigateError([In, MarshalAs(UnmanagedType.IDispatch)] object pDisp, [In] ref object URL,
                [In] ref object frame, [In] ref object statusCode, [In, Out] ref bool cancel);
        }

        [ClassInterface(ClassInterfaceType.None)]
        private class Sink : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private WebsiteBrowser mBrowser;

            public Sink(WebsiteBrowser browser)
            {
                mBrowser = browser;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                mBrowser.OnNavigateError(e);
                cancel = e.Cancel;
            }
        }
    }
}
