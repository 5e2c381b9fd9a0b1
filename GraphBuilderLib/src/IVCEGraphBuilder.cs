/*
 * Declares the native COM interface that drives a media editing graph: configuring it, previewing
 * and producing panel ranges, transport control, adding and removing effects, estimating output
 * size, and hosting a preview window. Callers get the object as an IUnknown-based interface and
 * call methods directly, with marshaling attributes deciding how each argument crosses into native
 * code. Methods report failure as COM HRESULTs, which the runtime turns into exceptions.
 */
namespace GraphBuilderLib;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Calls dispatch by vtable slot because the interface derives from IUnknown only, so the members
/// must keep exactly this order; adding, removing or reordering one shifts every later slot and
/// calls the wrong native method.
/// </summary>
[ComImport]
[ComConversionLoss]
[Guid("7433F8A8-E92B-431E-B4EA-19DF19ADA637")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IVCEGraphBuilder
{
    /// <summary>
    /// The context struct goes by reference but is marked In, so native changes to it are not
    /// copied back; stereomode is optional in C# and the native side always receives a value, 0
    /// when omitted.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetGraphContext(
      [In] [ComAliasName("GraphBuilderLib.VCEGraphCreateContext")] ref VCEGraphCreateContext pGraphParam,
      [In] int mode,
      [In] int stereomode = 0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PreviewPanels([In] int start, [In] int stop);

    /// <summary>
    /// The file name is marshaled as a BSTR and the template as a raw IUnknown pointer, with no
    /// specific interface checked on the managed side.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void ProducePanels(
      [In] int start,
      [In] int stop,
      [MarshalAs(UnmanagedType.IUnknown)] object piXMLTemplate,
      [In] [MarshalAs(UnmanagedType.BStr)] string bsFileName);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayGraph();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void StopGraph();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SeekGraph([In] double pos);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PauseGraph();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void BuildAudioEditGraph([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

    /// <summary>
    /// The thumbnail size goes by value, and the scene-detect object comes back as a plain IUnknown
    /// that the caller must cast to a concrete interface.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void BuildSceneDetectGraph(
      [In] double dSensitivity,
      [In] tagSIZE thumbSize,
      [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkSceneDetect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ClearGraph();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetGraphTime(out double dTime);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetGraphDuration(out double dTime);

    /// <summary>
    /// The start time is out-only, but the end time is ref, so the caller must initialise it before
    /// the call because its current value is passed in.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetGraphStartEndPos(out double dStartTime, ref double dEndTime);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void TerminateGraph();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetGraphState(out uint pdwState);

    /// <summary>
    /// The seek and update flags are ints with defaults of 1 and 0; any nonzero value counts as
    /// set.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddVideoEffect(
      [In] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect,
      [In] int bSeek = 1,
      [In] int bUpdateOnly = 0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveVideoEffect([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void AddAudioEffect(
      [In] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect,
      [In] int bSeek = 1);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveAudioEffect([In] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateEffect([In] [MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdatePanZoomEffect(
      [In] [MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void UpdateBackground();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayCue();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayReview();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetProductionData([In] [MarshalAs(UnmanagedType.IUnknown)] object pSbdDataUnk);

    /// <summary>
    /// pMpegInfo is a raw pointer passed by value, so the native side can only write through it;
    /// the caller must allocate and free that buffer, while the out pSize returns a size.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetSmartMpegInfo(
      [In] uint dwInterlaceFlags,
      [In] uint dwInterlaceInfo,
      [Out] nint pMpegInfo,
      out int pSize);

    /// <summary>
    /// Both bool parameters use the runtime's default COM marshaling for bool, which is
    /// VARIANT_BOOL, so true crosses as -1 rather than 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void EstimateProductionSize(
      [In] bool bInterlaced,
      [In] uint dwFrameRate,
      [In] tagSIZE frameSize,
      [In] uint dwVideoBitRate,
      [In] uint dwAudioBitRate,
      [In] bool bVariableBitRate,
      out double pEstimatedSize);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void CanImportDirectly(
      [In] [ComAliasName("GraphBuilderLib.VWOUTPUTCONFIGELEMENTS")] ref VWOUTPUTCONFIGELEMENTS pOC,
      out int pbImport);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void CalculateProductionSize(
      [In] [ComAliasName("GraphBuilderLib.VWOUTPUTCONFIGELEMENTS")] ref VWOUTPUTCONFIGELEMENTS pOC,
      out double pEstimatedSize);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ComputeSlideShowPercentage(out int pSlideShowPercent);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetActiveStartEndPos(double dStartTime, double dEndTime);

    /// <summary>
    /// SetParentWindow passes the handle as a remotable struct by reference, whereas
    /// GetParentWindow takes a raw pointer that the native side fills.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetParentWindow(
      [In] [ComAliasName("GraphBuilderLib.wireHWND")] ref _RemotableHandle hWnd);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetParentWindow([Out] [ComAliasName("GraphBuilderLib.wireHWND")] nint hWnd);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void ResizePreviewWindow([In] ref tagRECT pRect);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetVideoMixer([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetAudioFilterOut([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);

    /// <summary>
    /// The GUID is copied by value into the call, and the found interface is returned untyped for
    /// the caller to cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void FindInterface(
      [In] uint dwWhere,
      [In] Guid guidInterface,
      [MarshalAs(UnmanagedType.IUnknown)] out object ppiInterface);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void FindGraphItem([In] int lID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiItem);

    /// <summary>
    /// All four arguments are ref, so any values the caller passes in reach native code and may be
    /// replaced on return; uninitialised locals will not compile here.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetAudioFilters(
      [MarshalAs(UnmanagedType.IUnknown)] ref object pAudioConvert,
      [MarshalAs(UnmanagedType.IUnknown)] ref object pLooper,
      [MarshalAs(UnmanagedType.IUnknown)] ref object pMixer,
      ref int pPin);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetOutputPins(
      [MarshalAs(UnmanagedType.IUnknown)] out object ppVPin,
      [MarshalAs(UnmanagedType.IUnknown)] out object ppAPin);

    /// <summary>
    /// Returns a stream object that the caller owns and should release when finished with it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SaveToStream([MarshalAs(UnmanagedType.Interface)] out IStream ppiStream);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void Terminate();

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetAutoShowPreview([In] bool bAutoShow);

    /// <summary>
    /// The out bool is unmarshaled from VARIANT_BOOL, so any nonzero native value reads as true.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetAutoShowPreview(out bool pbAutoShow);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetSoftwareProcessing([In] bool bRenderSW);

    /// <summary>
    /// OLE_HANDLE is a 32-bit int, so this pair carries the window handle as an int rather than a
    /// pointer-sized value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetParentWindowEx(
      [In] [ComAliasName("stdole.OLE_HANDLE")] int hWnd);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetParentWindowEx([ComAliasName("stdole.OLE_HANDLE")] out int hWnd);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void InitWebReport([In] [MarshalAs(UnmanagedType.IUnknown)] object piUnkWebReport);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetLumanateRawDataSupport([In] int CanSupport);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetLumanateRawDataSupport(out int CanSupport);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetFlushDeviceTimes([In] int lFlushTimes);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetStereoPreviewType(uint dwOptions);

    /// <summary>
    /// The options value goes by ref and is read back after the call, so the caller must initialise
    /// it first.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    void GetStereoPreviewType(ref uint pDWOptions);

    [MethodImpl(MethodImplOptions.InternalCall)]
    void SetDiscType([In] short type);
}
