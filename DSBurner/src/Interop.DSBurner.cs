/*
 * Exposes a COM burner object to .NET and turns its event callbacks into calls on .NET delegates.
 * _IDSBurnerEvents_SinkHelper implements the event interface: each callback checks its own
 * delegate field and, if it is set, calls it with the same arguments, so an event with no handler
 * attached is dropped. CDSBurnSinkClass has no managed method bodies; the runtime forwards every
 * call on it to the COM object it wraps. The two types share no state in this file.
 */
namespace DSBurner {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// FHidden marks the type as hidden in the type library. ClassInterfaceType.None generates no
    /// class interface, so COM callers reach this object only through _IDSBurnerEvents.
    /// </summary>
    [TypeLibType((TypeLibTypeFlags.FHidden))]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IDSBurnerEvents_SinkHelper : _IDSBurnerEvents {
        /// <summary>
        /// The handler fields are public and start as null. Each callback below reads only its own
        /// field, so assigning one handler has no effect on the other events.
        /// </summary>
        public _IDSBurnerEvents_PlasmaEventEventHandler m_PlasmaEventDelegate;
        public _IDSBurnerEvents_StateChangedEventHandler m_StateChangedDelegate;
        public _IDSBurnerEvents_TimerEventHandler m_TimerDelegate;
        public _IDSBurnerEvents_ProgressEventHandler m_ProgressDelegate;
        public _IDSBurnerEvents_ErrorEventHandler m_ErrorDelegate;
        public _IDSBurnerEvents_TempDirChangedEventHandler m_TempDirChangedDelegate;
        public _IDSBurnerEvents_DeviceStatusEventHandler m_DeviceStatusDelegate;
        public _IDSBurnerEvents_PreEncodeEventHandler m_PreEncodeDelegate;
        /// <summary>
        /// Set to 0 by the constructor; no method in this class reads or changes it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// Passes the three ints through unchanged. If no handler is set, the call returns without
        /// doing anything.
        /// </summary>
        public void PlasmaEvent(int a, int b, int c) {
            if ((this.m_PlasmaEventDelegate != null)) {
                this.m_PlasmaEventDelegate(a, b, c);
            }
        }
        public void StateChanged(DSBurnerStates a, int b, int c) {
            if ((this.m_StateChangedDelegate != null)) {
                this.m_StateChangedDelegate(a, b, c);
            }
        }
        /// <summary>
        /// Elapsed and remaining times arrive as 64-bit longs and are passed on as they are.
        /// </summary>
        public void Timer(DSBurnerStates a, long b, long c) {
            if ((this.m_TimerDelegate != null)) {
                this.m_TimerDelegate(a, b, c);
            }
        }
        public void Progress(DSBurnerStates a, int b, int c) {
            if ((this.m_ProgressDelegate != null)) {
                this.m_ProgressDelegate(a, b, c);
            }
        }
        /// <summary>
        /// The error code is an unsigned 32-bit value, so codes with the high bit set stay positive
        /// here.
        /// </summary>
        public void Error(DSBurnerStates a, uint b) {
            if ((this.m_ErrorDelegate != null)) {
                this.m_ErrorDelegate(a, b);
            }
        }
        /// <summary>
        /// The string is handed to the handler as received; a null path reaches the handler as
        /// null.
        /// </summary>
        public void TempDirChanged(string a) {
            if ((this.m_TempDirChangedDelegate != null)) {
                this.m_TempDirChangedDelegate(a);
            }
        }
        public void DeviceStatus(DeviceStatusCodes a, byte b) {
            if ((this.m_DeviceStatusDelegate != null)) {
                this.m_DeviceStatusDelegate(a, b);
            }
        }
        public void PreEncode(int a, uint b) {
            if ((this.m_PreEncodeDelegate != null)) {
                this.m_PreEncodeDelegate(a, b);
            }
        }
                /// <summary>
                /// The constructor is internal, so only code in this assembly can create sink
                /// helpers. Each assignment sets the value the field would have by default anyway.
                /// </summary>
                internal _IDSBurnerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_PlasmaEventDelegate = null;
            this.m_StateChangedDelegate = null;
            this.m_TimerDelegate = null;
            this.m_ProgressDelegate = null;
            this.m_ErrorDelegate = null;
            this.m_TempDirChangedDelegate = null;
            this.m_DeviceStatusDelegate = null;
            this.m_PreEncodeDelegate = null;
        }
    }
    
    /// <summary>
    /// ComImport together with Guid means that `new CDSBurnSinkClass()` asks COM to create the
    /// class with this CLSID. FCanCreate marks the class as creatable through the type library.
    /// </summary>
    [ComImport()]
    [Guid("AA4CFF38-D18F-4A34-A525-DE14EC87415B")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CDSBurnSinkClass : IDSBurnSink, CDSBurnSink, _IDSBurnerEvents {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means there is no managed body: the runtime
        /// forwards the call to the COM object. DispIds 1 to 4 identify these members for IDispatch
        /// calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        public virtual extern void Busy();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void GetProgress(out int percent);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void GetState([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string strState);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void GetStatus([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrStatus);
        
        /// <summary>
        /// The event-interface methods carry no DispId here. In marks each argument as passed only
        /// from caller to callee.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlasmaEvent([System.Runtime.InteropServices.In()] int lStage, [System.Runtime.InteropServices.In()] int lParam1, [System.Runtime.InteropServices.In()] int lParam2);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void StateChanged([System.Runtime.InteropServices.In()] DSBurnerStates state, [System.Runtime.InteropServices.In()] int lCount, [System.Runtime.InteropServices.In()] int lTotal);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Timer([System.Runtime.InteropServices.In()] DSBurnerStates state, [System.Runtime.InteropServices.In()] long llElapsedTime, [System.Runtime.InteropServices.In()] long llRemainingTime);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Progress([System.Runtime.InteropServices.In()] DSBurnerStates state, [System.Runtime.InteropServices.In()] int lPercent, [System.Runtime.InteropServices.In()] int lTotalPercent);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Error([System.Runtime.InteropServices.In()] DSBurnerStates lastState, [System.Runtime.InteropServices.In()] uint dwErrorCode);
        
        /// <summary>
        /// The string is marshalled as a COM BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void TempDirChanged([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrPath);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void DeviceStatus([System.Runtime.InteropServices.In()] DeviceStatusCodes code, [System.Runtime.InteropServices.In()] byte cDrive);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PreEncode([System.Runtime.InteropServices.In()] int lDSID, [System.Runtime.InteropServices.In()] uint ulFlags);
    }
}
