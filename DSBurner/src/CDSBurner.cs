/*
 * Coclass interface: new CDSBurner() creates a CDSBurnerClass exposing both burner calls and
 * events.
 */
namespace DSBurner {
    using System.Runtime.InteropServices;

    [ComImport()]
    [Guid("E2B79C44-E111-4691-9004-A70BAAFC8C05")]
    [CoClass(typeof(CDSBurnerClass))]
    public interface CDSBurner : IDSBurner, _IDSBurnerEvents_Event {
    }
}
