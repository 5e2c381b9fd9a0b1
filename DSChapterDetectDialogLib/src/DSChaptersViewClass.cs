/*
 * Wraps the native chapters thumbnail view as a creatable class whose extern methods the runtime
 * routes to the COM object. It names _IDSChaptersViewEvents as its source interface, so its events
 * arrive through the same callbacks that the sink helper implements.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("DSChapterDetectDialogLib._IDSChaptersViewEvents\0\0")]
    [Guid("CE796F32-491D-43BE-83E2-92274B061D24")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public partial class DSChaptersViewClass : IDSChaptersView, DSChaptersView, _IDSChaptersViewEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetControl();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Terminate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void SetStatusText([In] [MarshalAs(UnmanagedType.BStr)] string bsVal);
        /// <summary>
        /// The flag is passed as an int here, whereas EnableToolbar takes a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void EnableStatusBarEvents([In] int bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void UpdateStatusBar();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void EnableToolbar(bool vbFlag);
        /// <summary>
        /// Results come back through the ref parameter rather than a return value, so a caller must
        /// pass a variable it has already assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void GetItemCount(ref int plVal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern void GetSelCount(ref int plVal);
        /// <summary>
        /// Takes no arguments; the enabled state of each button is gathered through the
        /// ToolbarButtonUiUpdate event, whose handlers answer per button.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern void UpdateToolbarUI();
    }
}
