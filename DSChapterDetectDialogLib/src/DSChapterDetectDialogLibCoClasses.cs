/*
 * Type-library glue beside the given *Class files: the coclass interfaces that managed code names
 * and news, each with the Guid of its class's default interface.
 */
namespace DSChapterDetectDialogLib
{
using System.Runtime.InteropServices;

    [ComImport]
    [Guid("54C799F1-9DC7-4A5F-8047-A1E283996CEC")]
    [CoClass(typeof(ChapterDetectionDlgClass))]
    public interface ChapterDetectionDlg : IChapterDetectionDlg
    {
    }

    [ComImport]
    [Guid("4F3C658E-351F-4C4E-98FB-9470E18A9F60")]
    [CoClass(typeof(DSChaptersViewClass))]
    public interface DSChaptersView : IDSChaptersView, _IDSChaptersViewEvents_Event
    {
    }
}
