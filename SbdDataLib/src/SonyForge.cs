/*
 * Declares the COM interfaces that managed code uses to drive a native media production object
 * model. They cover marker and section bookkeeping, layered effects and linked audio lookup,
 * production-wide background and metadata settings, per-source-file settings, and transition and
 * sub-object timing. No member has a managed body: each call goes through the COM vtable of a
 * native object obtained elsewhere, and casting that object to one of these types makes the
 * runtime query it for the interface's Guid. Many methods return other native objects as bare
 * IUnknown references or VARIANTs, which the caller then casts to another interface before use. In
 * these IUnknown-based declarations, member order fixes each vtable slot, so reordering or
 * inserting members breaks every call after the change; failing HRESULTs surface as managed
 * exceptions because no member preserves its signature.
 */
namespace SbdDataLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Full marker and section control. Markers are addressed by the int ID that MarkerAdd returns,
    /// by index together with a type filter, or by time search. Sections are identified by pairs of
    /// start and end marker IDs.
    /// </summary>
    [ComImport()]
    [Guid("FF155B07-F837-42A5-8489-3230F34E2901")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarker {
        /// <summary>
        /// The I4 return is the native out-retval value. The other lookups in this interface return
        /// their results through out parameters, which are only meaningful when the call returns
        /// without throwing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int MarkerAdd([In] double fTime, [In] eMarkerType lType, [In] tagENM_MARKER_STATE enState);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerRemove([In] int ID);
        
        /// <summary>
        /// lType is typed int here and in the other lookup methods, unlike the eMarkerType
        /// parameter that MarkerAdd and ChangeMarkerType take.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int MarkerGetCount([In] int lType);
        
        /// <summary>
        /// Takes the same int lType filter as MarkerGetCount. tagMarker is filled as an out
        /// structure, so its managed layout must match the native one field for field, or the
        /// fields read back will be shifted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerGetByIndex(
                        [In] int lIndex, 
                        [In] int lType, 
                        out tagMarker pData);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerGetByID(
                        [In] int lID, 
                        out tagMarker pData);
        
        /// <summary>
        /// Unlike most members, these parameters carry no [In] attribute; for by-value double and
        /// int values this makes no difference to marshalling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerFind(
                        double fTime, 
                        double fDelta, 
                        int lType, 
                        out int pID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerSetLink(
                        [In] int ID, 
                        [In] int lTargetID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerClear();
        
        /// <summary>
        /// Sections are named by their start and end marker IDs rather than by an index; GetSection
        /// returns such a pair for a given index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UpdateSection(
                        [In] int lStartID, 
                        [In] int lEndID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSection(
                        [In] int lIndex, 
                        out int plStartID, 
                        out int plEndID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSectionCount(out int plCount);
        
        /// <summary>
        /// pbExist is declared int, so it crosses as a raw 32-bit value rather than as a marshalled
        /// boolean.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InSectionMap(
                        [In] int ID, 
                        out int pbExist, 
                        out int plEndID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSelection(
                        [In] int lIndex, 
                        out int plID, 
                        out double pfTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSelectionCount(out int plCount);
        
        /// <summary>
        /// Has the same signature as SetMarkerTime further down, but the two occupy separate vtable
        /// slots and are separate native calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void UpdateMarkerTime(
                        [In] int ID, 
                        [In] double fTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPreviousMarker(
                        [In] double fTime, 
                        [In] int lType, 
                        out int plID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNextMarker(
                        [In] double fTime, 
                        [In] int lType, 
                        out int plID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerSetState(
                        [In] int lID, 
                        [In] tagENM_MARKER_STATE enState);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MarkerClearAllFocus();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetMarkerTime(
                        [In] int ID, 
                        [In] double fTime);
        
        /// <summary>
        /// Unlike MarkerGetByID, this lookup takes a type filter together with the marker ID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMarkerTime(
                        [In] int ID, 
                        [In] int lType, 
                        out double pfTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSnapToMarker([In] int lIndex);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ClearAllSnapToFlags();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeMarkerType(
                        [In] int ID, 
                        [In] eMarkerType enType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveSection(
                        [In] int lStartID, 
                        [In] int lEndID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RefreshMarkerTrack();
        
        /// <summary>
        /// [In, Out] ref sends the caller's current value and replaces it with whatever the native
        /// side writes back, so the variable holds the native result after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ValidateChapterMarker([In, Out] ref tagENM_CHAPTER_STATUS penStatus);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConvertInvalidChapter();
        
        /// <summary>
        /// bAdjustInPoint is an int flag, not a bool, and is passed as a plain 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ValidateMarker(
                        [In] int lPanel, 
                        [In] double fTime, 
                        [In] int bAdjustInPoint);
    }

    /// <summary>
    /// A subset of marker access under its own Guid. Its five methods have the same parameter lists
    /// as IMarker's MarkerGetCount, MarkerGetByIndex, MarkerGetByID, MarkerFind and MarkerSetLink,
    /// in that order.
    /// </summary>
    [ComImport()]
    [Guid("1F83E143-366F-447C-88B3-81E826D1C96C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkerData {
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetCount([In] int lType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMarker(
                        [In] int lIndex, 
                        [In] int lType, 
                        out tagMarker pData);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMarkerByID(
                        [In] int lID, 
                        out tagMarker pData);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void FindMarker(
                        double fTime, 
                        double fDelta, 
                        int lType, 
                        out int pID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetLink(
                        [In] int ID, 
                        [In] int lTargetID);
    }

    [ComImport()]
    [Guid("8EFB59D2-5759-49CF-859E-44E070E187CC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface INativeInfo {
        /// <summary>
        /// Optional with DefaultParameterValue(0) lets C# callers omit bIgnoreFlag, in which case 0
        /// is sent. The result is a bare IUnknown reference that must be cast to a specific
        /// interface before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNativeAudio(
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object pNativeAudio, 
                        [In, Optional, DefaultParameterValue(0)] int bIgnoreFlag);
    }

    [ComImport()]
    [Guid("DF41BC80-5C50-481A-AC47-AEFDC562917F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPSSDImporter {
        /// <summary>
        /// The marshaller converts bstrFilename to a BSTR for the duration of the call. piSbdData
        /// crosses as its IUnknown pointer, so at the type level any COM object is accepted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Import(
                        [In, MarshalAs(UnmanagedType.BStr)] string bstrFilename, 
                        [In, MarshalAs(UnmanagedType.IUnknown)] object piSbdData);
    }

    /// <summary>
    /// Navigation over an object's linked audio and effect layers. Layer IDs are separate from
    /// layer positions, which GetLayerAtPosition and GetLayerPosition convert between. Most lookups
    /// take a layer ID or an audio type plus a time offset.
    /// </summary>
    [ComImport()]
    [Guid("02A369D8-22F5-4509-B6C3-F56ED3C0826E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IParentObject {
        /// <summary>
        /// UnmanagedType.Struct on an object parameter means a VARIANT. The managed result may
        /// therefore be a boxed value, an array or a COM reference, depending on what the native
        /// side stores, and callers must check its runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLinkedAudio([Out, MarshalAs(UnmanagedType.Struct)] out object pLinkedAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLinkedEffects([Out, MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLayerLinkedEffects(
                        [In] int lLayer, 
                        [Out, MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        /// <summary>
        /// The returned IUnknown must be cast to a specific interface before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object FindAudio([In] int lAudioId);
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object FindEffectById([In] int lID);
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object FindEffect(
                        [In] int lLayer, 
                        [In] int lID);
        
        /// <summary>
        /// lObjectID crosses as the address of a single int, passed alongside a separate count len.
        /// The file name comes back as a BSTR, which the marshaller turns into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CopyLinkedObjects(
                        [In] ref int lObjectID, 
                        [In] int len, 
                        [Out, MarshalAs(UnmanagedType.BStr)] out string file);
        
        /// <summary>
        /// varArray returns through a VARIANT, so its element type is decided by the native side
        /// and must be checked before indexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PasteLinkedObjects(
                        [In] double dStartOffset, 
                        [In] tagENM_AUDIO_TYPE enAudioType, 
                        [In] int lLayer, 
                        [In, MarshalAs(UnmanagedType.BStr)] string bsFileName, 
                        [Out, MarshalAs(UnmanagedType.Struct)] out object varArray);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetEffectAt(
                        [In] int lLayer, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetAudioAt(
                        [In] tagENM_AUDIO_TYPE eAudioType, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNextEffect(
                        [In] int lLayer, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNextAudio(
                        [In] tagENM_AUDIO_TYPE eAudioType, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        /// <summary>
        /// The position argument is distinct from the layer ID that is returned. The ID is what
        /// RemoveEffectLayer, GetLayerType and GetLayerPosition expect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void InsertEffectLayer(
                        [In] int lPos, 
                        [In] tagENM_LAYER_TYPE enType, 
                        out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AppendEffectLayer(
                        [In] tagENM_LAYER_TYPE enType, 
                        out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLayerType(
                        [In] int lLayer, 
                        out tagENM_LAYER_TYPE pType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLayerAtPosition(
                        [In] int lPos, 
                        out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetNumberOfLayers(out int plLayers);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPrevNextEffect(
                        [In] int lLayer, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPrevNextAudio(
                        [In] tagENM_AUDIO_TYPE eAudioType, 
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveEffectLayer([In] int lLayerID);
        
        /// <summary>
        /// The IDs come back inside a VARIANT rather than as a typed array, so the caller must cast
        /// the object before reading them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLayersByType(
                        [In] tagENM_LAYER_TYPE enType, 
                        [Out, MarshalAs(UnmanagedType.Struct)] out object varArrayIDs);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLayerPosition(
                        [In] int lLayerID, 
                        out int plPos);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPrevNextLinkedObject(
                        [In] double dOffset, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, 
                        [Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetFirstEmptyLayer(
                        [In] tagENM_LAYER_TYPE enType, 
                        out int plLayerID);
        
        /// <summary>
        /// A bool parameter in a COM interface method marshals as a two-byte VARIANT_BOOL by
        /// default. With [In, Out] ref, the current value is sent and then overwritten by the
        /// native result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetHasEdits([In, Out] ref bool bHasEdits);
    }

    /// <summary>
    /// Production-wide settings: computed duration, a special effect object, tagged metadata held
    /// as XML DOM nodes, background colour, image or gradient, and 3D layout mode.
    /// </summary>
    [ComImport()]
    [Guid("EF7F891F-7F6E-4EBF-BB73-83CAD5CC8F63")]
    [ComConversionLoss()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IProductionInfo {
        [return: MarshalAs(UnmanagedType.R8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double ComputeDuration();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetSpecialEffectObject([Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiSpecialEffect);
        
        /// <summary>
        /// GetSpecialEffectObject returns a bare IUnknown, while this method takes an IXMLDOMNode.
        /// A value read back therefore needs a cast before it can be passed here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutSpecialEffectObject([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams);
        
        /// <summary>
        /// The same bsTag string is the key that GetMetaData and RemoveMetaData take.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetMetaData(
                        [In, MarshalAs(UnmanagedType.BStr)] string bsTag, 
                        [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piNode);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMetaData(
                        [In, MarshalAs(UnmanagedType.BStr)] string bsTag, 
                        [Out, MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiNode);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RemoveMetaData([In, MarshalAs(UnmanagedType.BStr)] string bsTag);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetBackgroundColor([MarshalAs(UnmanagedType.U4)] uint Color);
        
        /// <summary>
        /// Declared ref rather than out, so pColor must be assigned before the call. U4 marshalling
        /// keeps it an unsigned 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetBackgroundColor([MarshalAs(UnmanagedType.U4)] ref uint pColor);
        
        /// <summary>
        /// bTile is a bool and so crosses as a VARIANT_BOOL, unlike the int flags used elsewhere in
        /// this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetBackgroundImage(
                        [MarshalAs(UnmanagedType.BStr)] string bsImageFile, 
                        bool bTile);
        
        /// <summary>
        /// A ref string with BStr sends the caller's string in and replaces it with the BSTR that
        /// comes back. The variable must be assigned first, and null is a valid starting value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetBackgroundImage(
                        [MarshalAs(UnmanagedType.BStr)] ref string bsImageFile, 
                        ref bool pbTile);
        
        /// <summary>
        /// pColors crosses as the address of the referenced uint, which for a blittable type is the
        /// caller's own storage pinned for the call. Passing ref to the first element of a uint
        /// array therefore hands the native side that array's start.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetBackgroundGradient(
                        [MarshalAs(UnmanagedType.U4)] uint nRows, 
                        [MarshalAs(UnmanagedType.U4)] uint nCols, 
                        [MarshalAs(UnmanagedType.U4)] ref uint pColors);
        
        /// <summary>
        /// ppColors is a raw IntPtr that the marshaller passes through unchanged. Whatever memory
        /// it points to, and any data written there, must be handled by the caller, for example
        /// with Marshal methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetBackgroundGradient(
                        [MarshalAs(UnmanagedType.U4)] ref uint pnRows, 
                        [MarshalAs(UnmanagedType.U4)] ref uint pnCols, 
                        System.IntPtr ppColors);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Set3DProductionLayoutMode(
                        tagEMN_3DLAYOUT_MODE e3DLayoutMode);
        
        /// <summary>
        /// Declared ref, so the caller must assign the enum variable before the call and reads the
        /// native result from it afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Get3DProductionLayoutMode(ref tagEMN_3DLAYOUT_MODE pe3DLayoutMode);
    }

    /// <summary>
    /// The BStr return is converted to a managed string, and the native BSTR is released by the
    /// marshaller.
    /// </summary>
    [ComImport()]
    [Guid("899A736A-469C-44FE-A635-E307F97B5FA7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISmartAudioInfo {
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        string GetName();
    }
    
    /// <summary>
    /// Per-source-file settings: pan-zoom and transparency parameters exchanged as XML DOM nodes,
    /// editable state, interlacing values and 3D source type.
    /// </summary>
    [ComImport()]
    [Guid("2CB50CFC-8450-4E8E-B060-FCE1F118CCE1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISourceFile {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetPanZoomEffect([Out, MarshalAs(UnmanagedType.IUnknown)] out object ppiPanZoomEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutPanZoomEffect([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams);
        
        /// <summary>
        /// out bool crosses as a VARIANT_BOOL. Note that PutEditableState takes an IUnknown object
        /// rather than a bool, so the two are not a matching pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetEditableState(out bool pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutEditableState([MarshalAs(UnmanagedType.IUnknown)] object pMFP);
        
        /// <summary>
        /// Both values cross as unsigned 32-bit integers, and PutInterlacedSettings takes them in
        /// the same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetInterlacedSettings([Out, MarshalAs(UnmanagedType.U4)] out uint pType, [Out, MarshalAs(UnmanagedType.U4)] out uint pInfo);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutInterlacedSettings([In, MarshalAs(UnmanagedType.U4)] uint dwType, [In, MarshalAs(UnmanagedType.U4)] uint dwInfo);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetTransparencyData([Out, MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiPanZoomEffect);
        
        /// <summary>
        /// bUpdate is an int flag and is passed as a plain 32-bit value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PutTransparencyData([In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In] int bUpdate);
        
        /// <summary>
        /// The I4 return is reinterpreted as the enum, so numbers the enum does not name still
        /// arrive unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        tagENM_3DSOURCE_TYPE Get3DSourceType();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Put3DSourceType([In, MarshalAs(UnmanagedType.I4)] tagENM_3DSOURCE_TYPE e3DSourceType);
    }

    /// <summary>
    /// Timing of a single item. Each getter returns its double as the native out-retval value.
    /// SetFlags sends an unsigned 32-bit value.
    /// </summary>
    [ComImport()]
    [Guid("5F294A90-3531-41AC-862A-99975FF82B75")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISubObject {
        [return: MarshalAs(UnmanagedType.R8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double ComputeDuration();
        
        [return: MarshalAs(UnmanagedType.R8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetStartTime();
        
        [return: MarshalAs(UnmanagedType.R8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetSpeed();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetFlags([In, MarshalAs(UnmanagedType.U4)] uint Val);
    }

    /// <summary>
    /// GetGroupIndexes returns three ints in one call. GetMaximumDuration uses ref rather than out,
    /// so pdMaximumDuration must be assigned before the call and holds the native result
    /// afterwards.
    /// </summary>
    [ComImport()]
    [Guid("33D2D169-D170-4C48-8969-6CC522EA18DC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITranzitionInfo {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetGroupIndexes(
                        out int plPrevIndex, 
                        out int plNextIndex, 
                        out int plFirst);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetMaximumDuration(ref double pdMaximumDuration);
    }
}
