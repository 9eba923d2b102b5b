namespace Jaltetor.TechWriter.Website {
    /// <summary>
    /// Follows the usual sender and event-arguments pattern for a navigation error raised by the
    /// embedded browser.
    /// </summary>
    public delegate void WebBrowserNavigateErrorEventHandler(object sender, WebBrowserNavigateErrorEventArgs e);
}
