// IHTMLDOMChildrenCollection.cs

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of a node's child list, used by casting the object that IHTMLDOMNode.childNodes
    /// returns.
    /// </summary>
    [ComImport]
    [Guid("3050F5AB-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    [System.Reflection.DefaultMember("item")]
    public interface IHTMLDOMChildrenCollection : System.Collections.IEnumerable {
        /// <summary>
        /// Hides IEnumerable.GetEnumerator so this slot carries DispId -4 and the marshaler that
        /// wraps the native enumerator as a .NET IEnumerator.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

}
