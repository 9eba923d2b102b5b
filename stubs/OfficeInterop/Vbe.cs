// Stands in for Microsoft.Vbe.Interop (the VBA editor's object library): the one enum AccessHelper reads.
namespace Microsoft.Vbe.Interop
{
    public enum vbext_ProcKind { vbext_pk_Proc = 0 }
}
