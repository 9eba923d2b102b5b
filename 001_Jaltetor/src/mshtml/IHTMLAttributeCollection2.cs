// IHTMLAttributeCollection2.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view used to look up a single attribute by name.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F80A-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLAttributeCollection2 {
        /// <summary>
        /// The name goes in as a BSTR, and the attribute comes back as an interface.
        /// </summary>
        [DispId(1501)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IHTMLDOMAttribute getNamedItem([In, MarshalAs(UnmanagedType.BStr)] string bstrName);

    }

}
