/*
 * Declares the COM interop surface of the production data library: three creatable classes whose
 * extern methods the runtime sends to the native COM object, two dispatch-only event interfaces
 * for storyboard and timeline views, and the structs and enums these signatures pass. ComImport
 * with a Guid means that new on one of these classes creates the COM object by that class id, and
 * no method here has a managed body. Each call converts BStr strings, Struct-marshalled VARIANT
 * objects and out parameters through the interop marshaller, so the declared types must match the
 * native ones.
 */
namespace SbdDataLib {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// The class VCEProductionObjectClass exposes the public interface of VCEProductionObject.
    /// </summary>
    [ComImport()]
    [ComConversionLoss()]
    [Guid("46824EB9-CFBC-40CF-9CB9-D7F704096F6C")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VCEProductionObjectClass : IProductionInfo, VCEProductionObject, IParentObject {
        
        /// <summary>
        /// The duration comes back directly as a double; since the signature hides the HRESULT, a
        /// failure code surfaces as a COMException instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        
        /// <summary>
        /// The special effect is returned as a bare IUnknown object that the caller casts to the
        /// interface it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetSpecialEffectObject([MarshalAs(UnmanagedType.IUnknown)] out object ppiSpecialEffect);
        
        /// <summary>
        /// Effect parameters go in as an IXMLDOMNode rather than as typed values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutSpecialEffectObject([In(), MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams);
        
        /// <summary>
        /// Metadata is keyed by the bsTag string; SetMetaData, GetMetaData and RemoveMetaData share
        /// that key, each passing it as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag, [In(), MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piNode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiNode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag);
        
        /// <summary>
        /// Set takes the colour by value while Get writes it through ref uint, so a caller of Get
        /// must initialise its variable first, as C# requires for ref.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBackgroundColor(uint Color);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBackgroundColor(ref uint pColor);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBackgroundImage([MarshalAs(UnmanagedType.BStr)] string bsImageFile, bool bTile);
        
        /// <summary>
        /// Both the image path and the tile flag come back through ref parameters, so the caller
        /// passes initialised variables that the native side overwrites.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBackgroundImage([MarshalAs(UnmanagedType.BStr)] ref string bsImageFile, ref bool pbTile);
        
        /// <summary>
        /// pColors is a ref to one uint, so only that variable's address reaches COM; to hand over
        /// several colours a caller passes ref to the first element of a uint array, which stays
        /// pinned for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetBackgroundGradient(uint nRows, uint nCols, ref uint pColors);
        
        /// <summary>
        /// ppColors is a raw IntPtr, so nothing written through it is marshalled back; the caller
        /// has to read the memory itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetBackgroundGradient(ref uint pnRows, ref uint pnCols, IntPtr ppColors);
        
        /// <summary>
        /// The layout mode uses the tagEMN_3DLAYOUT_MODE values declared at the end of this
        /// namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Set3DProductionLayoutMode(tagEMN_3DLAYOUT_MODE e3DLayoutMode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Get3DProductionLayoutMode(ref tagEMN_3DLAYOUT_MODE pe3DLayoutMode);
        
        /// <summary>
        /// Linked audio and effects arrive as a VARIANT converted to object; its runtime type
        /// depends on what the native side stores in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedAudio([Out(), MarshalAs(UnmanagedType.Struct)] out object pLinkedAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedEffects([Out(), MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        /// <summary>
        /// The per-layer form of GetLinkedEffects, with the layer given as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerLinkedEffects([In()] int lLayer, [Out(), MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        
        /// <summary>
        /// The Find methods return an IUnknown object for the caller to cast; FindEffectById takes
        /// only an id, while FindEffect also needs the layer.
        /// </summary>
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
        /// lObjectID is passed by reference, so the native side receives the address of that int;
        /// the resulting file name comes back as a BSTR converted to string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyLinkedObjects([In()] ref int lObjectID, [In()] int len, [Out(), MarshalAs(UnmanagedType.BStr)] out string file);
        
        /// <summary>
        /// Pasting takes a start offset, audio type, layer and file name, and reports what it
        /// created in varArray as a VARIANT converted to object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PasteLinkedObjects([In()] double dStartOffset, [In()] tagENM_AUDIO_TYPE enAudioType, [In()] int lLayer, [In(), MarshalAs(UnmanagedType.BStr)] string bsFileName, [Out(), MarshalAs(UnmanagedType.Struct)] out object varArray);
        
        /// <summary>
        /// The At and Next lookups take a double offset and return an IUnknown object through an
        /// out parameter; effects are looked up by layer, audio by audio type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectAt([In()] int lLayer, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioAt([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextEffect([In()] int lLayer, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        
        /// <summary>
        /// A layer has both a position and an ID: Insert takes a position and returns the new ID,
        /// Append returns only the ID, and GetLayerAtPosition and GetLayerPosition convert between
        /// the two.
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
        /// The layer count comes back through an out int rather than as a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfLayers(out int plLayers);
        
        /// <summary>
        /// Returns the neighbours on both sides of the offset in one call, as two out IUnknown
        /// objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextEffect([In()] int lLayer, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextAudio([In()] tagENM_AUDIO_TYPE eAudioType, [In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        /// <summary>
        /// Removal takes the layer ID, not its position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveEffectLayer([In()] int lLayerID);
        
        /// <summary>
        /// The matching layer IDs come back as a VARIANT converted to object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayersByType([In()] tagENM_LAYER_TYPE enType, [Out(), MarshalAs(UnmanagedType.Struct)] out object varArrayIDs);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerPosition([In()] int lLayerID, out int plPos);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextLinkedObject([In()] double dOffset, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [Out(), MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetFirstEmptyLayer([In()] tagENM_LAYER_TYPE enType, out int plLayerID);
        
        /// <summary>
        /// With In and Out on a ref bool, the caller's current value goes in and the native result
        /// replaces it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetHasEdits([In()] [Out()] ref bool bHasEdits);
    }
    
    /// <summary>
    /// The class VCESourceFileObjectClass exposes the public interface of VCESourceFileObject.
    /// </summary>
    [ComImport()]
    [Guid("18059A1E-EC30-4B55-9808-4A2F9EC23761")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class VCESourceFileObjectClass : ISourceFile, VCESourceFileObject {
        
        /// <summary>
        /// Pan-zoom is read as an IUnknown object but written as an IXMLDOMNode, so the two
        /// directions use different types.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPanZoomEffect([MarshalAs(UnmanagedType.IUnknown)] out object ppiPanZoomEffect);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutPanZoomEffect([In(), MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEditableState(out bool pVal);
        
        /// <summary>
        /// GetEditableState returns a bool, but PutEditableState takes an IUnknown object, so
        /// setting the state means handing over a COM object rather than a flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutEditableState([MarshalAs(UnmanagedType.IUnknown)] object pMFP);
        
        /// <summary>
        /// Interlaced settings travel as two unsigned 32-bit values, read together and written
        /// together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetInterlacedSettings(out uint pType, out uint pInfo);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutInterlacedSettings([In()] uint dwType, [In()] uint dwInfo);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetTransparencyData([MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiPanZoomEffect);
        
        /// <summary>
        /// Transparency data is written as an IXMLDOMNode, with bUpdate passed as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutTransparencyData([In(), MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In()] int bUpdate);
        
        /// <summary>
        /// The 3D source type is returned directly as an enum value and set by value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern tagENM_3DSOURCE_TYPE Get3DSourceType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Put3DSourceType([In()] tagENM_3DSOURCE_TYPE e3DSourceType);
    }
    
    /// <summary>
    /// The class VCETranzitionObjectClass exposes the public interface of VCETranzitionObject.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComConversionLoss()]
    [Guid("1B4B8E1A-EFDE-4453-81E3-E92F0DFF0D39")]
    [ClassInterface(ClassInterfaceType.None)]
    public class VCETranzitionObjectClass : ITranzitionInfo, VCETranzitionObject, IBaseObject, IEffectInfo {
        
        /// <summary>
        /// Three group values come back at once through out ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGroupIndexes(out int plPrevIndex, out int plNextIndex, out int plFirst);
        
        /// <summary>
        /// The maximum duration is written into a ref double the caller supplies.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMaximumDuration(ref double pdMaximumDuration);
        
        /// <summary>
        /// pThumbnail is an address passed by value, so the caller supplies the buffer; the size
        /// comes back through the out int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetThumbnail(out int pSize, [Out()] IntPtr pThumbnail);
        
        /// <summary>
        /// The start time comes back directly as a double, with a failure HRESULT raised as an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetStartTime();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGroupIndex(out int plIndex, out int plFirst);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag, [In(), MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piNode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiNode);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveMetaData([In(), MarshalAs(UnmanagedType.BStr)] string bsTag);
        
        /// <summary>
        /// ref byte passes the address of one byte; to send lSize bytes a caller passes ref to the
        /// first element of a byte array, which stays pinned for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutThumbnail([In()] int lSize, [In()] ref byte pThumbnail);
        
        /// <summary>
        /// Returns the ID, layer, Guid and data node of the effect in a single call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectInfo(out int pdwID, out int pdwLayer, out Guid pGUID, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode piData);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAlphaFileObject([MarshalAs(UnmanagedType.IUnknown)] out object ppiAlphaFile);
        
        /// <summary>
        /// The alpha file is given by path as a BSTR together with a short type value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutAlphaFile([In()] [MarshalAs(UnmanagedType.BStr)] string bsFileName, [In()] short sType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutData([In()] [MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piData, [In()] int bUpdate);
        
        /// <summary>
        /// Same buffer convention as GetThumbnail: the caller provides the memory at pThumbnail.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectThumbnail(out int pSize, [Out()] IntPtr pThumbnail);
        
        /// <summary>
        /// bGetText defaults to 1, so C# callers may omit it and that value is filled in at the
        /// call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectName([MarshalAs(UnmanagedType.BStr)] out string pVal, [In()] int bGetText = 1);
    }
    
    /// <summary>
    /// A dispatch-only source interface: calls arrive through IDispatch::Invoke and are matched by
    /// DispId, not by method order.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("9E7AD3BD-9871-46B1-A996-B80F4F6F74B1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComConversionLoss()]
    public interface _IStoryBoardViewEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnScrollPosChanged([In()] double dPos);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnScrollInfoChanged([In()] double dMin, [In()] double dMax, [In()] double dPage, [In()] double dStep);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDisplayProductionLed([In()] uint eFlags);
        
        /// <summary>
        /// bUpdateVCUSel defaults to 1; varData is a VARIANT whose contents depend on dwSelType.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnSelectionChanged([In()] uint dwSelType, [In()] [MarshalAs(UnmanagedType.Struct)] object varData, [In()] int bUpdateVCUSel = 1);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMenuClick([In()] uint dwMenuID);
        
        /// <summary>
        /// phMenu is an address passed by value, so Out on it marshals nothing back; anything
        /// returned has to be written to the memory it points at.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnMenu([In()] int lPanel, [Out()] [ComAliasName("SbdDataLib.wireHMENU")] IntPtr phMenu);
    }
    
    /// <summary>
    /// The timeline reports horizontal and vertical scrolling separately, each as a position event
    /// and an info event with the same min, max, page and step shape as the storyboard's.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("7BA4944B-3693-4926-8F74-1A2678DA1763")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _ITimelineEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnHScrollPosChanged([In()] double dPos);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnHScrollInfoChanged([In()] double dMin, [In()] double dMax, [In()] double dPage, [In()] double dStep);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnVScrollPosChanged([In()] double dPos);
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnVScrollInfoChanged([In()] double dMin, [In()] double dMax, [In()] double dPage, [In()] double dStep);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnSelectionChanged([In()] uint dwSelType, [In()] [MarshalAs(UnmanagedType.Struct)] object varData, [In()] int bUpdateVCUSel = 1);
    }
    
    /// <summary>
    /// Pack=4 lays out fContext followed by the 4-byte union u, eight bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _RemotableHandle {
        
        public System.Int32 fContext;
        
        public __MIDL_IWinTypes_0009 u;
    }
    
    /// <summary>
    /// Explicit layout puts hInproc and hRemote at offset 0 in a 4-byte struct, so both fields
    /// share the same bytes and writing one changes the other.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=4, Pack=4)]
    public struct __MIDL_IWinTypes_0009 {
        
        [FieldOffset(0)]
        public System.Int32 hInproc;
        
        [FieldOffset(0)]
        public System.Int32 hRemote;
    }
    
    /// <summary>
    /// No member is 0, so default of this enum is a value that matches none of the named fill
    /// kinds.
    /// </summary>
    public enum __MIDL___MIDL_itf_SbdData_0000_0000_0001 {
        
        enFillColor = 1,
        
        enFillImage = 2,
        
        enFillGradient = 3,
    }
    
    /// <summary>
    /// Pack=8 with two uints followed by two strings marshalled as BSTR pointers; the field order
    /// must match the native struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct SBDSettings {
        
        public uint dwType;
        
        public uint dwVersion;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string templateKey;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string prodFileName;
    }
    
    /// <summary>
    /// EN_METADATA_CATEGORY_MAXCATEGORY is 4 and USEDEF is 5, so a loop bounded by MAXCATEGORY
    /// stops before USEDEF.
    /// </summary>
    public enum __MIDL___MIDL_itf_SbdData_0001_0064_0002 {
        
        EN_METADATA_CATEGORY_AUTHOR = 0,
        
        EN_METADATA_CATEGORY_COPY = 1,
        
        EN_METADATA_CATEGORY_TITLE = 2,
        
        EN_METADATA_CATEGORY_THUMBNAIL = 3,
        
        EN_METADATA_CATEGORY_MAXCATEGORY = 4,
        
        EN_METADATA_CATEGORY_USEDEF = 5,
    }
    
    /// <summary>
    /// m_v is marshalled as a VARIANT, so its runtime type depends on what the native side stores.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct MetaDataObjectInfo {
        
        public __MIDL___MIDL_itf_SbdData_0001_0064_0002 m_enCategory;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string m_keyString;
        
        [MarshalAs(UnmanagedType.Struct)]
        public object m_v;
    }
    
    /// <summary>
    /// Marker kinds numbered 0 through 6, starting with the chapter point at 0.
    /// </summary>
    public enum eMarkerType {
        
        mrkCHAPTER_POINT = 0,
        
        mrkTHUMB_TIME = 1,
        
        mrkLSP = 2,
        
        mrkLOOP = 3,
        
        mrkOther = 4,
        
        mrkTimeline = 5,
        
        mrkTLandCT = 6,
    }

    /// <summary>
    /// Values 1 to 12 follow the DOM node type numbering, with NODE_INVALID added at 0.
    /// </summary>
    public enum tagDOMNodeType {
        
        NODE_INVALID = 0,
        
        NODE_ELEMENT = 1,
        
        NODE_ATTRIBUTE = 2,
        
        NODE_TEXT = 3,
        
        NODE_CDATA_SECTION = 4,
        
        NODE_ENTITY_REFERENCE = 5,
        
        NODE_ENTITY = 6,
        
        NODE_PROCESSING_INSTRUCTION = 7,
        
        NODE_COMMENT = 8,
        
        NODE_DOCUMENT = 9,
        
        NODE_DOCUMENT_TYPE = 10,
        
        NODE_DOCUMENT_FRAGMENT = 11,
        
        NODE_NOTATION = 12,
    }
    
    /// <summary>
    /// Layout modes numbered 0 through 5, passed by value to Set3DProductionLayoutMode and returned
    /// by ref from Get3DProductionLayoutMode.
    /// </summary>
    public enum tagEMN_3DLAYOUT_MODE {
        
        enSideBySideLayout = 0,
        
        enTopUnderLayout = 1,
        
        enAnaglyph = 2,
        
        enRealD = 3,
        
        enHalfWidthLayout = 4,
        
        enHalfHeightLayout = 5,
    }
}
