/*
 * Managed view of the graph manager COM class, which both takes commands and raises events. Every
 * method is an extern that the runtime forwards through COM interop to the object created from the
 * class Guid. The seven events are extern too, so adding or removing a handler goes through the
 * event provider named on IVCEGraphManagerEvents_Event, which hooks the delegate to the object's
 * IVCEGraphManagerEvents callbacks; handlers run when the COM object calls back, not from managed
 * code here. It works at the level of whole productions: loading or creating them, drilling in and
 * out, seeking with option flags, extracting thumbnails and checking disk space.
 */
namespace GraphBuilderLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    [ComImport()]
    [ComConversionLoss()]
    [Guid("081A9BE9-BE22-4EB2-AB25-0BC1628A2DDE")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("GraphBuilderLib.IVCEGraphManagerEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class VCEGraphManagerClass : IVCEGraphManager, VCEGraphManager, IVCEGraphManagerEvents_Event
    {
        
        /// <summary>
        /// bAsync is an int defaulting to 0, a value compiled into each calling site; callers pass
        /// a nonzero value to ask for the asynchronous form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void Preview([In()] int bAsync = 0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void Produce([In()] [MarshalAs(UnmanagedType.BStr)] string bsFileName);

        /// <summary>
        /// Instead of a file name, this hands back the video and audio pins as two out objects, the
        /// same shape as VCEGraphBuilderClass.GetOutputPins.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ProduceEx([MarshalAs(UnmanagedType.IUnknown)] out object ppVPin, [MarshalAs(UnmanagedType.IUnknown)] out object ppAPin);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void BuildAudioEditGraph([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

        /// <summary>
        /// Takes lStart and lEnd plus an async flag defaulting to 0, where the builder's
        /// PreviewPanels has only start and stop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void PreviewPanels([In()] int lStart, [In()] int lEnd, [In()] int bAsync = 0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ProducePanels([In()] int lStart, [In()] int lEnd, [In()] [MarshalAs(UnmanagedType.BStr)] string bsFileName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ClearGraph();

        /// <summary>
        /// The context here is a mode number and an IUnknown template, not the
        /// VCEGraphCreateContext struct the builder uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetGraphContext(out int nMode, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkTmpl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetGraphContext([In()] int nMode, [In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkTmpl);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetGraphStartEndPos([In()] double dStartTime, [In()] double dEndTime);

        /// <summary>
        /// Both positions are out here, so unlike the builder's version the caller need not
        /// initialize the end time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetGraphStartEndPos(out double pdStartTime, out double pdEndTime);

        /// <summary>
        /// SetParentWindow and SetParentWindowEx take the same window in two handle forms: a ref
        /// _RemotableHandle here, an int OLE_HANDLE in the Ex form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetParentWindow([In()] [ComAliasName("GraphBuilderLib.wireHWND")] ref GraphBuilderLib._RemotableHandle hWnd);

        /// <summary>
        /// hWnd is an IntPtr by value: the handle is written to the address the caller supplies,
        /// and GetParentWindowEx returns it through an out int instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetParentWindow([Out()] [ComAliasName("GraphBuilderLib.wireHWND")] IntPtr hWnd);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ResizePreviewWindow([In()] ref GraphBuilderLib.tagRECT pRect);

        /// <summary>
        /// The production is passed as a BSTR; bBuildGraph defaults to 1, so a call with only the
        /// production also asks for the graph to be built.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void LoadProduction([In()] [MarshalAs(UnmanagedType.BStr)] string bsProduction, [In()] int bBuildGraph = 1);

        /// <summary>
        /// Aspect ratio is given as two ints with a default of 4 by 3; a 16:9 production passes 16
        /// and 9, and bIs3DProduction defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void NewProduction([In()] int iAspectRatioWidth = 4, [In()] int iAspectRatioHeight = 3, [In()] int bIs3DProduction = 0);

        /// <summary>
        /// GetProductionData and DetachProductionData both return the data as an IUnknown held in
        /// an object; the caller casts it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetProductionData([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void DetachProductionData([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

        /// <summary>
        /// Both flags default to 0, so a caller that passes only the production sends 0 for the
        /// opened notification and 0 for terminate handling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetProduction([In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkProd, [In()] int bSendOnOpenedNotification = 0, [In()] int bHandleTerminate = 0);

        /// <summary>
        /// Takes the object to drill into and returns production data through an out object;
        /// DrillUp returns production data the same way, and IsDrilledDown reports the state as a
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void DrillDown([In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkObj, [MarshalAs(UnmanagedType.IUnknown)] out object pUnkProdData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void DrillUp([MarshalAs(UnmanagedType.IUnknown)] out object pUnkProdData);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void IsDrilledDown(out bool pbVal);

        /// <summary>
        /// dwOptions is a raw flag word passed as given; both seek methods share it, one with a
        /// selection object and one with a position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SeekToSelection([In()] uint dwOptions, [In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkSelection);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void Seek([In()] uint dwOptions, [In()] double dblPos);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void Terminate();

        /// <summary>
        /// Unlike the builder's AddVideoEffect, this takes no seek or update-only flags.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void AddVideoEffect([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void RemoveVideoEffect([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void AddAudioEffect([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void RemoveAudioEffect([In()] [MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void UpdateEffect([In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void PlayGraph();

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void StopGraph();

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void PauseGraph();

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void PlayCue();

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void PlayReview();

        /// <summary>
        /// Time, state and duration each come back through an out parameter rather than as a return
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetGraphTime(out double pdTime);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetGraphState(out uint dwGraphState);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetGraphDuration(out double dTime);

        /// <summary>
        /// Frame size is a tagSIZE by value and the estimate comes back through the out double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void EstimateProductionSize([In()] bool bInterlaced, [In()] uint dwFrameRate, [In()] GraphBuilderLib.tagSIZE frameSize, [In()] uint dwVideoBitRate, [In()] uint dwAudioBitRate, [In()] bool bVariableBitRate, out double pEstimatedSize);

        /// <summary>
        /// pMpegInfo is an address passed by value, so nothing is copied back; the caller must
        /// supply the memory, and pSize returns separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetSmartMpegInfo([In()] uint dwInterlaceFlags, [In()] uint dwInterlaceInfo, [Out()] IntPtr pMpegInfo, out int pSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ComputeSlideShowPercentage(out int pSlideShowPercent);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetAudioFilters([MarshalAs(UnmanagedType.IUnknown)] ref object pAudioConvert, [MarshalAs(UnmanagedType.IUnknown)] ref object pLooper, [MarshalAs(UnmanagedType.IUnknown)] ref object pMixer, ref int pPin);

        /// <summary>
        /// The frame time is a 64-bit integer, while ExtractThumbnail takes a double position; the
        /// result is marshaled as a VARIANT, so the object is whatever the variant holds, and a
        /// SAFEARRAY of bytes arrives as a byte array.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetThumbnail([In()] long rtFrameTime, [In()] GraphBuilderLib.tagSIZE sizeThumbnail, [MarshalAs(UnmanagedType.Struct)] out object vtByteSafeArray);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void FindInterface([In()] uint dwWhere, [In()] Guid guidInterface, [MarshalAs(UnmanagedType.IUnknown)] out object ppiInterface);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetVideoMixer([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void FindGraphItem([In()] int lID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiItem);

        /// <summary>
        /// ppBuffer is an address passed by value and written through by the object;
        /// bCurrentPosition defaults to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ExtractThumbnail([In()] double dPosition, [In()] GraphBuilderLib.tagSIZE szOutput, [Out()] IntPtr ppBuffer, [In()] int bCurrentPosition = 0);

        /// <summary>
        /// Same inputs as ExtractThumbnail without the current-position flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void ExtractThumbnailSmart([In()] double dPosition, [In()] GraphBuilderLib.tagSIZE szOutput, [Out()] IntPtr ppBuffer);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetAutoShowPreview([In()] bool bAutoShow);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetAutoShowPreview(out bool pbAutoShow);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void BuildSceneDetectGraph([In()] double dSensitivity, [In()] GraphBuilderLib.tagSIZE thumbSize, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkSceneDetect);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetSoftwareProcessing([In()] bool bRenderSW);

        /// <summary>
        /// The only method here that returns its value directly instead of through an out
        /// parameter; a failing HRESULT still throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern int GetGraphType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetParentWindowEx([In()] [ComAliasName("stdole.OLE_HANDLE")] int hWnd);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetParentWindowEx([ComAliasName("stdole.OLE_HANDLE")] out int hWnd);

        /// <summary>
        /// bEnable is marshaled from a managed bool, not passed as an int flag like most switches
        /// here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void EnableGraphBuilding([In()] bool bEnable);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void InitWebReport([In()] [MarshalAs(UnmanagedType.IUnknown)] object piUnkWebReport);

        /// <summary>
        /// Both optional values default to -1, so a call with only bEnable sends -1 for the wait
        /// time and -1.0 for the threshold; what -1 means is up to the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetDiskSpaceChecking([In()] int bEnable, [In()] int lWaitTime = -1, [In()] double dStopThresohld = -1D);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetLumanateRawDataSupport([In()] int CanSupport);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetLumanateRawDataSupport(out int CanSupport);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetFlushDeviceTimes([In()] int lFlushTimes);

        /// <summary>
        /// The stereo options and the stereo preview type are two separate settings, each with its
        /// own set and get pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetStereoOptions([In()] uint dwOptions);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetStereoOptions(out uint pDWOptions);

        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void SetStereoPreviewType([In()] uint dwOptions);

        /// <summary>
        /// Returns through out, where the builder's GetStereoPreviewType uses ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern void GetStereoPreviewType(out uint pDWOptions);

        /// <summary>
        /// Each event accessor is extern, so adding a handler connects it through the event
        /// provider and removing it disconnects it; a handler left attached keeps receiving
        /// callbacks.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyGraphStateEventHandler NotifyGraphState;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyGraphPositionEventHandler NotifyGraphPosition;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyMsgEventHandler NotifyMsg;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyGraphEventEventHandler NotifyGraphEvent;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler NotifyPlaybackComplete;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler NotifyPlaybackError;

        /// <summary>
        /// Like the other six, this event is raised only when the COM object calls back through
        /// IVCEGraphManagerEvents.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall)]
        virtual public extern event IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler NotifyDiskSpace;
    }
}
