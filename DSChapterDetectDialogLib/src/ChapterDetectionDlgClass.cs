/*
 * Lets managed code create and drive the native chapter-detection dialog: each extern method is
 * bound by the runtime to the matching member of the COM object, so calls pass straight to native
 * code with the marshalling shown. The class answers both IChapterDetectionDlg and
 * IPSCommonWizard, so one instance serves callers of either interface.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CPSCommonInterfacesLib;

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("70C4E5D8-C1F8-4A69-829F-8D883DB13CD1")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ChapterDetectionDlgClass : IPSCommonWizard, ChapterDetectionDlg, IChapterDetectionDlg
    {
        /// <summary>
        /// hWnd travels as a 32-bit int marked as OLE_HANDLE, so a window handle must fit in 32
        /// bits to be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void Run([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        /// <summary>
        /// All three arguments go by reference as VARIANTs, so the native side can receive any
        /// automation type, including arrays, in each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetFiles([In] [MarshalAs(UnmanagedType.Struct)] ref object pvecRotation, [In] [MarshalAs(UnmanagedType.Struct)] ref object pvecMonikers, [In] [MarshalAs(UnmanagedType.Struct)] ref object pvecItemIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Init([MarshalAs(UnmanagedType.IUnknown)] object pProd, [MarshalAs(UnmanagedType.IUnknown)] object pGraphMan);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ShowDlg();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetThumbnails();
        /// <summary>
        /// pProd and pGraphMan go as plain IUnknown pointers; position is passed as a double and
        /// the path as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ExtractThumbnail([In] [MarshalAs(UnmanagedType.IUnknown)] object pProd, [In] [MarshalAs(UnmanagedType.IUnknown)] object pGraphMan, [In] double position, [In] [MarshalAs(UnmanagedType.BStr)] string pThumbnailPath);
        /// <summary>
        /// The returned BSTR is converted to a managed string by the marshaller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SaveChapterThumbnail([In] [MarshalAs(UnmanagedType.IUnknown)] object pGraphMan, [In] double position);
    }
}
