/*
 * Declares the dual interface of the thumbnail view, through which the wrapper class's extern
 * methods reach the native control.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("4F3C658E-351F-4C4E-98FB-9470E18A9F60")]
    public interface IDSChaptersView
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetControl();
        [DispId(2)]
        void Terminate();
        [DispId(3)]
        void SetStatusText([MarshalAs(UnmanagedType.BStr)] [In] string bsVal);
        [DispId(4)]
        void EnableStatusBarEvents([In] int bEnable);
        [DispId(5)]
        void UpdateStatusBar();
        /// <summary>
        /// The flag is marshalled as VARIANT_BOOL, where true is -1 and false is 0.
        /// </summary>
        [DispId(6)]
        void EnableToolbar([MarshalAs(UnmanagedType.VariantBool)] bool vbFlag);
        /// <summary>
        /// ref lets the native side overwrite the caller's variable with the count.
        /// </summary>
        [DispId(7)]
        void GetItemCount(ref int plVal);
        [DispId(8)]
        void GetSelCount(ref int plVal);
        [DispId(9)]
        void UpdateToolbarUI();
    }
}
