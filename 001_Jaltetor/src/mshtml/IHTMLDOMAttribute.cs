// IHTMLDOMAttribute.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of one HTML attribute node: its name, whether it was specified, and its value.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F4B0-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLDOMAttribute {
        [DispId(1000)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string nodeName {
            get;
        }

        [DispId(1001)]
        bool specified {
            get;
        }

        /// <summary>
        /// The value crosses as a VARIANT, so reads return object and callers must check its
        /// runtime type; setting it marshals the value back as a VARIANT.
        /// </summary>
        [DispId(1002)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object nodeValue {
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

    }

}
