/*
 * Exposes a COM-visible object that demands full trust from its callers; its two public methods
 * take their arguments and return without doing anything.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Jaltetor.TechWriter.Website {
    [ComVisible(true), PermissionSet(SecurityAction.Demand, Name="FullTrust")]

    public class WebBrowserExternalObject {

        public WebBrowserExternalObject() {
        }

        public void AddFavorite(string url, string title) {
        }

        public void NavigateAndFind(string location, string query, string targetFrame) {
        }        
    }
}
