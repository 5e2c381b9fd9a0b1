/*
 * Declares a second dual COM interface with dispatch IDs 1 to 8 in declaration order. It offers a
 * parameterless Initialize and a Terminate, plus separate setters for the project-data,
 * graph-manager and reporting pointers. IDSBurner.Initialize takes the first two of these in a
 * single call.
 */
namespace DSBurner {
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("B0847403-DA93-4CB4-A744-F90980909357")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IDSBurner2 {
        
        /// <summary>
        /// It takes no arguments, unlike IDSBurner.Initialize, so a class that implements both
        /// interfaces ends up with two Initialize overloads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Initialize();
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Terminate();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        void SetProjectData([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void SetGraphManager([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkGraphMgr);

        /// <summary>
        /// pUnkReporting crosses as a raw IUnknown pointer, and the native side receives a
        /// COM-callable wrapper if a managed object is passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void SetReporting([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkReporting);
        
        /// <summary>
        /// discFormat is unsigned 32-bit. The drive returns through an out byte, the same type as
        /// the cDrive parameters of IDSBurner.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void FindCompatibleDrive([System.Runtime.InteropServices.InAttribute()] uint discFormat, out byte pcDrive);
        
        /// <summary>
        /// bLock is a bool, so it marshals as a 2-byte VARIANT_BOOL, not as a 32-bit int like the
        /// b-prefixed int parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void Reserve([System.Runtime.InteropServices.InAttribute()] bool bLock);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void QueryCancel([System.Runtime.InteropServices.InAttribute()] uint state);
    }
}
