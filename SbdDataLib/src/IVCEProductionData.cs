/*
 * Declares the managed side of a native COM production object. IVCEProductionData is the incoming
 * interface that callers use to load, save and edit panels, manage undo and redo, and query or add
 * source files. IVCEProductionDataEvents is the outgoing interface through which the native object
 * reports changes back, and the delegates below it mirror several of those callbacks so they can
 * be surfaced as .NET events. No member has a managed body: the runtime routes each call through a
 * COM stub. Strings cross as BSTR, and parameters marked Struct cross as VARIANT and arrive as
 * plain object.
 */
namespace SbdDataLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with InterfaceIsIUnknown binds each method, by declaration order, to a slot in the
    /// native vtable after the three IUnknown slots. Reordering, inserting or removing a member
    /// shifts every later slot, so calls land on the wrong native function. PreserveSig is absent,
    /// so a failing HRESULT from any method here surfaces as an exception rather than a return
    /// value. ComConversionLoss marks that some native signature detail could not be expressed in
    /// these managed declarations.
    /// </summary>
    [ComImport, Guid("F6133417-9477-4299-AD1E-148772076E65"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComConversionLoss]
    public interface IVCEProductionData
    {
        /// <summary>
        /// InternalCall means there is no managed implementation; the call goes straight through
        /// the runtime's COM stub.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadProduction([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] int nStart);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadFinished(int nVersion);
        /// <summary>
        /// The status code is declared as uint, so failure HRESULTs, which have the high bit set,
        /// pass through without turning negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadFailed(uint hres);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveProduction();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveAsProduction([In, MarshalAs(UnmanagedType.BStr)] string bsFileName);
        /// <summary>
        /// The dirty flag comes back as a raw uint rather than a bool, so callers compare it
        /// against zero themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsDirty(out uint dirty);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearDirty();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseProduction();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void NewProduction();
        /// <summary>
        /// The name is returned as a BSTR that the marshaller copies into a managed string and then
        /// frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetProductionName([MarshalAs(UnmanagedType.BStr)] out string pFileName);
        /// <summary>
        /// The struct is passed by reference with [In], so the native side receives a pointer to
        /// the caller's value, and the parameter is declared input-only. ComAliasName only records
        /// the native type name and does not change marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetProductionHeader([In, ComAliasName("SbdDataLib.SBDSettings")] ref SBDSettings headerData);
        /// <summary>
        /// Only a single struct is declared by reference. numInfos travels as a separate count, and
        /// nothing in the signature ties the two together, so the caller must keep them consistent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetMetaDataList([In, ComAliasName("SbdDataLib.MetaDataObjectInfo")] ref MetaDataObjectInfo pMDataList, [In] int numInfos);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsLoadFinished(out int maxPanel);
        /// <summary>
        /// Declared ref rather than out, so the caller's current value is sent in as well as read
        /// back. The variable must therefore be initialised before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetNumberOfPanels(ref int numberOfPanels);
        /// <summary>
        /// Like SetMetaDataList, this pairs one int passed by reference with a separate count len.
        /// bCalledByTransTheme is a C# optional parameter, so omitting it makes the calling code
        /// pass 0 at each call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeletePanels([In] ref int lPanelID, [In] int len, [In] int bCalledByTransTheme = 0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeletePanel([In] int lPanel);
        /// <summary>
        /// Uses the same reference-plus-count pair as DeletePanels, and additionally returns a file
        /// name string as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyPanels([In] ref int lPanelID, [In] int len, [MarshalAs(UnmanagedType.BStr)] out string file);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CopyPanelsToFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] ref int lPanelID, [In] int len);
        /// <summary>
        /// The result is a VARIANT unwrapped into object. A SAFEARRAY inside it would arrive as a
        /// managed array, so callers cast the result to whatever type the native side placed in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PastePanels([In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetClipboardNoOfObjs(out int lGroupsCnt, out int lPanelsCnt, out int lTransitionsCnt);
        /// <summary>
        /// bThumb is an IntPtr passed by value, so any buffer behind it belongs to the caller, who
        /// must allocate it and keep it alive for the whole call. The object and the interface
        /// pointer come back through the two out parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPanelThumbnail([In] int nPanel, [In] int flg, [Out] IntPtr bThumb, out int objID, [MarshalAs(UnmanagedType.IUnknown)] out object piUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetTransitionProps([In] int nPanelIx, out int transNumber, out int objID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetProductionObj([MarshalAs(UnmanagedType.IUnknown)] out object ppiProdObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UndoLast();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RedoLast();
        /// <summary>
        /// A bool in a COM interface signature with no MarshalAs defaults to VARIANT_BOOL, a 2-byte
        /// value that is -1 for true. The descriptive text is returned as a BSTR alongside the
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CanUndo(out bool pbCanUndo, [MarshalAs(UnmanagedType.BStr)] out string pbstrUndo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CanRedo(out bool pbCanRedo, [MarshalAs(UnmanagedType.BStr)] out string pbstrRedo);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StartUndoRedoBlock();
        /// <summary>
        /// bCommit is marshaled as VARIANT_BOOL, like the other plain bool parameters in this
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EndUndoRedoBlock([In] bool bCommit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DoUndoRedoUnit([In, MarshalAs(UnmanagedType.IUnknown)] object pUnit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void EnableUndo([In] bool bEnable);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ClearUndoRedo();
        /// <summary>
        /// The panel range is given as two ints. The name list comes back as a VARIANT, so its
        /// element type is only known once the returned object is inspected.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSourceFileNames([In] int startPanel, [In] int endPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object pFileNameList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMissingSourceFileNames([In] int startPanel, [In] int endPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object pFileNameList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetMissingNoiseFilterObject([MarshalAs(UnmanagedType.Struct)] out object varData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InvalidateThumbForMissingFiles();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InvalidateThumbForNonEditableFiles();
        /// <summary>
        /// The list arguments are VARIANTs passed by reference but marked [In], so the parameter is
        /// declared input-only and the caller's objects are sent to the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReplaceSourceFileNames([In, MarshalAs(UnmanagedType.Struct)] ref object pOldFileNameList, [In, MarshalAs(UnmanagedType.Struct)] ref object pNewFileNameList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetEmptyPanels([In] int startPanel, [In] int endPanel, [MarshalAs(UnmanagedType.Struct)] out object pInvalidPanelList);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddAudioFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In] int nPanel, [In] int max);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddSourceFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In] int startPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        /// <summary>
        /// The three VARIANT lists are separate arguments with no shared count. The signature does
        /// not enforce that their lengths match.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add3DSourceFiles([In, MarshalAs(UnmanagedType.Struct)] ref object pFileNameList, [In, MarshalAs(UnmanagedType.Struct)] ref object pSourceTypeList, [In, MarshalAs(UnmanagedType.Struct)] ref object pLeftEyeFirstFlagList, [In] int startPanel, [In] bool bUseProtocol, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddProductionFile([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        /// <summary>
        /// MarshalAs Interface passes the IXMLDOMNode pointer itself. LoadProductionFromXML and
        /// SaveProductionToXML instead take IUnknown, which leaves the native side to query for the
        /// interface it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddXMLNode([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipNode, [In] int startPanel, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Terminate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefaultStillDuration([In] double dDuration);
        /// <summary>
        /// piCPSLibrary is handed over as a bare IUnknown, and the added entries come back in the
        /// varArray VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AddRxLibItems([In, MarshalAs(UnmanagedType.Struct)] ref object varLibItems, [In] int startPanel, [In, MarshalAs(UnmanagedType.IUnknown)] object piCPSLibrary, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Add3DRxLibItems([In, MarshalAs(UnmanagedType.Struct)] ref object varFormat, [In, MarshalAs(UnmanagedType.Struct)] ref object varLeftFirst, [In, MarshalAs(UnmanagedType.Struct)] ref object varLibItems, [In] int startPanel, [In, MarshalAs(UnmanagedType.IUnknown)] object piCPSLibrary, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PutEditableState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetEditableState(out bool pVal);
        /// <summary>
        /// The result, if any, is only the HRESULT, because there are no out parameters.
        /// PreserveSig is absent, so a failure code becomes an exception, while success codes other
        /// than S_OK are not visible to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsPanelEmpty([In] int nPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPanelBaseObject([In] int nPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetAudioObject([In] uint dwType, [In] int lPanelIndex, [In] int lObjID, [MarshalAs(UnmanagedType.IUnknown)] out object pAudioObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetObjectByID([In] int lObjID, [MarshalAs(UnmanagedType.IUnknown)] out object ppiObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LoadProductionFromXML([In, MarshalAs(UnmanagedType.IUnknown)] object piXMLNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SaveProductionToXML([In, MarshalAs(UnmanagedType.IUnknown)] object piXMLNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetSubProduction([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [MarshalAs(UnmanagedType.IUnknown)] out object ppiSubProd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSubProduction([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In, MarshalAs(UnmanagedType.IUnknown)] object piSubProd);
        /// <summary>
        /// Takes a double offset and returns an int panel index through plPanel.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPanelAt([In] double dOffset, out int plPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsVOB(out bool bIsVOB);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetNextPanel([In] int nCurrentPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pNextObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPrevPanel([In] int nCurrentPanel, [MarshalAs(UnmanagedType.IUnknown)] out object pPrevObj);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsProductionEmpty(out bool pbIsEmpty);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetDefaultEffectDuration([In] double dDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetDefaultEffectDuration(out double pdDuration);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void IsFileInProduction([In, MarshalAs(UnmanagedType.BStr)] string bstrFile, out bool bIndeed);
        /// <summary>
        /// The window handle travels as a reference to the wire-handle structure named by the
        /// ComAliasName, not as an IntPtr. dblDuration is a plain double passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReplaceTransition([In] int lPanel, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In] double dblDuration, [In, ComAliasName("SbdDataLib.wireHWND")] ref _RemotableHandle hParentWnd);
        /// <summary>
        /// [In, Out] on a reference to one double makes the value flow both ways. lCount travels
        /// separately, as with the other reference-plus-count pairs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveAllTransitions([In, Out] ref double pdblDurations, [In] int lCount);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void HasTivo(out bool bHasTivo);
    }

    /// <summary>
    /// The native object calls these methods on a sink that the client supplies, so a managed class
    /// implementing this interface must keep the same method order to match the vtable. Without
    /// PreserveSig, an exception thrown from a managed handler is turned into a failure HRESULT for
    /// the native caller.
    /// </summary>
    [ComImport, Guid("58271C30-C3E6-41F9-884F-885591F4D6B9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IVCEProductionDataEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionPanelAdded([MarshalAs(UnmanagedType.IUnknown)] object pUnkPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionPanelDeleted([MarshalAs(UnmanagedType.IUnknown)] object pUnkPanel);
        /// <summary>
        /// dwStartPanel is a uint, while panel indexes elsewhere in this file are int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionMultiPanelAdded(uint dwStartPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionMultiPanelDeleted(uint dwStartPanel);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionEffectAdded([MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionEffectDeleted([MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionStartUndoBlock();
        /// <summary>
        /// bCommit is marshaled as VARIANT_BOOL, matching the parameter of EndUndoRedoBlock.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionEndUndoBlock(bool bCommit);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionNew();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionOpened();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionUndoRedo();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionTimingChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionColorChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionFileNameChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionRotationChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionThumbnailChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnEditableStateChanged();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMuteStateChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        /// <summary>
        /// bUpdate is declared as a 4-byte int rather than bool, so any nonzero value has to be
        /// tested instead of relying on VARIANT_BOOL conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionEffectDataChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk, int bUpdate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionBkgndChanged();
        /// <summary>
        /// The frame rate arrives as a double passed by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProductionEditingFrameChanged(double dblFrameRate);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProduction3DSourceTypeChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProduction3DEyePrecedenceChanged([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
    }

    /// <summary>
    /// Each delegate's parameter list copies the events method whose name follows the underscore.
    /// ComVisible(false) keeps these delegate types out of what is exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnEditableStateChangedEventHandler();

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnMuteStateChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler();

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionColorChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler(double dblFrameRate);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionEffectAddedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

    /// <summary>
    /// Keeps the int type of bUpdate from OnProductionEffectDataChanged, so handlers must treat any
    /// nonzero value as set.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk, int bUpdate);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnkEffect);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler(bool bCommit);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    /// <summary>
    /// Keeps the uint type of dwStartPanel from OnProductionMultiPanelAdded.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler(uint dwStartPanel);
}
