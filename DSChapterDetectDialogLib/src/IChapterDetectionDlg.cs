/*
 * Declares the dual automation interface of the chapter-detection dialog, so its members can be
 * called through the vtable or late-bound by DispId. FNonExtensible means the object's dispatch
 * members are exactly those listed and do not grow at run time.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    [Guid("54C799F1-9DC7-4A5F-8047-A1E283996CEC")]
    public interface IChapterDetectionDlg
    {
        [DispId(1)]
        void Init([MarshalAs(UnmanagedType.IUnknown)] [In] object pProd, [MarshalAs(UnmanagedType.IUnknown)] [In] object pGraphMan);
        [DispId(2)]
        bool ShowDlg();
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetThumbnails();
        [DispId(6)]
        void ExtractThumbnail([MarshalAs(UnmanagedType.IUnknown)] [In] object pProd, [MarshalAs(UnmanagedType.IUnknown)] [In] object pGraphMan, [In] double position, [MarshalAs(UnmanagedType.BStr)] [In] string pThumbnailPath);
        /// <summary>
        /// Returns a BSTR that the marshaller converts to a managed string.
        /// </summary>
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SaveChapterThumbnail([MarshalAs(UnmanagedType.IUnknown)] [In] object pGraphMan, [In] double position);
    }
}
