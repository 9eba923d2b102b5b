/*
 * Declares embedded COM interop views of MSHTML's form and input element interfaces. Managed code
 * can read a form's length, fetch its items, submit it, read or set an input's value, find the
 * input's form, and read an input's type or click it. Each GUID and DispId must match the MSHTML
 * definition for the calls to bind.
 */
namespace mshtml
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Versioning;
    using System.Security;
    
    
    [ComImport()]
    [Guid("3050F1F7-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier()]
    [DefaultMember("item")]
    public interface IHTMLFormElement : IEnumerable
    {
        /// <summary>
        /// The setter is declared before the getter; both use DispId 1500 and marshal the count as
        /// a 32-bit integer.
        /// </summary>
        int length {[param: In][param: MarshalAs(UnmanagedType.I4)] [DispId(1500)] set; [DispId(1500)][return: MarshalAs(UnmanagedType.I4)] get; }

        [DispId(1009)]
        void submit();
        
        /// <summary>
        /// DispId 0 is the default member, matching DefaultMember("item"). Both arguments are
        /// optional VARIANTs, so an element can be picked by name, by index, or by both.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object item([In, Optional, MarshalAs(UnmanagedType.Struct)] object name, [In, Optional, MarshalAs(UnmanagedType.Struct)] object index);
    }

    [ComImport()]
    [Guid("3050F5D2-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier()]
    public interface IHTMLInputElement
    {
        IHTMLFormElement form {    [DispId(-2147416108)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Marshaled as a BSTR in both directions.
        /// </summary>
        string value {    [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(-2147413011)] set; [DispId(-2147413011)][return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// The input element object the login form's items are cast to; only the submit-button test
    /// and the click are used. Embedded the same way as the interfaces above.
    /// </summary>
    [ComImport()]
    [Guid("3050F57D-98B5-11CF-BB82-00AA00BDCE0B")]
    [TypeIdentifier()]
    public interface HTMLInputElement
    {
        string type {    [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2000)] set; [DispId(2000)][return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(-2147417612)]
        void click();
    }
}
