/*
 * Declares the managed bindings for a native COM graph manager. It has one interface the caller
 * invokes, one callback interface the native side calls back through, and a delegate shaped like
 * each callback method. None of the methods has a managed body: the runtime supplies each one,
 * forwards the call to the native object, and marshals every argument as its attributes direct.
 * Shared state, such as the current production, graph and playback position, lives in the native
 * object, not here. Callbacks arrive on IVCEGraphManagerEvents, and the delegates let managed
 * handlers take the same arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace GraphBuilderLib
{
	/// <summary>
	/// With ComImport and InterfaceIsIUnknown, the runtime binds each method by its vtable slot in
	/// declaration order. Reordering, inserting or removing a member shifts every later slot, so
	/// calls land on the wrong native method.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("3B75162E-E590-4D2C-AC34-09FDE5C0F2BA")]
	[TypeLibType(TypeLibTypeFlags.FDual)]
	public interface IVCEGraphManagerEvents
	{
		/// <summary>
		/// A DispId names the method only for IDispatch-style calls. Vtable calls ignore it, but
		/// the seven ids here must stay paired with the same methods for dispatch callers to reach
		/// them.
		/// </summary>
		[DispId(1610678272)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyGraphState([In] uint dwGraphType, [In] uint dwGraphState);

		[DispId(1610678273)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyGraphPosition([In] uint dwGraphType, [In] double dblPos);

		/// <summary>
		/// lMsg picks a message, and lParam1 and lParam2 carry its two arguments. All three are
		/// signed 32-bit values, unlike the unsigned dwGraphType.
		/// </summary>
		[DispId(1610678274)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyMsg([In] uint dwGraphType, [In] int lMsg, [In] int lParam1, [In] int lParam2);

		[DispId(1610678275)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyGraphEvent([In] uint dwGraphType, [In] int lEvent, [In] int lParam1, [In] int lParam2);

		/// <summary>
		/// This method and NotifyPlaybackError take no dwGraphType, so a handler cannot tell from
		/// the arguments which graph finished or failed.
		/// </summary>
		[DispId(1610678276)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyPlaybackComplete();

		[DispId(1610678277)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyPlaybackError(int lErrorCode);

		[DispId(1610678278)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NotifyDiskSpace([In] uint dwGraphType, [In] double dblRemainingSpace);
	}
	/// <summary>
	/// This interface has no DispIds and no FDual flag, so only vtable order binds it. Because
	/// PreserveSig is not set, a failing HRESULT from any method surfaces as an exception in the
	/// caller instead of a return code.
	/// </summary>
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("1C8E08C5-578A-4FAC-82F4-FEECC4CD8AE6")]
	[ComConversionLoss]
	public interface IVCEGraphManager
	{
		/// <summary>
		/// Int parameters with 0 or 1 defaults act as Win32 BOOL flags. C# compiles default values
		/// into each call site, so changing a default here only takes effect once callers are
		/// rebuilt.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Preview([In] int bAsync = 0);

		/// <summary>
		/// The managed string is copied into a BSTR for the duration of the call and freed
		/// afterwards. A null string passes a null BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Produce([In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

		/// <summary>
		/// Each out object receives a runtime callable wrapper around the returned IUnknown. The
		/// caller casts it to the interface it needs, which triggers a QueryInterface.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ProduceEx([MarshalAs(UnmanagedType.IUnknown)] out object ppVPin, [MarshalAs(UnmanagedType.IUnknown)] out object ppAPin);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BuildAudioEditGraph([In][MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

		/// <summary>
		/// Like PreviewPanels, ProducePanels takes its range as two signed ints, with lStart first
		/// and lEnd second.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PreviewPanels([In] int lStart, [In] int lEnd, [In] int bAsync = 0);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ProducePanels([In] int lStart, [In] int lEnd, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ClearGraph();

		/// <summary>
		/// Read and write the same pair, a mode number and an IUnknown, so a value read with
		/// GetGraphContext can be handed back unchanged to SetGraphContext.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetGraphContext(out int nMode, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkTmpl);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetGraphContext([In] int nMode, [In][MarshalAs(UnmanagedType.IUnknown)] object piUnkTmpl);

		/// <summary>
		/// Start and end are doubles, and GetGraphStartEndPos returns them in the same order
		/// through two out parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetGraphStartEndPos([In] double dStartTime, [In] double dEndTime);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetGraphStartEndPos(out double pdStartTime, out double pdEndTime);

		/// <summary>
		/// The window handle is passed by reference as a struct. SetParentWindowEx and
		/// GetParentWindowEx carry a handle as a plain int instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetParentWindow([In][ComAliasName("GraphBuilderLib.wireHWND")] ref _RemotableHandle hWnd);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetParentWindow([Out][ComAliasName("GraphBuilderLib.wireHWND")] nint hWnd);

		/// <summary>
		/// Passing tagRECT by ref gives the native side a pointer to the caller's struct, not a
		/// copy.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ResizePreviewWindow([In] ref tagRECT pRect);

		/// <summary>
		/// bBuildGraph defaults to 1. A call with only the production string therefore passes 1 as
		/// its second argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void LoadProduction([In][MarshalAs(UnmanagedType.BStr)] string bsProduction, [In] int bBuildGraph = 1);

		/// <summary>
		/// Calling NewProduction() with no arguments passes 4, 3 and 0: a 4:3 aspect ratio with the
		/// 3D flag off.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void NewProduction([In] int iAspectRatioWidth = 4, [In] int iAspectRatioHeight = 3, [In] int bIs3DProduction = 0);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetProductionData([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

		/// <summary>
		/// DetachProductionData and GetProductionData have the same shape, one out IUnknown each,
		/// and both come back as a wrapper object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DetachProductionData([MarshalAs(UnmanagedType.IUnknown)] out object pVal);

		/// <summary>
		/// Both trailing flags default to 0. SetProduction(p) therefore sends 0 for the
		/// notification flag and 0 for the terminate flag.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetProduction([In][MarshalAs(UnmanagedType.IUnknown)] object piUnkProd, [In] int bSendOnOpenedNotification = 0, [In] int bHandleTerminate = 0);

		/// <summary>
		/// DrillDown takes an object in and returns production data, while DrillUp returns
		/// production data with no input. IsDrilledDown reports the current level as a bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DrillDown([In][MarshalAs(UnmanagedType.IUnknown)] object piUnkObj, [MarshalAs(UnmanagedType.IUnknown)] out object pUnkProdData);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void DrillUp([MarshalAs(UnmanagedType.IUnknown)] out object pUnkProdData);

		/// <summary>
		/// A bool out parameter is marshalled as a 4-byte Win32 BOOL, where any nonzero native
		/// value reads as true.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void IsDrilledDown(out bool pbVal);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SeekToSelection([In] uint dwOptions, [In][MarshalAs(UnmanagedType.IUnknown)] object piUnkSelection);

		/// <summary>
		/// dwOptions is an unsigned bit field passed through as is. The position is a double, as
		/// returned by GetGraphTime.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Seek([In] uint dwOptions, [In] double dblPos);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Terminate();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddVideoEffect([In][MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveVideoEffect([In][MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddAudioEffect([In][MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveAudioEffect([In][MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void UpdateEffect([In][MarshalAs(UnmanagedType.IUnknown)] object piUnkEffect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PlayGraph();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void StopGraph();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PauseGraph();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PlayCue();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void PlayReview();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetGraphTime(out double pdTime);

		/// <summary>
		/// The state is an unsigned value. It is the same type that NotifyGraphState delivers as
		/// dwGraphState.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetGraphState(out uint dwGraphState);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetGraphDuration(out double dTime);

		/// <summary>
		/// tagSIZE is passed by value. The two bool parameters marshal as 4-byte BOOLs, and the
		/// estimate comes back through the trailing out double, not as a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EstimateProductionSize([In] bool bInterlaced, [In] uint dwFrameRate, [In] tagSIZE frameSize, [In] uint dwVideoBitRate, [In] uint dwAudioBitRate, [In] bool bVariableBitRate, out double pEstimatedSize);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetSmartMpegInfo([In] uint dwInterlaceFlags, [In] uint dwInterlaceInfo, [Out] nint pMpegInfo, out int pSize);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ComputeSlideShowPercentage(out int pSlideShowPercent);

		/// <summary>
		/// All four arguments are ref, so each carries the caller's current value in and may be
		/// replaced on return.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetAudioFilters([MarshalAs(UnmanagedType.IUnknown)] ref object pAudioConvert, [MarshalAs(UnmanagedType.IUnknown)] ref object pLooper, [MarshalAs(UnmanagedType.IUnknown)] ref object pMixer, ref int pPin);

		/// <summary>
		/// The VARIANT result is converted to the matching managed type. A VARIANT holding a
		/// SAFEARRAY of bytes arrives as byte[].
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetThumbnail([In] long rtFrameTime, [In] tagSIZE sizeThumbnail, [Out][MarshalAs(UnmanagedType.Struct)] out object vtByteSafeArray);

		/// <summary>
		/// The Guid is a 16-byte struct passed by value. The found interface returns as a wrapper
		/// object that may need a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void FindInterface([In] uint dwWhere, [In] Guid guidInterface, [MarshalAs(UnmanagedType.IUnknown)] out object ppiInterface);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetVideoMixer([MarshalAs(UnmanagedType.IUnknown)] out object ppiUnk);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void FindGraphItem([In] int lID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiItem);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ExtractThumbnail([In] double dPosition, [In] tagSIZE szOutput, [Out] nint ppBuffer, [In] int bCurrentPosition = 0);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void ExtractThumbnailSmart([In] double dPosition, [In] tagSIZE szOutput, [Out] nint ppBuffer);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetAutoShowPreview([In] bool bAutoShow);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetAutoShowPreview(out bool pbAutoShow);

		/// <summary>
		/// dSensitivity and thumbSize go in, and the scene-detect object comes back as a wrapper
		/// through the out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void BuildSceneDetectGraph([In] double dSensitivity, [In] tagSIZE thumbSize, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkSceneDetect);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetSoftwareProcessing([In] bool bRenderSW);

		/// <summary>
		/// This is the only method with a non-void return. The runtime maps the native out-retval
		/// parameter to the int returned, and a failing HRESULT still throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		int GetGraphType();

		/// <summary>
		/// The handle travels as a 32-bit int. GetParentWindowEx returns it in the same form.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetParentWindowEx([In][ComAliasName("stdole.OLE_HANDLE")] int hWnd);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetParentWindowEx([ComAliasName("stdole.OLE_HANDLE")] out int hWnd);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void EnableGraphBuilding([In] bool bEnable);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void InitWebReport([In][MarshalAs(UnmanagedType.IUnknown)] object piUnkWebReport);

		/// <summary>
		/// Calling SetDiskSpaceChecking(1) passes -1 for both the wait time and the stop threshold.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetDiskSpaceChecking([In] int bEnable, [In] int lWaitTime = -1, [In] double dStopThresohld = -1);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetLumanateRawDataSupport([In] int CanSupport);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetLumanateRawDataSupport(out int CanSupport);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetFlushDeviceTimes([In] int lFlushTimes);

		/// <summary>
		/// The stereo options and the preview type each have a set and get pair exchanging a uint,
		/// so a value read can be written back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetStereoOptions([In] uint dwOptions);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetStereoOptions(out uint pDWOptions);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetStereoPreviewType([In] uint dwOptions);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetStereoPreviewType(out uint pDWOptions);
	}
	/// <summary>
	/// Each of the seven delegates repeats the parameter list of the IVCEGraphManagerEvents method
	/// with the same suffix. ComVisible(false) keeps the delegates out of COM exposure.
	/// </summary>
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler([In] uint dwGraphType, [In] double dblRemainingSpace);
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyGraphEventEventHandler([In] uint dwGraphType, [In] int lEvent, [In] int lParam1, [In] int lParam2);
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyGraphPositionEventHandler([In] uint dwGraphType, [In] double dblPos);
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyGraphStateEventHandler([In] uint dwGraphType, [In] uint dwGraphState);
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyMsgEventHandler([In] uint dwGraphType, [In] int lMsg, [In] int lParam1, [In] int lParam2);
	/// <summary>
	/// NotifyPlaybackComplete takes no arguments, so this delegate has an empty parameter list.
	/// </summary>
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler();
	/// <summary>
	/// lErrorCode has no In attribute, matching the sink method. As a by-value int it is passed in
	/// either way.
	/// </summary>
	[ComVisible(false)]
	public delegate void IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler(int lErrorCode);
}
