// Coclass interface of the graph manager: its default interface and events, created as VCEGraphManagerClass.
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("1C8E08C5-578A-4FAC-82F4-FEECC4CD8AE6")]
    [CoClass(typeof(VCEGraphManagerClass))]
    public interface VCEGraphManager : IVCEGraphManager, IVCEGraphManagerEvents_Event
    {
    }
}
