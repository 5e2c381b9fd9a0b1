/*
 * Managed view of the graph builder COM class: creating a VCEGraphBuilderClass with new asks COM
 * for the object registered under the class Guid, and every method is an extern that the runtime
 * forwards through COM interop to that object, so no graph logic runs in managed code. The
 * parameter attributes decide how each value crosses the boundary: [In] values are copied inward
 * only, out values are only read back, and ref values travel both ways. VCEGraphCreateContext is
 * the structure that SetGraphContext copies to the object.
 */
namespace GraphBuilderLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// No method uses PreserveSig, so a failing HRESULT from the COM object arrives as a thrown
    /// exception rather than a return code.
    /// </summary>
    [ComImport, Guid("BE4B3608-5F21-4B2C-AF52-966F97D82D27"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComConversionLoss]
    public class VCEGraphBuilderClass : IVCEGraphBuilder, VCEGraphBuilder
    {
        /// <summary>
        /// The context struct is passed by reference but marked [In], so the object's changes to it
        /// are not copied back; stereomode defaults to 0, a value that is compiled into each
        /// calling site, so changing it means rebuilding the callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetGraphContext([In, ComAliasName("GraphBuilderLib.VCEGraphCreateContext")] ref VCEGraphCreateContext pGraphParam, [In] int mode, [In] int stereomode = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PreviewPanels([In] int start, [In] int stop);
        /// <summary>
        /// Unlike PreviewPanels, this also takes an IUnknown template object and a file name
        /// marshaled as a BSTR, so the managed string is copied into a BSTR for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ProducePanels([In] int start, [In] int stop, [MarshalAs(UnmanagedType.IUnknown)] object piXMLTemplate, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlayGraph();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopGraph();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SeekGraph([In] double pos);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PauseGraph();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BuildAudioEditGraph([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);
        /// <summary>
        /// The scene-detect object comes back as a plain object holding the IUnknown; the caller
        /// casts it to whatever interface it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void BuildSceneDetectGraph([In] double dSensitivity, [In] tagSIZE thumbSize, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkSceneDetect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearGraph();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGraphTime(out double dTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGraphDuration(out double dTime);
        /// <summary>
        /// The two positions are marshaled differently: dStartTime is out only, while dEndTime is
        /// ref, so C# makes the caller assign it first and its value is also sent in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGraphStartEndPos(out double dStartTime, ref double dEndTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void TerminateGraph();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGraphState(out uint pdwState);
        /// <summary>
        /// Both flags are ints with defaults compiled into the caller: a call with only the effect
        /// sends bSeek = 1 and bUpdateOnly = 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddVideoEffect([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect, [In] int bSeek = 1, [In] int bUpdateOnly = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveVideoEffect([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddAudioEffect([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect, [In] int bSeek = 1);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAudioEffect([In, MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateEffect([In, MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdatePanZoomEffect([In, MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateBackground();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlayCue();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlayReview();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProductionData([In, MarshalAs(UnmanagedType.IUnknown)] object pSbdDataUnk);
        /// <summary>
        /// pMpegInfo is a plain address passed by value, so the marshaler copies nothing back; the
        /// caller must supply memory at that address, and pSize comes back as a separate out value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSmartMpegInfo([In] uint dwInterlaceFlags, [In] uint dwInterlaceInfo, [Out] IntPtr pMpegInfo, out int pSize);
        /// <summary>
        /// Frame size is passed by value as a tagSIZE; the estimate comes back through the out
        /// double, not as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EstimateProductionSize([In] bool bInterlaced, [In] uint dwFrameRate, [In] tagSIZE frameSize, [In] uint dwVideoBitRate, [In] uint dwAudioBitRate, [In] bool bVariableBitRate, out double pEstimatedSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanImportDirectly([In, ComAliasName("GraphBuilderLib.VWOUTPUTCONFIGELEMENTS")] ref VWOUTPUTCONFIGELEMENTS pOC, out int pbImport);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CalculateProductionSize([In, ComAliasName("GraphBuilderLib.VWOUTPUTCONFIGELEMENTS")] ref VWOUTPUTCONFIGELEMENTS pOC, out double pEstimatedSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ComputeSlideShowPercentage(out int pSlideShowPercent);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetActiveStartEndPos(double dStartTime, double dEndTime);
        /// <summary>
        /// SetParentWindow takes the window as a ref _RemotableHandle, while SetParentWindowEx
        /// takes it as an int OLE_HANDLE; both feed the same parent window setting from two handle
        /// forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetParentWindow([In, ComAliasName("GraphBuilderLib.wireHWND")] ref _RemotableHandle hWnd);
        /// <summary>
        /// hWnd is an IntPtr by value, so the handle is written to the address the caller passes;
        /// GetParentWindowEx hands the value back through an out int instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetParentWindow([Out, ComAliasName("GraphBuilderLib.wireHWND")] IntPtr hWnd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ResizePreviewWindow([In] ref tagRECT pRect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetVideoMixer([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioFilterOut([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);
        /// <summary>
        /// The interface Guid is passed as a 16-byte struct by value; the found interface comes
        /// back as an object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindInterface([In] uint dwWhere, [In] Guid guidInterface, [MarshalAs(UnmanagedType.IUnknown)] out object ppiInterface);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindGraphItem([In] int lID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiItem);
        /// <summary>
        /// All four are ref, so C# requires each to be assigned before the call, even if only to
        /// null, and whatever the object stores in them comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioFilters([MarshalAs(UnmanagedType.IUnknown)] ref object pAudioConvert, [MarshalAs(UnmanagedType.IUnknown)] ref object pLooper, [MarshalAs(UnmanagedType.IUnknown)] ref object pMixer, ref int pPin);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetOutputPins([MarshalAs(UnmanagedType.IUnknown)] out object ppVPin, [MarshalAs(UnmanagedType.IUnknown)] out object ppAPin);
        /// <summary>
        /// The stream comes back as an IStream reference through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveToStream([MarshalAs(UnmanagedType.Interface)] out IStream ppiStream);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Terminate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetAutoShowPreview([In] bool bAutoShow);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAutoShowPreview(out bool pbAutoShow);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSoftwareProcessing([In] bool bRenderSW);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetParentWindowEx([In, ComAliasName("stdole.OLE_HANDLE")] int hWnd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetParentWindowEx([ComAliasName("stdole.OLE_HANDLE")] out int hWnd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InitWebReport([In, MarshalAs(UnmanagedType.IUnknown)] object piUnkWebReport);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLumanateRawDataSupport([In] int CanSupport);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLumanateRawDataSupport(out int CanSupport);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFlushDeviceTimes([In] int lFlushTimes);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetStereoPreviewType(uint dwOptions);
        /// <summary>
        /// This builder takes the options by ref, so the caller must initialize them;
        /// VCEGraphManagerClass.GetStereoPreviewType uses out instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetStereoPreviewType(ref uint pDWOptions);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDiscType([In] short type);
    }

    /// <summary>
    /// Laid out in field order with packing up to 8 bytes, so each field sits at its natural
    /// alignment, up to 8 bytes; the layout the object reads depends on keeping this order and
    /// packing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct VCEGraphCreateContext
    {
        /// <summary>
        /// Nothing here fills in nSize; it is an ordinary field the caller sets.
        /// </summary>
        public uint nSize;
        public tagSIZE videoSize;
        public uint dwFrameRate;
        public int nAudioChannel;
        public uint dAudioSampleRate;
        public int nBitsPerSample;
        public int nAudioChunkSize;
        /// <summary>
        /// Marshaled as a BSTR, so the string is copied into a BSTR allocation for the duration of
        /// the call.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bstrAudioFile;
    }
}
