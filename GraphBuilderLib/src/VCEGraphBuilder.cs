// Coclass interface of the graph builder, created as VCEGraphBuilderClass.
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("7433F8A8-E92B-431E-B4EA-19DF19ADA637")]
    [CoClass(typeof(VCEGraphBuilderClass))]
    public interface VCEGraphBuilder : IVCEGraphBuilder
    {
    }
}
