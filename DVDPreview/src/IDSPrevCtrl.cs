/*
 * Defines the dual COM interface through which the preview class reaches the native control. Each
 * member can be bound early through the vtable or late through IDispatch by its DispId.
 * Declaration order fixes the vtable slot of each method, so reordering, inserting or removing
 * members sends calls to the wrong native function. Each DispId must keep matching the type
 * library for late-bound callers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DVDPreview;

/// <summary>
/// FDual with FDispatchable marks the interface as callable both ways. ComImport makes the runtime
/// treat it as a description of an existing COM interface identified by this GUID.
/// </summary>
[Guid("B14378D6-6FF9-473F-B324-EBEAE3E7702B")]
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
[ComImport]
public interface IDSPrevCtrl
{
  /// <summary>
  /// The methods return void because the runtime translates HRESULTs: a failure code becomes an
  /// exception, and only success lets the call return normally.
  /// </summary>
  [DispId(1)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void Initialize(
    [In] [ComAliasName("stdole.OLE_HANDLE")] int hWndHost,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pDSProjectData,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pGraphManager,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pMenuSelector,
    [In] [MarshalAs(UnmanagedType.IUnknown)] object pObjectSelector);

  [DispId(2)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void StartPreview();

  [DispId(3)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void PreviewMenu([In] int nMenuID, [In] bool bRespondToEvents);

  [DispId(4)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void PreviewTitle([In] int nTitleID, [In] int nChapterNumber, [In] bool bRespondToEvents);

  [DispId(5)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void Deinitialize();

  [DispId(6)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnLeftArrow();

  [DispId(7)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnRightArrow();

  [DispId(8)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnUpArrow();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(9)]
  void OnDownArrow();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(10)]
  void OnEnter();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(11)]
  void OnPlayButton();

  [DispId(12)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnStopButton();

  [DispId(13)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnPauseButton();

  [DispId(14)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnFastForwardButton();

  [DispId(15)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnRewindButton();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(16)]
  void PreviousChapter();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(17)]
  void NextChapter();

  /// <summary>
  /// Because the parameter is ref, the value goes both ways: whatever the caller passes in is also
  /// marshaled as an IUnknown.
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(18)]
  void GetGraphManager(
    [In] [Out] [MarshalAs(UnmanagedType.IUnknown)] ref object ppGraphManager);

  [DispId(19)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void PreviewTitleFromKeypad([In] int nTitleOrdinal);

  [DispId(20)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void StartFirstPlay();

  /// <summary>
  /// IsPlaying uses ref where its neighbours use out, so callers must initialize the flag first.
  /// </summary>
  [DispId(21)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void IsPlaying([In] [Out] ref bool pbIsPlaying);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(22)]
  void ForcePause([In] bool bForce);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(23)]
  void SwitchSubpicture([In] bool bOnOff);

  [DispId(24)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void OnMenuButton();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(25)]
  void OnPauseMenu();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(26)]
  void PauseMenuAfterStartPreview();

  [DispId(27)]
  [MethodImpl(MethodImplOptions.InternalCall)]
  void DisableMouse([In] bool bDisable);

  /// <summary>
  /// The remaining Is and Get queries report state only through out parameters, which the native
  /// side fills.
  /// </summary>
  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(28)]
  void IsIntro([Out] out bool pbIsIntro);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(29)]
  void IsStartingPreview([Out] out bool pbIsStartingPreview);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(30)]
  void GetGraphEndPosition([Out] out double pEndPosition);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(31)]
  void GetGraphCurrentPosition([Out] out double pCurrentPosition);

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(32)]
  void RefreshStillMenu();

  [MethodImpl(MethodImplOptions.InternalCall)]
  [DispId(33)]
  void IsMenuPlaying([Out] out bool pbIsMenuPlaying);
}
