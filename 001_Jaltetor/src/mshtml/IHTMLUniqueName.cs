// IHTMLUniqueName.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view that exposes an element's uniqueID as a read-only BSTR string.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F4D0-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLUniqueName {

        [DispId(-2147417057)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string uniqueID {
            get;
        }

    }

}
