/*
 * Declares a COM class that the runtime creates by its CLSID GUID and calls through the
 * IDSPrevCtrl interface. Each member is an extern call that the runtime forwards to the native
 * object, so this class holds no managed logic or state. The members fall into a few groups: a
 * setup call that takes a host window handle and four COM objects, playback and remote-style input
 * commands, state and position queries, and the MyEvent notification.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DVDPreview;

/// <summary>
/// Because of ClassInterfaceType.None, the runtime generates no class interface, so late-bound
/// clients see only the interfaces listed below. The ComSourceInterfaces string is a null-separated
/// list naming the event source interface, which the runtime uses to wire MyEvent subscribers.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[Guid("2B868398-71F8-4848-BAD6-6D99FDA2D516")]
[ComSourceInterfaces("DVDPreview._IDSPrevCtrlEvents\0\0")]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
[ComImport]
public class CDSPrevCtrlClass : 
IDSPrevCtrl,
CDSPrevCtrl,
_IDSPrevCtrlEvents_Event
{
  /// <summary>
  /// The int handle is typed as OLE_HANDLE, so a window handle has to be passed as a 32-bit value.
  /// The four objects travel as IUnknown pointers, so the signature accepts any COM object.
  /// </summary>
  [DispId(1)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void Initialize(
    [In] [ComAliasName("stdole.OLE_HANDLE")] int hWndHost,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pDSProjectData,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pGraphManager,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pMenuSelector,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pObjectSelector);

  [DispId(2)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void StartPreview();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(3)]
  public virtual extern void PreviewMenu([In] int nMenuID, [In] bool bRespondToEvents);

  [DispId(4)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void PreviewTitle(
    [In] int nTitleID,
    [In] int nChapterNumber,
    [In] bool bRespondToEvents);

  [DispId(5)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void Deinitialize();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(6)]
  public virtual extern void OnLeftArrow();

  [DispId(7)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void OnRightArrow();

  [DispId(8)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void OnUpArrow();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(9)]
  public virtual extern void OnDownArrow();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(10)]
  public virtual extern void OnEnter();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(11)]
  public virtual extern void OnPlayButton();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(12)]
  public virtual extern void OnStopButton();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(13)]
  public virtual extern void OnPauseButton();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(14)]
  public virtual extern void OnFastForwardButton();

  [DispId(15)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void OnRewindButton();

  [DispId(16)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void PreviousChapter();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(17)]
  public virtual extern void NextChapter();

  /// <summary>
  /// The parameter is ref, so the caller passes an assigned variable (null is fine) and reads the
  /// returned IUnknown-marshaled object from it afterwards.
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(18)]
  public virtual extern void GetGraphManager(
    [In] [Out] [MarshalAs(UnmanagedType.IUnknown)] ref object ppGraphManager);

  [DispId(19)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void PreviewTitleFromKeypad([In] int nTitleOrdinal);

  [DispId(20)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void StartFirstPlay();

  /// <summary>
  /// This takes ref bool where the other state queries use out, so the variable must be assigned
  /// before the call. On COM interfaces, bool crosses as VARIANT_BOOL by default.
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(21)]
  public virtual extern void IsPlaying([In] [Out] ref bool pbIsPlaying);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(22)]
  public virtual extern void ForcePause([In] bool bForce);

  [DispId(23)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void SwitchSubpicture([In] bool bOnOff);

  [DispId(24)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void OnMenuButton();

  [DispId(25)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void OnPauseMenu();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(26)]
  public virtual extern void PauseMenuAfterStartPreview();

  [DispId(27)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void DisableMouse([In] bool bDisable);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(28)]
  public virtual extern void IsIntro([Out] out bool pbIsIntro);

  [DispId(29)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void IsStartingPreview([Out] out bool pbIsStartingPreview);

  /// <summary>
  /// Both position queries return nothing directly and hand back a double only through the out
  /// variable.
  /// </summary>
  [DispId(30)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void GetGraphEndPosition([Out] out double pEndPosition);

  [DispId(31)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void GetGraphCurrentPosition([Out] out double pCurrentPosition);

  [DispId(32)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void RefreshStillMenu();

  [DispId(33)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern void IsMenuPlaying([Out] out bool pbIsMenuPlaying);

  /// <summary>
  /// Adding or removing a handler goes through accessors that the runtime supplies. They hook a
  /// sink onto the event source named in the class attributes.
  /// </summary>
  [method: MethodImpl(MethodImplOptions.InternalCall)]
  public virtual extern event _IDSPrevCtrlEvents_MyEventEventHandler MyEvent;
}
