/*
 * Declares the event surface of a COM burner component: a dispatch-only sink interface whose eight
 * callbacks are bound to DispIds 5000 to 5007, one delegate per callback with the same parameter
 * list, and two enums for project kinds and pre-encode flag bits. The delegates give managed code
 * a typed handler shape for each callback.
 */
namespace DSBurner {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because the interface is IDispatch-only, callbacks are invoked by DispId rather than by
    /// vtable slot. Members can be reordered, but each DispId must stay with its method; Progress
    /// is 5002 and Timer is 5003 even though Timer is declared first.
    /// </summary>
    [ComImport()]
    [TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [Guid("BD5328FA-95DD-4834-9300-D24F77F24BD8")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IDSBurnerEvents {
        
        [DispId(5000)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PlasmaEvent([In] int lStage, [In] int lParam1, [In] int lParam2);
        
        [DispId(5001)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void StateChanged([In] DSBurnerStates state, [In] int lCount, [In] int lTotal);
        
        /// <summary>
        /// Elapsed and remaining times are 64-bit, unlike the 32-bit counts and percentages passed
        /// by the other callbacks.
        /// </summary>
        [DispId(5003)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Timer([In] DSBurnerStates state, [In] long llElapsedTime, [In] long llRemainingTime);
        
        [DispId(5002)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Progress([In] DSBurnerStates state, [In] int lPercent, [In] int lTotalPercent);
        
        [DispId(5004)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Error([In] DSBurnerStates lastState, [In] uint dwErrorCode);
        
        /// <summary>
        /// The path arrives as a BSTR and is marshalled into a managed string.
        /// </summary>
        [DispId(5005)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void TempDirChanged([In] [MarshalAs(UnmanagedType.BStr)] string bstrPath);
        
        [DispId(5006)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeviceStatus([In] DeviceStatusCodes code, [In] byte cDrive);
        
        [DispId(5007)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PreEncode([In] int lDSID, [In] uint ulFlags);
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of COM type export; each one mirrors the
    /// parameters of the interface method it is named after.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_PlasmaEventEventHandler([In] int lStage, [In] int lParam1, [In] int lParam2);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_StateChangedEventHandler([In] DSBurnerStates state, [In] int lCount, [In] int lTotal);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_TimerEventHandler([In] DSBurnerStates state, [In] long llElapsedTime, [In] long llRemainingTime);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_ProgressEventHandler([In] DSBurnerStates state, [In] int lPercent, [In] int lTotalPercent);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_ErrorEventHandler([In] DSBurnerStates lastState, [In] uint dwErrorCode);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_TempDirChangedEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string bstrPath);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_DeviceStatusEventHandler([In] DeviceStatusCodes code, [In] byte cDrive);

    [ComVisible(false)]
    public delegate void _IDSBurnerEvents_PreEncodeEventHandler([In] int lDSID, [In] uint ulFlags);

    public enum ProjectTypes {
        
        /// <summary>
        /// Zero is DSProject_None, so an unassigned ProjectTypes field reads as None.
        /// </summary>
        DSProject_None = 0,
        
        DSProject_Empty = 1,
        
        DSProject_Finalized = 2,
        
        DSProject_DvdVideo = 3,
        
        DSProject_DvdPlusVR = 4,
        
        DSProject_DvdDashVR = 5,
        
        DSProject_BDMV = 6,
        
        DSProject_BD_AV = 7,
        
        DSProject_HDDVD = 8,
        
        DSProject_HDDVD_VR = 9,
    }

    /// <summary>
    /// Each value is a distinct power of two, so values can be OR-ed into one mask; for example,
    /// Aspect_16x9 | HD gives 1 | 8 = 9. The enum has no [Flags] attribute, so ToString on a
    /// combined value prints the number instead of the names.
    /// </summary>
    public enum PreEncodeFlags {
        
        PreEncode_Aspect_16x9 = 1,
        
        PreEncode_Slideshow = 2,
        
        PreEncode_SmartEncode = 4,
        
        PreEncode_HD = 8,
        
        PreEncode_VOB_Passthrough = 16,
    }
}
