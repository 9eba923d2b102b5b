// IHTMLStyle.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of an element's inline style exposing only cssText.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F25E-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLStyle {

        /// <summary>
        /// The whole style declaration, read and written as one BSTR string.
        /// </summary>
        [DispId(-2147413013)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string cssText {
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

    }

}
