namespace Jaltetor.TechWriter.Website {
    /// <summary>
    /// Follows the usual sender and event-arguments pattern for a navigation error raised by the
    /// embedded browser.
    /// </summary>
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);

    /// <summary>
    /// A navigation that failed: the URL, the target frame and the HTTP status (or the browser's
    /// error code). Setting Cancel stops the browser from showing its error page.
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : System.EventArgs {
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel) {
            Url = url;
            Frame = frame;
            StatusCode = statusCode;
            Cancel = cancel;
        }

        public string Url { get; private set; }
        public string Frame { get; private set; }
        public int StatusCode { get; private set; }
        public bool Cancel { get; set; }
    }
}
