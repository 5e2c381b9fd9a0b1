/*
 * Declares a dual COM interface of four queries, Busy, GetProgress, GetState and GetStatus, with
 * dispatch IDs 1 to 4 in declaration order. CDSBurnerClass does not list it among its interfaces.
 */
namespace DSBurner {
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("AB458AEC-54D8-455B-B0A8-A7DD6704132A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IDSBurnSink {
        
        /// <summary>
        /// It takes nothing and returns void, so it reports only success or an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Busy();
        
        /// <summary>
        /// percent arrives as a plain 32-bit int, and the declaration sets no range on it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void GetProgress(out int percent);
        
        /// <summary>
        /// Each out BSTR is copied into a managed string, after which the marshaler frees the
        /// native BSTR. A null BSTR arrives as a null string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void GetState([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string strState);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void GetStatus([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrStatus);
    }
}
