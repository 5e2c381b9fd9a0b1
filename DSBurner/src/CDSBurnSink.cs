/*
 * Coclass interface, so new CDSBurnSink() creates a CDSBurnSinkClass.
 */
namespace DSBurner {
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("AB458AEC-54D8-455B-B0A8-A7DD6704132A")]
    [CoClass(typeof(CDSBurnSinkClass))]
    public interface CDSBurnSink : IDSBurnSink {
    }
}
