/*
 * Declares the outgoing dispatch interface that the thumbnail view calls to report events. The
 * sink helper implements it, and because the native side invokes its members through IDispatch by
 * DispId, each DispId must stay paired with the member listed here.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [ComImport]
    [Guid("B098FE51-BC3F-4A72-8708-C66E7C0A66F9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IDSChaptersViewEvents
    {
        /// <summary>
        /// The item text arrives as a BSTR, which the marshaller converts to a managed string
        /// before the sink sees it.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ThumbnailChanged([MarshalAs(UnmanagedType.BStr)] [In] string bstrVal);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ThumbnailItemSelected([MarshalAs(UnmanagedType.BStr)] [In] string bstrVal);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ThumbnailItemDblClick();
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ThumbnailItemRename();
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ThumbnailItemRemove();
        /// <summary>
        /// vbEnabled is the only value that flows back to the native view: the sink's answer for
        /// the button identified by lButtonID.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig]
        void ToolbarButtonUiUpdate([In] int lButtonID, out bool vbEnabled);
    }
}
