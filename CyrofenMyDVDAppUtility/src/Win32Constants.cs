/*
 * Holds the numeric codes and native structure layouts that the application window needs in order
 * to read system command, power broadcast, device change and copy-data messages.
 */
using System;
using System.Runtime.InteropServices;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// The window message values and structures that the application window handles.
    /// </summary>
    public static class Win32Constants
    {
        // WM_SYSCOMMAND
        public const int SC_MONITORPOWER = 0xF170;
        public const int SC_SCREENSAVE = 0xF140;

        // WM_POWERBROADCAST
        public const int PBT_APMQUERYSUSPEND = 0x0000;
        public const int PBT_APMSUSPEND = 0x0004;
        public const int PBT_APMRESUMESUSPEND = 0x0007;
        public const int BROADCAST_QUERY_DENY = 0x424D5144;

        // WM_DEVICECHANGE
        public const int DBT_DEVICEARRIVAL = 0x8000;
        public const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        public const int DBT_DEVTYP_VOLUME = 0x0002;

        /// <summary>
        /// Sequential layout keeps the field order of the native header that every device broadcast
        /// starts with; it is read first to learn dbch_DeviceType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_HDR
        {
            public int dbch_Size;
            public int dbch_DeviceType;
            public int dbch_Reserved;
        }

        /// <summary>
        /// The first three fields repeat the header, so the same pointer can be read again as this
        /// struct once dbch_DeviceType equals DBT_DEVTYP_VOLUME; dbch_Unitmask has one bit per
        /// drive letter, with bit 0 for A.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct DEV_BROADCAST_VOLUME
        {
            public int dbch_Size;
            public int dbch_DeviceType;
            public int dbch_Reserved;
            public UInt32 dbch_Unitmask;
            public UInt16 dbch_Flags;
        }

        // WM_COPYDATA
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpData;
        }
    }
}
