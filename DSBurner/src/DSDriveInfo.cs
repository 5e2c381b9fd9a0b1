/*
 * Mirrors a native drive-information record that GetFirstDriveInfo, GetNextDriveInfo and
 * GetDriveInfo return by value. It uses sequential layout with Pack=8, so field order and sizes
 * must match the native struct exactly.
 */
namespace DSBurner {
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=8)]
    public struct DSDriveInfo {
        
        /// <summary>
        /// Each buffer holds 260 16-bit values inline, which is 520 bytes, so the four buffers take
        /// 2080 bytes. On return the marshaler allocates full 260-element arrays and applies no
        /// string conversion.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=260)]
        public ushort[] wszPath;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=260)]
        public ushort[] wszDeviceName;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=260)]
        public ushort[] wszManufacturer;
        
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=260)]
        public ushort[] wszVolumeLabel;
        
        public uint dwMediaTypes;
        
        public uint dwCurrentMediaType;
        
        /// <summary>
        /// After the four buffers and two uints the offset is 2088, a multiple of 8, so the longs
        /// need no padding.
        /// </summary>
        public long llFreeSpace;
        
        public long llUsedSpace;
        
        public long llReservedSpace;
        
        public int bIsErasable;
        
        public int bIsMediaCompatible;
        
        public int bIsEmpty;
        
        public int bIsDeviceReserved;
        
        public int lSpeedFlags;
        
        public DSBurner.ProjectTypes eProjectType;
        
        /// <summary>
        /// There are always 32 float slots inline, 128 bytes, whatever nDriveSpeeds holds.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32)]
        public float[] afDriveSpeeds;
        
        public int nDriveSpeeds;
    }
}
