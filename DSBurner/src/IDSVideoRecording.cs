/*
 * Declares a dual COM interface, implemented by CDSBurnerClass, with dispatch IDs 2 to 6 in
 * declaration order. It holds StartRecording, which takes a renderer, encoding parameters and a
 * label, along with AddChapterPoint, StopRecording and a getter and setter for an auto-eject flag.
 */
namespace DSBurner {
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("6F0763AC-37AD-4868-8C59-E7E022B72E3F")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IDSVideoRecording {

        /// <summary>
        /// strLabel is copied into a new BSTR that the marshaler frees after the call. The two
        /// IUnknown arguments cross as raw interface pointers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void StartRecording([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkRenderer, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEncParams, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string strLabel);

        /// <summary>
        /// streamTimeSecs is single precision. At 3600 seconds, adjacent float values are 2^-12,
        /// about 0.00024 seconds, apart, so finer fractions are rounded.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void AddChapterPoint([System.Runtime.InteropServices.InAttribute()] float streamTimeSecs);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void StopRecording();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool GetAutoEjectFlag();
        
        /// <summary>
        /// The bool parameter here and the retval of GetAutoEjectFlag both marshal as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void SetAutoEjectFlag([System.Runtime.InteropServices.InAttribute()] bool bIsRecording);
    }
}
