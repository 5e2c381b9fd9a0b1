/*
 * Declares the managed wrapper for a COM class, so that `new VCEColorObjectClass()` creates the
 * native object and code reaches it through the five interfaces listed on the class. Every method
 * is an extern InternalCall stub with no managed body: the runtime forwards each call to the
 * native object and marshals arguments as the attributes say. The calls cover thumbnails, metadata
 * held as XML nodes, markers, linked audio and effects, and effect layers. IDs that one call
 * returns, such as a layer ID from AppendEffectLayer, are the inputs of others, such as
 * GetLayerPosition.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    /// <summary>
    /// The Guid is the CLSID the runtime uses to create the native object, so changing it binds
    /// this wrapper to a different COM class; with ClassInterfaceType.None no class interface is
    /// exposed, so callers work through the listed interfaces.
    /// </summary>
    [ComImport]
    [Guid("DBD6FBAF-6D0E-4F00-B17D-054B00B5DED2")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComConversionLoss]
    public class VCEColorObjectClass : IColorObject, VCEColorObject, IBaseObject, IMarkerData, IParentObject
    {
        /// <summary>
        /// The IntPtr goes over by value, so only pSize comes back; the native side writes into
        /// memory the caller already owns at that address, which must be large enough and stay
        /// valid for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetThumbnail(out int pSize, [Out] IntPtr pThumbnail);
        /// <summary>
        /// Void methods here report failure through HRESULT, which the runtime turns into an
        /// exception; methods with a return type, like this one, receive the native out-value as
        /// their result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double GetStartTime();
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetGroupIndex(out int plIndex, out int plFirst);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern double ComputeDuration();
        /// <summary>
        /// The tag is marshaled as a BSTR and the node as a COM interface pointer, so any
        /// IXMLDOMNode implementation can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetMetaData([In][MarshalAs(UnmanagedType.BStr)] string bsTag, [In][MarshalAs(UnmanagedType.Interface)] IXMLDOMNode piNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMetaData([In][MarshalAs(UnmanagedType.BStr)] string bsTag, [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiNode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveMetaData([In][MarshalAs(UnmanagedType.BStr)] string bsTag);
        /// <summary>
        /// ref byte sends only the address of one byte, and lSize is the only length the native
        /// side receives, so pass ref buffer[0] of an array holding at least lSize bytes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutThumbnail([In] int lSize, [In] ref byte pThumbnail);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int GetCount([In] int lType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMarker([In] int lIndex, [In] int lType, out tagMarker pData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetMarkerByID([In] int lID, out tagMarker pData);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void FindMarker(double fTime, double fDelta, int lType, out int pID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetLink([In] int ID, [In] int lTargetID);
        /// <summary>
        /// UnmanagedType.Struct on an object marshals a VARIANT; when that VARIANT holds a
        /// SAFEARRAY the caller gets a managed array and must cast it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedAudio([MarshalAs(UnmanagedType.Struct)] out object pLinkedAudio);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLinkedEffects([MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerLinkedEffects([In] int lLayer, [MarshalAs(UnmanagedType.Struct)] out object pLinkedEffects);
        /// <summary>
        /// The IUnknown result arrives as a runtime-callable wrapper; cast it to the interface you
        /// need, and expect null when the native side hands back a null pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindAudio([In] int lAudioId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffectById([In] int lID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object FindEffect([In] int lLayer, [In] int lID);
        /// <summary>
        /// As in PutThumbnail, ref int passes just the first ID's address, so pass ref ids[0] with
        /// len not exceeding the array's length; the BSTR file name comes back as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CopyLinkedObjects([In] ref int lObjectID, [In] int len, [MarshalAs(UnmanagedType.BStr)] out string file);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PasteLinkedObjects([In] double dStartOffset, [In] tagENM_AUDIO_TYPE enAudioType, [In] int lLayer, [In][MarshalAs(UnmanagedType.BStr)] string bsFileName, [MarshalAs(UnmanagedType.Struct)] out object varArray);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetEffectAt([In] int lLayer, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetAudioAt([In] tagENM_AUDIO_TYPE eAudioType, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextEffect([In] int lLayer, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkEffect);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNextAudio([In] tagENM_AUDIO_TYPE eAudioType, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkAudio);
        /// <summary>
        /// The parameters keep a layer position (lPos) apart from a layer ID (plLayerID);
        /// GetLayerAtPosition and GetLayerPosition convert between the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void InsertEffectLayer([In] int lPos, [In] tagENM_LAYER_TYPE enType, out int plLayerID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AppendEffectLayer([In] tagENM_LAYER_TYPE enType, out int plLayerID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerType([In] int lLayer, out tagENM_LAYER_TYPE pType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerAtPosition([In] int lPos, out int plLayerID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfLayers(out int plLayers);
        /// <summary>
        /// Both neighbours of dOffset come back from one native call as separate wrappers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextEffect([In] int lLayer, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextAudio([In] tagENM_AUDIO_TYPE eAudioType, [In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void RemoveEffectLayer([In] int lLayerID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayersByType([In] tagENM_LAYER_TYPE enType, [MarshalAs(UnmanagedType.Struct)] out object varArrayIDs);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetLayerPosition([In] int lLayerID, out int plPos);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetPrevNextLinkedObject([In] double dOffset, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkPrev, [MarshalAs(UnmanagedType.IUnknown)] out object ppiUnkNext);
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetFirstEmptyLayer([In] tagENM_LAYER_TYPE enType, out int plLayerID);
        /// <summary>
        /// The ref parameter sends the caller's value in and reads the updated one back, so set it
        /// before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetHasEdits([In][Out] ref bool bHasEdits);
    }
}
