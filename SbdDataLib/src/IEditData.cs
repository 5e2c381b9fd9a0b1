/*
 * Declares the native editing interface that adds, appends, replaces and deletes effects, solid
 * colors, source files, transitions, VOB monikers and audio, either on a numbered panel or, in the
 * Production forms, with no panel argument. Each creator hands the new object back as a bare
 * IUnknown in piReturn. Members must stay in native vtable order, and since every method returns
 * void without PreserveSig, a failing HRESULT surfaces as a COMException rather than a return
 * code.
 */
using System.Runtime.InteropServices;

namespace SbdDataLib
{
    [ComImport]
    [Guid("CD7FFE96-90E9-4934-87CE-393D008D8A9E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEditData
    {
        /// <summary>
        /// piReturn arrives as a runtime-callable wrapper; casting it to another imported interface
        /// performs QueryInterface and throws InvalidCastException if the object lacks that
        /// interface. pThumb is a single byte by reference, so pass a buffer's first element and
        /// its length in lSize.
        /// </summary>
        void AppendEffect([In] int nPanel, [In] int lLayer,
            [In] tagENM_LAYER_TYPE enType, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams,
            [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// Takes the same arguments as AppendEffect plus dStartOffset, which the Append form omits.
        /// </summary>
        void AddEffect([In] int nPanel, [In] int lLayer,
            [In] tagENM_LAYER_TYPE enType, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams,
            [In] ref byte pThumb, [In] int lSize, double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// lOldEffectID names the effect to replace; no start offset is given, unlike AddEffect.
        /// </summary>
        void ReplaceEffect([In] int nPanel, [In] int lLayer, [In] int lOldEffectID,
            [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams,
            [In] ref byte pThumb, [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void DeleteEffect([In] int nPanel, [In] int lLayer, [In] int effectID);
        /// <summary>
        /// Production forms mirror the panel forms with nPanel removed.
        /// </summary>
        void AppendProductionEffect([In] int lLayer, [In] tagENM_LAYER_TYPE enType,
            [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In] ref byte pThumb,
            [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddProductionEffect([In] int lLayer, [In] tagENM_LAYER_TYPE enType,
            [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In] ref byte pThumb,
            [In] int lSize, double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void ReplaceProductionEffect([In] int lLayer, [In] int lOldEffectID,
            [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In] ref byte pThumb,
            [In] int lSize, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void DeleteProductionEffect([In] int lLayer, [In] int effectID);
        void AddSolidColor([In] int nPanel, [In] uint nColorRef, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// bool parameters on a COM interface marshal by default as VARIANT_BOOL, not a 4-byte
        /// Win32 BOOL; a different native type would need an explicit MarshalAs.
        /// </summary>
        void AddSourceFile([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] double dInPoint,
            [In] double dOutPoint, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void Add3DSourceFile([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_3DSOURCE_TYPE e3DSourceType, [In] bool bLeftEyeFirst, [In] double dInPoint,
            [In] double dOutPoint, [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// hParentWnd is a struct passed by reference, so it travels as a pointer; ComAliasName
        /// only records the native alias and changes no marshaling.
        /// </summary>
        void AddTransition([In] int nPanel, [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn, 
            [In, Optional][ComAliasName("SbdDataLib.wireHWND")] ref _RemotableHandle hParentWnd);

        /// <summary>
        /// Audio methods take a file name and a type code instead of the XML parameters and
        /// thumbnail the effect methods use.
        /// </summary>
        void AppendAudio([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_AUDIO_TYPE eAudioType, [In] bool bCreateDefaultPanel,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddAudio([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_AUDIO_TYPE eAudioType, double dStartOffset, [In] bool bCreateDefaultPanel,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void ReplaceAudio([In] int nPanel, [In] int lOldAudioID, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void DeleteAudio([In] int nPanel, [In] int audioID);
        void AppendProductionAudio([In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void ReplaceProductionAudio([In] int lOldAudioID, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddProductionAudio([In, MarshalAs(UnmanagedType.BStr)] string bsFileName, [In] tagENM_AUDIO_TYPE eAudioType,
            double dStartOffset, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void DeleteProductionAudio([In] int audioID);
        void EnableGraphUpdate([In] bool bUpdate);
        /// <summary>
        /// Takes the same offset and object as SplitObject; the bool result comes back from a
        /// VARIANT_BOOL out value.
        /// </summary>
        bool CanSplitObject([In] double dOffset, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnkObject);
        void SplitObject([In] double dOffset, [In, MarshalAs(UnmanagedType.IUnknown)] object pUnkObject);
        /// <summary>
        /// Both extra objects go in as bare IUnknown, so any COM object is accepted with no
        /// compile-time type check.
        /// </summary>
        void AddTransitionEx([In, MarshalAs(UnmanagedType.IUnknown)] object pCPSItemUnk, [In] int nPanel,
            [In, MarshalAs(UnmanagedType.Interface)] IXMLDOMNode ipParams, [In, MarshalAs(UnmanagedType.IUnknown)] object piCPSLibrary,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddProductionMoniker([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In, MarshalAs(UnmanagedType.IUnknown)] object piProdObj, [In] double dInPoint, [In] double dOutPoint,
            [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddVOBMoniker([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] bool bUseNativeAudio, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void Add3DVOBMoniker([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsFileName,
            [In] tagENM_3DSOURCE_TYPE e3DSourceType, [In] bool bLeftEyeFirst, [In] bool bUseNativeAudio,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        /// <summary>
        /// Returns an XML node through its own out parameter instead of piReturn.
        /// </summary>
        void CreateDefaultCenterCropXML([In, MarshalAs(UnmanagedType.IUnknown)] object piSource,
            [MarshalAs(UnmanagedType.Interface)] out IXMLDOMNode ppiPanZoomNode);
        /// <summary>
        /// MarshalAs Struct sends the argument as a VARIANT, so its .NET type decides what the
        /// native side receives; an object array becomes a SAFEARRAY of VARIANTs.
        /// </summary>
        void ApplyAutoMotion([In, MarshalAs(UnmanagedType.Struct)] object varSelectObjectUnks);
        /// <summary>
        /// Smart audio methods take a moniker string and, in the Add forms, both dStartOffset and
        /// dDuration.
        /// </summary>
        void AddProductionSmartAudio([In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, [In] double dStartOffset, [In] double dDuration,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AppendProductionSmartAudio([In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void ReplaceProductionSmartAudio([In] int lOldAudioID, [In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AddSmartAudio([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, double dStartOffset, [In] double dDuration,
            [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void AppendSmartAudio([In] int nPanel, [In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
        void ReplaceSmartAudio([In] int nPanel, [In] int lOldAudioID, [In, MarshalAs(UnmanagedType.BStr)] string bsMoniker,
            [In] tagENM_AUDIO_TYPE eAudioType, [MarshalAs(UnmanagedType.IUnknown)] out object piReturn);
            
    }
}
