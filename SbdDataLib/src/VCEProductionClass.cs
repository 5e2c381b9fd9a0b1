/*
 * Wraps a native COM production object so managed code can call it through a runtime-callable
 * wrapper. Constructing VCEProductionClass asks COM to create the coclass with the GUID above.
 * Every method is an extern InternalCall whose body the runtime supplies by forwarding the call to
 * the matching method of one of the implemented interfaces. None of them sets PreserveSig, so a
 * failure HRESULT becomes a COMException, and results come back through out or ref parameters.
 * Data crosses as BSTR strings, VARIANTs that can hold arrays, IUnknown pointers wrapped as
 * managed objects, and pointers to ints, doubles, bytes and structs that the caller owns.
 */
namespace SbdDataLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComConversionLoss, Guid("A4F79CDC-20DA-4A52-9BF6-C7787C667965"), ComSourceInterfaces("SbdDataLib.IVCEProductionDataEvents\0\0")]
    public partial class VCEProductionClass : IVCEProductionData, VCEProduction, IVCEProductionDataEvents_Event, IEditData, IMarker
    {
        /// <summary>
        /// The path is marshaled as a BSTR that exists only for the duration of the call, and a
        /// null string arrives as a null BSTR rather than an empty one. nStart is passed by value,
        /// so the caller's variable never changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadProduction([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] int nStart);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadFinished(int nVersion);
        /// <summary>
        /// The HRESULT travels as a uint, so failure codes with the high bit set keep their bit
        /// pattern without going negative. For example, E_FAIL (0x80004005) is 2147500037 as a
        /// uint, which is larger than int.MaxValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadFailed(uint hres);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveProduction();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveAsProduction([MarshalAs(UnmanagedType.BStr), In] string bsFileName);
        /// <summary>
        /// The state comes back through an out uint rather than a return value, so the caller must
        /// declare a uint variable to receive it. A failure HRESULT throws before that variable is
        /// assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty(out uint dirty);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearDirty();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CloseProduction();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void NewProduction();
        /// <summary>
        /// The returned BSTR is copied into a new managed string and the native string is then
        /// freed by the marshaler, so the caller holds only the managed copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetProductionName([MarshalAs(UnmanagedType.BStr)] out string pFileName);
        /// <summary>
        /// The settings struct is passed by reference, so native code receives a pointer to it. The
        /// [In] attribute limits marshaling to the inbound direction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetProductionHeader([ComAliasName("SbdDataLib.SBDSettings"), In] ref SBDSettings headerData);
        /// <summary>
        /// pMDataList is a reference to a MetaDataObjectInfo, and numInfos travels separately as
        /// the number of entries the native side is told about.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMetaDataList([ComAliasName("SbdDataLib.MetaDataObjectInfo"), In] ref MetaDataObjectInfo pMDataList, [In] int numInfos);
        /// <summary>
        /// Reports through an out int named maxPanel. Unlike GetNumberOfPanels, it needs no
        /// initialized variable from the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsLoadFinished(out int maxPanel);
        /// <summary>
        /// Because the count is a ref parameter, C# definite-assignment rules make the caller
        /// initialize the variable before the call. The native side receives a pointer it can both
        /// read and write.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfPanels(ref int numberOfPanels);
        /// <summary>
        /// lPanelID is a blittable int passed by reference, so native code gets the address of the
        /// caller's int. Passing ref ids[0] for an array {3, 5} with len 2 hands over a pointer to
        /// the first of those two ints. bCalledByTransTheme defaults to 0 when omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeletePanels([In] ref int lPanelID, [In] int len, [In] int bCalledByTransTheme = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeletePanel([In] int lPanel);
        /// <summary>
        /// Uses the same first-element-plus-count shape as DeletePanels for the IDs. The file
        /// string comes back as a BSTR that is converted into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyPanels([In] ref int lPanelID, [In] int len, [MarshalAs(UnmanagedType.BStr)] out string file);
        /// <summary>
        /// Takes the IDs in the same first-element-plus-count form as CopyPanels, but the caller
        /// supplies the target file name instead of receiving one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyPanelsToFile([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] ref int lPanelID, [In] int len);
        /// <summary>
        /// varArray is an out VARIANT. If native code returns a SAFEARRAY inside it, the marshaler
        /// converts it to a managed System.Array, so callers should check the runtime type and null
        /// before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PastePanels([In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        /// <summary>
        /// Returns three separate counts in one call through out parameters. All three are assigned
        /// only if the call succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetClipboardNoOfObjs(out int lGroupsCnt, out int lPanelsCnt, out int lTransitionsCnt);
        /// <summary>
        /// bThumb is a raw IntPtr passed by value, so the caller must supply memory that native
        /// code can write into. The marshaler allocates nothing for it. piUnk comes back as a
        /// wrapper around a COM IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPanelThumbnail([In] int nPanel, [In] int flg, [Out] IntPtr bThumb, out int objID, [MarshalAs(UnmanagedType.IUnknown)] out object piUnk);
        /// <summary>
        /// nPanelIx is an input index, while transNumber and objID are both outputs filled by the
        /// native call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTransitionProps([In] int nPanelIx, out int transNumber, out int objID);
        /// <summary>
        /// The IUnknown pointer is wrapped in a runtime-callable wrapper typed as object. Callers
        /// cast it to whichever COM interface they need, and the runtime performs a QueryInterface
        /// for that cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetProductionObj([MarshalAs(UnmanagedType.IUnknown)] out object ppiProdObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UndoLast();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RedoLast();
        /// <summary>
        /// Yields two results through out parameters: a flag and a BSTR converted to a managed
        /// string. CanRedo below has the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanUndo(out bool pbCanUndo, [MarshalAs(UnmanagedType.BStr)] out string pbstrUndo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CanRedo(out bool pbCanRedo, [MarshalAs(UnmanagedType.BStr)] out string pbstrRedo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartUndoRedoBlock();
        /// <summary>
        /// Takes a single bool, bCommit, and returns nothing, so the only failure signal is a
        /// thrown COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EndUndoRedoBlock([In] bool bCommit);
        /// <summary>
        /// The unit is passed as an IUnknown. The managed object is marshaled to a COM interface
        /// pointer for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DoUndoRedoUnit([MarshalAs(UnmanagedType.IUnknown), In] object pUnit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableUndo([In] bool bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearUndoRedo();
        /// <summary>
        /// startPanel and endPanel bound the panel range, and bUseProtocol is a flag. The file-name
        /// list comes back inside an out VARIANT, which becomes a managed array when it holds a
        /// SAFEARRAY.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSourceFileNames([In] int startPanel, [In] int endPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object pFileNameList);
        /// <summary>
        /// Takes the same range and protocol flag as GetSourceFileNames and returns its list
        /// through an out VARIANT in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMissingSourceFileNames([In] int startPanel, [In] int endPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object pFileNameList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMissingNoiseFilterObject([MarshalAs(UnmanagedType.Struct)] out object varData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InvalidateThumbForMissingFiles();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InvalidateThumbForNonEditableFiles();
        /// <summary>
        /// Both lists are VARIANTs passed by reference but marked only [In]. Because object is not
        /// blittable, the marshaler copies them in and copies no changes back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceSourceFileNames([In, MarshalAs(UnmanagedType.Struct)] ref object pOldFileNameList, [In, MarshalAs(UnmanagedType.Struct)] ref object pNewFileNameList);
        /// <summary>
        /// Takes a start and end panel and returns the list it produces in an out VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEmptyPanels([In] int startPanel, [In] int endPanel, [MarshalAs(UnmanagedType.Struct)] out object pInvalidPanelList);
        /// <summary>
        /// pFileNameList is an [In] by-ref VARIANT. nPanel and max are plain ints passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddAudioFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In] int nPanel, [In] int max);
        /// <summary>
        /// Accepts a file-name list VARIANT plus a start panel and a protocol flag. It reports its
        /// result through varArray, an out VARIANT that must be type-checked before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSourceFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In] int startPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        /// <summary>
        /// The file-name, source-type and left-eye-first lists are three separate [In] by-ref
        /// VARIANTs. The caller passes them together with the same startPanel and bUseProtocol that
        /// AddSourceFiles takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add3DSourceFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In, MarshalAs(UnmanagedType.Struct)] ref object pSourceTypeList, [In, MarshalAs(UnmanagedType.Struct)] ref object pLeftEyeFirstFlagList, [In] int startPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProductionFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        /// <summary>
        /// ipNode is marshaled as a COM interface pointer for IXMLDOMNode rather than as a bare
        /// IUnknown, so a managed caller must pass an object that implements that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddXMLNode([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipNode, [In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Terminate();
        /// <summary>
        /// Passes the duration as a double by value. SetDefaultEffectDuration and
        /// GetDefaultEffectDuration below use the same double form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDefaultStillDuration([In] double dDuration);
        /// <summary>
        /// piCPSLibrary is passed as a bare IUnknown, and varLibItems is an [In] by-ref VARIANT.
        /// Output arrives in varArray, as with the other Add methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddRxLibItems([In, MarshalAs(UnmanagedType.Struct)] ref object varLibItems, [In] int startPanel, [In, MarshalAs(UnmanagedType.IUnknown)] object piCPSLibrary, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add3DRxLibItems([In, MarshalAs(UnmanagedType.Struct)] ref object varFormat, [In, MarshalAs(UnmanagedType.Struct)] ref object varLeftFirst, [In, MarshalAs(UnmanagedType.Struct)] ref object varLibItems, [In] int startPanel, [In, MarshalAs(UnmanagedType.IUnknown)] object piCPSLibrary, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutEditableState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEditableState(out bool pVal);
        /// <summary>
        /// Has no out parameter, and PreserveSig is off. The runtime turns a failure HRESULT into
        /// an exception and discards any success code, so managed callers see only whether the call
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsPanelEmpty([In] int nPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPanelBaseObject([In] int nPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioObject([In] uint dwType, [In] int lPanelIndex, [In] int lObjID, [MarshalAs(UnmanagedType.IUnknown)] out object pAudioObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectByID([In] int lObjID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiObj);
        /// <summary>
        /// Takes the XML node as a bare IUnknown, unlike AddXMLNode, which types it as IXMLDOMNode.
        /// Any COM object can be passed here without an interface cast on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void LoadProductionFromXML([MarshalAs(UnmanagedType.IUnknown), In] object piXMLNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SaveProductionToXML([MarshalAs(UnmanagedType.IUnknown), In] object piXMLNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSubProduction([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [MarshalAs(UnmanagedType.IUnknown)] out object ppiSubProd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSubProduction([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [MarshalAs(UnmanagedType.IUnknown), In] object piSubProd);
        /// <summary>
        /// Maps a time offset given as a double to a panel number returned through an out int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPanelAt([In] double dOffset, out int plPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsVOB(out bool bIsVOB);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextPanel([In] int nCurrentPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pNextObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevPanel([In] int nCurrentPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pPrevObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsProductionEmpty(out bool pbIsEmpty);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetDefaultEffectDuration([In] double dDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetDefaultEffectDuration(out double pdDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void IsFileInProduction([MarshalAs(UnmanagedType.BStr), In] string bstrFile, out bool bIndeed);
        /// <summary>
        /// hParentWnd is a _RemotableHandle struct passed by reference under the wireHWND alias, so
        /// the caller must build that struct instead of passing an IntPtr window handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceTransition([In] int lPanel, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] double dblDuration, [ComAliasName("SbdDataLib.wireHWND"), In] ref _RemotableHandle hParentWnd);
        /// <summary>
        /// pdblDurations is marked [In, Out] and passed by reference. Native code can both read and
        /// overwrite the caller's double, and lCount travels alongside it as the count.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveAllTransitions([In, Out] ref double pdblDurations, [In] int lCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void HasTivo(out bool bHasTivo);
        /// <summary>
        /// pThumb is a reference to a byte, so native code receives the address of the caller's
        /// first thumbnail byte, and lSize gives the length. Passing ref thumb[0] for a 4096-byte
        /// array with lSize 4096 hands over the whole buffer without copying.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendEffect([In] int nPanel, [In] int lLayer, [In] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// Matches AppendEffect but adds dStartOffset. That parameter lacks the [In] attribute, but
        /// it is passed by value, so marshaling is still inbound only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddEffect([In] int nPanel, [In] int lLayer, [In] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceEffect([In] int nPanel, [In] int lLayer, [In] int lOldEffectID, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteEffect([In] int nPanel, [In] int lLayer, [In] int effectID);
        /// <summary>
        /// This production-level variant takes the same layer, type, params and thumbnail arguments
        /// as AppendEffect but has no panel argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendProductionEffect([In] int lLayer, [In] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProductionEffect([In] int lLayer, [In] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceProductionEffect([In] int lLayer, [In] int lOldEffectID, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteProductionEffect([In] int lLayer, [In] int effectID);
        /// <summary>
        /// The colour travels as a single uint by value. The new object comes back as an IUnknown
        /// wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSolidColor([In] int nPanel, [In] uint nColorRef, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// dInPoint and dOutPoint are doubles passed by value alongside the file name.
        /// bUseNativeAudio is a flag, and the created object is returned through piReturn.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSourceFile([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] double dInPoint, [In] double dOutPoint, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add3DSourceFile([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_3DSOURCE_TYPE e3DSourceType, [In] bool bLeftEyeFirst, [In] double dInPoint, [In] double dOutPoint, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// hParentWnd is declared Optional but is still a by-ref _RemotableHandle. The ref shape
        /// stays the same whatever the caller passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddTransition([In] int nPanel, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn, [ComAliasName("SbdDataLib.wireHWND"), Optional, In] ref _RemotableHandle hParentWnd);
        /// <summary>
        /// bCreateDefaultPanel is an input flag passed alongside the panel, file and audio type.
        /// The resulting object comes back through piReturn.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendAudio([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, [In] bool bCreateDefaultPanel, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddAudio([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, double dStartOffset, [In] bool bCreateDefaultPanel, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceAudio([In] int nPanel, [In] int lOldAudioID, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteAudio([In] int nPanel, [In] int audioID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendProductionAudio([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceProductionAudio([In] int lOldAudioID, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProductionAudio([MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType, double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DeleteProductionAudio([In] int audioID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EnableGraphUpdate([In] bool bUpdate);
        /// <summary>
        /// Returns its answer as the native return value rather than through an out parameter. It
        /// is one of only three members, together with MarkerAdd and MarkerGetCount, that return
        /// anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool CanSplitObject([In] double dOffset, [MarshalAs(UnmanagedType.IUnknown), In] object pUnkObject);
        /// <summary>
        /// Takes the same offset and object as CanSplitObject but returns nothing. A failure shows
        /// up only as a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SplitObject([In] double dOffset, [MarshalAs(UnmanagedType.IUnknown), In] object pUnkObject);
        /// <summary>
        /// Both pCPSItemUnk and piCPSLibrary are bare IUnknown inputs, while ipParams is typed as
        /// IXMLDOMNode. The created object is returned through piReturn.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddTransitionEx([MarshalAs(UnmanagedType.IUnknown), In] object pCPSItemUnk, [In] int nPanel, [MarshalAs(UnmanagedType.Interface), In] IXMLDOMNode ipParams, [MarshalAs(UnmanagedType.IUnknown), In] object piCPSLibrary, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// piProdObj is an IUnknown input passed together with the file name, in and out points,
        /// and the native-audio flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProductionMoniker([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [MarshalAs(UnmanagedType.IUnknown), In] object piProdObj, [In] double dInPoint, [In] double dOutPoint, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddVOBMoniker([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Add3DVOBMoniker([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsFileName, [In] tagENM_3DSOURCE_TYPE e3DSourceType, [In] bool bLeftEyeFirst, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// The output is typed as IXMLDOMNode, so the caller receives a wrapper it can use through
        /// that interface without a cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CreateDefaultCenterCropXML([MarshalAs(UnmanagedType.IUnknown), In] object piSource, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiPanZoomNode);
        /// <summary>
        /// The selection is a VARIANT passed by value and marked [In], so nothing is copied back to
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ApplyAutoMotion([MarshalAs(UnmanagedType.Struct), In] object varSelectObjectUnks);
        /// <summary>
        /// The moniker is a BSTR, and dStartOffset and dDuration are doubles passed by value. The
        /// created audio object returns through piReturn.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddProductionSmartAudio([MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, [In] double dStartOffset, [In] double dDuration, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendProductionSmartAudio([MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceProductionSmartAudio([In] int lOldAudioID, [MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// This per-panel variant takes nPanel first. Its dStartOffset has no [In] attribute but is
        /// passed by value, which makes it inbound only.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AddSmartAudio([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, double dStartOffset, [In] double dDuration, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendSmartAudio([In] int nPanel, [MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ReplaceSmartAudio([In] int nPanel, [In] int lOldAudioID, [MarshalAs(UnmanagedType.BStr), In] string bsMoniker, [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// The int result is the native return value, not an out parameter. MarkerRemove,
        /// MarkerGetByID and MarkerSetLink below all take int identifiers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int MarkerAdd([In] double fTime, [In] eMarkerType lType, [In] tagENM_MARKER_STATE enState);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerRemove([In] int ID);
        /// <summary>
        /// Returns an int count directly. lType is an int here, while MarkerAdd and
        /// ChangeMarkerType take the eMarkerType enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int MarkerGetCount([In] int lType);
        /// <summary>
        /// The marker data is copied into a tagMarker struct through an out parameter, selected by
        /// both lIndex and lType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerGetByIndex([In] int lIndex, [In] int lType, out tagMarker pData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerGetByID([In] int lID, out tagMarker pData);
        /// <summary>
        /// None of the parameters carries [In] or [Out]. The by-value doubles and int are still
        /// inbound only, and pID is the only output.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerFind(double fTime, double fDelta, int lType, out int pID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerSetLink([In] int ID, [In] int lTargetID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerClear();
        /// <summary>
        /// Takes a start and end marker ID. RemoveSection below takes the same pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateSection([In] int lStartID, [In] int lEndID);
        /// <summary>
        /// Returns the start and end IDs for a section index through two out ints. GetSectionCount
        /// reports how many indices there are.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSection([In] int lIndex, out int plStartID, out int plEndID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSectionCount(out int plCount);
        /// <summary>
        /// pbExist comes back as an int, not a bool, and plEndID is returned alongside it in the
        /// same call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InSectionMap([In] int ID, out int pbExist, out int plEndID);
        /// <summary>
        /// Returns both an ID and a time for each selection index. GetSelectionCount below reports
        /// the number of entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSelection([In] int lIndex, out int plID, out double pfTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSelectionCount(out int plCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void UpdateMarkerTime([In] int ID, [In] double fTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPreviousMarker([In] double fTime, [In] int lType, out int plID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextMarker([In] double fTime, [In] int lType, out int plID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerSetState([In] int lID, [In] tagENM_MARKER_STATE enState);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void MarkerClearAllFocus();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMarkerTime([In] int ID, [In] double fTime);
        /// <summary>
        /// Takes both an ID and an int type, and reports the time through an out double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMarkerTime([In] int ID, [In] int lType, out double pfTime);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetSnapToMarker([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ClearAllSnapToFlags();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ChangeMarkerType([In] int ID, [In] eMarkerType enType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSection([In] int lStartID, [In] int lEndID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RefreshMarkerTrack();
        /// <summary>
        /// penStatus is marked [In, Out] and passed by reference, so the caller's enum value is
        /// sent in and may be replaced by the value native code writes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ValidateChapterMarker([In, Out] ref tagENM_CHAPTER_STATUS penStatus);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ConvertInvalidChapter();
        /// <summary>
        /// bAdjustInPoint is an int flag rather than a bool, passed by value together with the
        /// panel index and a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ValidateMarker([In] int lPanel, [In] double fTime, [In] int bAdjustInPoint);
    }
}
