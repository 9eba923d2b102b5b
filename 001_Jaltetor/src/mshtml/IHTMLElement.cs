// IHTMLElement.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of an HTML element giving attribute lookup and its text.
    /// </summary>
    [ComImport]
    [Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    public interface IHTMLElement {

        /// <summary>
        /// lFlags defaults to 0, so callers may pass only the name; the result comes back as a
        /// VARIANT-marshalled object.
        /// </summary>
        [DispId(-2147417610)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object getAttribute([In, MarshalAs(UnmanagedType.BStr)] string strAttributeName, [In] int lFlags = 0);

        [DispId(-2147417085)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string innerText {
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

    }

}
