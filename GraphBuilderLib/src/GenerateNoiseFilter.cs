// Coclass interface of the noise filter generator, created as GenerateNoiseFilterClass.
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("A2CC67FD-FC9B-40C1-A9DE-C14AF761B922")]
    [CoClass(typeof(GenerateNoiseFilterClass))]
    public interface GenerateNoiseFilter : IGenerateNoiseFilter
    {
    }
}
