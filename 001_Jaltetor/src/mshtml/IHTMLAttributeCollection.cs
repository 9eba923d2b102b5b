// IHTMLAttributeCollection.cs

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace mshtml {
    /// <summary>
    /// COM view of an HTML attribute collection that declares only enumeration; DefaultMember makes
    /// item the default member.
    /// </summary>
    [ComImport]
    [System.Reflection.DefaultMember("item")]
    [TypeIdentifier]
    [Guid("3050F4C3-98B5-11CF-BB82-00AA00BDCE0B")]
    public interface IHTMLAttributeCollection : System.Collections.IEnumerable {
        /// <summary>
        /// DispId -4 is the standard DISPID_NEWENUM; the custom marshaler wraps the native
        /// enumerator as a .NET IEnumerator, so foreach works.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
