// IHTMLDOMNode.cs

using System;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of a DOM node giving its type, name, value, children and attributes.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("3050F5DA-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLDOMNode {

        [DispId(-2147417066)]
        int nodeType {
            get;
        }

        [DispId(-2147417064)]
        bool hasChildNodes();

        /// <summary>
        /// Marshalled as IDispatch rather than a typed interface, so callers cast it, for example
        /// to IHTMLDOMChildrenCollection, before enumerating.
        /// </summary>
        [DispId(-2147417063)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object childNodes {
            get;
        }

        /// <summary>
        /// Same pattern as childNodes: cast the result to IHTMLAttributeCollection to enumerate the
        /// attributes.
        /// </summary>
        [DispId(-2147417062)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object attributes {
            get;
        }

        [DispId(-2147417038)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string nodeName {
            get;
        }

        /// <summary>
        /// A VARIANT in both directions, so reads yield object and writes accept any value the
        /// marshaler can convert.
        /// </summary>
        [DispId(-2147417037)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object nodeValue {
            get;
            [param: In, MarshalAs(UnmanagedType.Struct)]
            set;
        }

    }

}
