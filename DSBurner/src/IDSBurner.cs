/*
 * Declares the main dual COM interface of the burner: drive enumeration and lookup, erase, burn,
 * cancel, finalize, eject, thumbnails, write speeds, device-event control and drive control.
 * Declaration order fixes each vtable slot, so members must not be reordered. Dispatch IDs are not
 * simply positions: they start at 2 and skip 14, so a late-bound caller must use the attribute
 * values. A declared return type stands for the native [out, retval] parameter.
 */
namespace DSBurner {
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("E2B79C44-E111-4691-9004-A70BAAFC8C05")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((System.Runtime.InteropServices.TypeLibTypeFlags.FDual | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable))]
    public interface IDSBurner {
        
        /// <summary>
        /// Both arguments cross as raw IUnknown pointers. A managed object passed here reaches
        /// native code through a COM-callable wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        void Initialize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkGraphMgr);

        /// <summary>
        /// The bool result is the native retval and, by the COM interop default, marshals as a
        /// 2-byte VARIANT_BOOL rather than a 4-byte BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool GetFirstDriveInfo(out DSBurner.DSDriveInfo pInfo);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool GetNextDriveInfo(out DSBurner.DSDriveInfo pInfo);

        /// <summary>
        /// DSDriveInfo is copied out by value, with every fixed array allocated at its SizeConst
        /// length: 260 elements for each name buffer and 32 for the speed table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool GetDriveInfo([System.Runtime.InteropServices.InAttribute()] byte cDrive, out DSBurner.DSDriveInfo pInfo);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void GetBestDrive(out byte pcDrive);

        /// <summary>
        /// bSync is declared int, not bool, so it is passed as 32 bits unchanged, while the bool
        /// parameters of this interface become VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void Erase([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] int bSync);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void StartBurn([System.Runtime.InteropServices.InAttribute()] int bFinalize);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void Cancel();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void Finalize([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] int bSync);

        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaler, so
        /// the caller owns only the managed copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetVolumeLabel([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void Eject([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void EditDisc([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        /// <summary>
        /// UnmanagedType.Struct means a VARIANT. Interop converts it to the matching managed value,
        /// such as an array for a SAFEARRAY, so callers must inspect or cast the runtime type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetOnDiscThumbnails();

        /// <summary>
        /// This bool parameter marshals as VARIANT_BOOL by default, which differs from the
        /// int-typed b-prefixed parameters elsewhere in this interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void CacheOnDiscThumbnails([System.Runtime.InteropServices.InAttribute()] bool bIncludeChapters);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void SetDriveWriteSpeed([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] float fSpeed);

        /// <summary>
        /// As with GetOnDiscThumbnails, the result is a VARIANT, so the managed type depends on
        /// what the native side stores in it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetDriveWriteSpeeds([System.Runtime.InteropServices.InAttribute()] byte cDrive);

        /// <summary>
        /// One interface pointer goes in and another comes out. The out object is a
        /// runtime-callable wrapper that keeps its COM reference alive until it is released or
        /// collected.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void GetDVDTemplateForExternalProduce([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkEncoding, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] out object ppUnkTemplate);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void IgnoreDeviceEvents([System.Runtime.InteropServices.InAttribute()] int bIgnore);

        /// <summary>
        /// dwFlags is unsigned 32-bit, so DriveControlFlags values must be cast to uint; a
        /// combination such as 1 | 64 = 65 fits in one call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void DriveControl([System.Runtime.InteropServices.InAttribute()] byte cDrive, [System.Runtime.InteropServices.InAttribute()] uint dwFlags);

        /// <summary>
        /// The bool is the native retval, marshaled as VARIANT_BOOL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        bool QueryActive();

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void ValidateTarget([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnkProjData);
    }
}
