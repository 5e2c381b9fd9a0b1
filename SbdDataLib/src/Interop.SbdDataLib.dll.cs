/*
 * Exposes four COM coclasses to .NET code as runtime callable wrappers. Each class is marked
 * ComImport with a CLSID, so constructing one asks COM to create that object. Every method is an
 * extern InternalCall whose body the runtime supplies by forwarding the call through the COM
 * interface that declares it. No state is kept on the managed side, and because no method uses
 * PreserveSig, a failing HRESULT surfaces as an exception. Results arrive as XML DOM nodes, BSTR
 * strings, VARIANTs or bare IUnknown objects, which callers cast to the interface they need.
 */
namespace SbdDataLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the CLSID, and FCanCreate lets code call new on this class to create the COM
    /// object. ClassInterfaceType.None means no class interface is generated, so only members of
    /// the four listed interfaces are reachable through COM. ComConversionLoss flags that not all
    /// of the COM type description is represented in these signatures.
    /// </summary>
    [Guid("859595c3-68dc-4327-b0ee-299336ccfc00")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComConversionLoss()]
    public class VCEEffectObjectClass : IEffectInfo, VCEEffectObject, ISubObject, IParentProduction
    {
        
        /// <summary>
        /// Four values come back from one COM call through out parameters. piData is marshaled as
        /// an interface pointer, so the caller receives an XML node wrapped as a COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectInfo(out int pdwID, out int pdwLayer, out Guid pGUID, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode piData);
        
        /// <summary>
        /// The alpha-file object arrives as a bare IUnknown wrapped in object. Cast it to the
        /// interface you need; a cast to an interface the object does not support throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAlphaFileObject([MarshalAs(UnmanagedType.IUnknown)] out object ppiAlphaFile);
        
        /// <summary>
        /// The file name is marshaled as a BSTR for the duration of the call, and sType crosses as
        /// a 16-bit integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutAlphaFile([MarshalAs(UnmanagedType.BStr)] [In()] string bsFileName, [In()] short sType);
        
        /// <summary>
        /// bUpdate is an int rather than a bool, so it crosses as a 4-byte integer with whatever
        /// zero or nonzero value the caller passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutData([MarshalAs(UnmanagedType.Interface)] [In()] IXMLDOMNode piData, [In()] int bUpdate);
        
        /// <summary>
        /// The IntPtr is passed by value, so the COM side can only write into memory the caller
        /// already owns at that address. Only pSize comes back through an out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectThumbnail(out int pSize, [Out()] IntPtr pThumbnail);
        
        /// <summary>
        /// bGetText defaults to 1, so a call that supplies only the out string sends that value.
        /// The returned BSTR is converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectName([MarshalAs(UnmanagedType.BStr)] out string pVal, [In()] int bGetText = 1);
        
        /// <summary>
        /// The double is the COM method's retval, and the HRESULT is hidden: a failure throws
        /// instead of returning a value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetStartTime();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetSpeed();
        
        /// <summary>
        /// Val is unsigned 32-bit, so a value such as 0x80000000 can be passed without a cast
        /// through int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFlags([In()] uint Val);
    }
    
    /// <summary>
    /// Creation rules are the same as for the effect class. Its members come from three interfaces,
    /// and this class carries no ComConversionLoss flag.
    /// </summary>
    [Guid("a9143a47-9be5-4d2d-8689-c033468f98ec")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VCEGroupObjectClass : IGroupInfo, VCEGroupObject, IParentObject
    {
        
        /// <summary>
        /// Three ints and two BSTR strings are all filled by one call; the BSTRs become managed
        /// strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGroupInfo(out int plID, out int plStartPanel, out int plEndPanel, [MarshalAs(UnmanagedType.BStr)] out string bsLabel, [MarshalAs(UnmanagedType.BStr)] out string bsDesc);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetStartTime();
        
        /// <summary>
        /// UnmanagedType.Struct makes this out value a VARIANT. The marshaler turns it into a boxed
        /// value, an array or a COM wrapper depending on the variant type, so callers must check
        /// the runtime type before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedAudio([MarshalAs(UnmanagedType.Struct)] out object pLinkedAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedEffects([MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        /// <summary>
        /// This works like GetLinkedEffects but is limited to the layer given in lLayer; the result
        /// is again a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerLinkedEffects([In()] int lLayer, [MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        /// <summary>
        /// The return value is the COM method's retval, wrapped as an IUnknown object that must be
        /// cast before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindAudio([In()] int lAudioId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffectById([In()] int lID);
        
        /// <summary>
        /// This takes both a layer and an ID, whereas FindEffectById takes the ID alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffect([In()] int lLayer, [In()] int lID);
        
        /// <summary>
        /// lObjectID is passed by reference, so the COM side receives the address of the caller's
        /// int. len is passed as a separate value, and file returns a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyLinkedObjects([In()] ref int lObjectID, [In()] int len, [MarshalAs(UnmanagedType.BStr)] out string file);
        
        /// <summary>
        /// bsFileName goes in as a BSTR, and varArray comes back as a VARIANT whose managed type
        /// depends on what the COM side stores in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PasteLinkedObjects([In()] double dStartOffset, [In()] tagENM_AUDIO_TYPE enAudioType, [In()] int lLayer, [MarshalAs(UnmanagedType.BStr)] [In()] string bsFileName, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        
        /// <summary>
        /// Each of these lookups takes a layer or an audio type plus a double offset, and returns
        /// the found COM object as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectAt([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioAt([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextEffect([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        /// <summary>
        /// plLayerID returns an ID distinct from the position lPos. GetLayerPosition and
        /// GetLayerAtPosition map between the two, so an ID should not be used as a position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InsertEffectLayer([In()] int lPos, [In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendEffectLayer([In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerType([In()] int lLayer, out tagENM_LAYER_TYPE pType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerAtPosition([In()] int lPos, out int plLayerID);
        
        /// <summary>
        /// The count comes back through an out int rather than as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfLayers(out int plLayers);
        
        /// <summary>
        /// Both neighbours come back from one call as separate out objects, and each needs its own
        /// cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextEffect([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveEffectLayer([In()] int lLayerID);
        
        /// <summary>
        /// The IDs arrive inside a VARIANT, so check the managed type before indexing into them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayersByType([In()] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Struct)] out object varArrayIDs);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerPosition([In()] int lLayerID, out int plPos);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextLinkedObject([In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetFirstEmptyLayer([In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        /// <summary>
        /// The parameter is ref with [In] and [Out], so the caller's value is sent in and the
        /// result is written back; initialize bHasEdits before the call. As a COM method parameter,
        /// the bool is marshaled as VARIANT_BOOL by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetHasEdits([In()] [Out()] ref bool bHasEdits);
    }
    
    /// <summary>
    /// This class combines the effect-info members of the effect class and the parent-object
    /// members of the group class with four further interfaces. Calls dispatch through those
    /// interfaces, so any shared signature here must match its interface exactly.
    /// </summary>
    [Guid("f5ded76a-5103-4f57-ba43-83797c99ec39")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComConversionLoss()]
    public class VCEMotionObjectClass : IEffectInfo, VCEMotionObject, ISubObject, IParentObject, ISourceFile, INativeInfo
    {
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectInfo(out int pdwID, out int pdwLayer, out Guid pGUID, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode piData);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAlphaFileObject([MarshalAs(UnmanagedType.IUnknown)] out object ppiAlphaFile);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutAlphaFile([MarshalAs(UnmanagedType.BStr)] [In()] string bsFileName, [In()] short sType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutData([MarshalAs(UnmanagedType.Interface)] [In()] IXMLDOMNode piData, [In()] int bUpdate);
        
        /// <summary>
        /// Same contract as the effect class: the thumbnail is written through a pointer the caller
        /// supplies, and only the size comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectThumbnail(out int pSize, [Out()] IntPtr pThumbnail);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectName([MarshalAs(UnmanagedType.BStr)] out string pVal, [In()] int bGetText = 1);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetStartTime();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetSpeed();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetFlags([In()] uint Val);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedAudio([MarshalAs(UnmanagedType.Struct)] out object pLinkedAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedEffects([MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerLinkedEffects([In()] int lLayer, [MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindAudio([In()] int lAudioId);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffectById([In()] int lID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffect([In()] int lLayer, [In()] int lID);
        
        /// <summary>
        /// As in the group class, the caller's int is passed by address and the copied data is
        /// named by the returned BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyLinkedObjects([In()] ref int lObjectID, [In()] int len, [MarshalAs(UnmanagedType.BStr)] out string file);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PasteLinkedObjects([In()] double dStartOffset, [In()] tagENM_AUDIO_TYPE enAudioType, [In()] int lLayer, [MarshalAs(UnmanagedType.BStr)] [In()] string bsFileName, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectAt([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioAt([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextEffect([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InsertEffectLayer([In()] int lPos, [In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendEffectLayer([In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerType([In()] int lLayer, out tagENM_LAYER_TYPE pType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerAtPosition([In()] int lPos, out int plLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfLayers(out int plLayers);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextEffect([In()] int lLayer, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveEffectLayer([In()] int lLayerID);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayersByType([In()] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Struct)] out object varArrayIDs);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerPosition([In()] int lLayerID, out int plPos);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextLinkedObject([In()] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetFirstEmptyLayer([In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        /// <summary>
        /// The bool must be initialized before the call, because it is sent in as well as returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetHasEdits([In()] [Out()] ref bool bHasEdits);
        
        /// <summary>
        /// The getter returns an IUnknown-wrapped object, while PutPanZoomEffect takes an XML node,
        /// so the two use different types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPanZoomEffect([MarshalAs(UnmanagedType.IUnknown)] out object ppiPanZoomEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutPanZoomEffect([MarshalAs(UnmanagedType.Interface)] [In()] IXMLDOMNode ipParams);
        
        /// <summary>
        /// pVal is an out bool, but PutEditableState takes an object passed as IUnknown rather than
        /// a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEditableState(out bool pVal);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutEditableState([MarshalAs(UnmanagedType.IUnknown)] object pMFP);
        
        /// <summary>
        /// Two unsigned 32-bit values come back as a pair, and PutInterlacedSettings sends the same
        /// pair in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterlacedSettings(out uint pType, out uint pInfo);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutInterlacedSettings([In()] uint dwType, [In()] uint dwInfo);
        
        /// <summary>
        /// Despite the parameter name ppiPanZoomEffect, this returns the transparency data as an
        /// XML node. PutTransparencyData takes the same node type plus an int bUpdate flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTransparencyData([MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiPanZoomEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutTransparencyData([MarshalAs(UnmanagedType.Interface)] [In()] IXMLDOMNode ipParams, [In()] int bUpdate);
        
        /// <summary>
        /// The enum is returned directly as the retval, while Put3DSourceType sends it in by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern tagENM_3DSOURCE_TYPE Get3DSourceType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Put3DSourceType([In()] tagENM_3DSOURCE_TYPE e3DSourceType);
        
        /// <summary>
        /// bIgnoreFlag defaults to 0, unlike the bGetText flag, which defaults to 1; the audio
        /// object returns as IUnknown.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNativeAudio([MarshalAs(UnmanagedType.IUnknown)] out object pNativeAudio, [In()] int bIgnoreFlag = 0);
    }
    
    /// <summary>
    /// This importer coclass exposes one method through IPSSDImporter and has no ComConversionLoss
    /// flag.
    /// </summary>
    [Guid("771cdf66-d51e-464d-bc5d-4ba8a8212a79")]
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class VCEPSSDImporterClass : IPSSDImporter, VCEPSSDImporter
    {
        
        /// <summary>
        /// bstrFilename goes in as a BSTR and piSbdData as an IUnknown. Nothing is returned, so a
        /// failure shows only as an exception from the failing HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Import([MarshalAs(UnmanagedType.BStr)] [In()] string bstrFilename, [MarshalAs(UnmanagedType.IUnknown)] [In()] object piSbdData);
    }
}
