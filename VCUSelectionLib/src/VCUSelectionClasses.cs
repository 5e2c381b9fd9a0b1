#pragma warning disable 1591

namespace VCUSelectionLib
{
    /// <summary>
    /// Creatable COM class for the async selection interface; construction throws a COMException
    /// when no class is registered under this GUID. ClassInterfaceType.None means no class
    /// interface is generated, so callers reach the object only through IVCUSelectionAsync or
    /// VCUSelectionAsync. Unlike VCUSelectionClass it has no events and no get_SelectionCount, so
    /// its methods begin at DispId 2.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("65D07FC2-2AD8-43B5-9813-2DDF109B21F9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class VCUSelectionAsyncClass : IVCUSelectionAsync, VCUSelectionAsync
    {
        
        /// <summary>
        /// Forwards to IVCUSelectionAsync.GetSelection: dwVCST and a signed 32-bit index go in, and
        /// an unsigned 32-bit value comes back. The COM object decides which indexes are valid, and
        /// a failing HRESULT surfaces as an exception rather than a return code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint GetSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int index);
        
        /// <summary>
        /// The VARIANT the COM object writes comes back as a managed object in pSelectionArrary,
        /// and the caller casts it to the type it expects. Nothing is sent in through this
        /// parameter because it is out only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetSelectionArray([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pSelectionArrary);
        
        /// <summary>
        /// Both arguments are unsigned 32-bit values passed to the COM object as given; nothing in
        /// these declarations interprets dwCookie, and a dwCookie argument also comes with each
        /// IVCUSelectionEvents notification.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearSelectionAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// bClearSelection is a 32-bit int sent as a Win32 BOOL, so 0 means false and any other
        /// value means true; dwSelection is one unsigned 32-bit value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddSelectionAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] int bClearSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// Takes the same dwVCST, value and cookie as AddSelectionAsync, without the clear flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSelectionAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// The managed object the caller supplies in pSelectionArray is converted to a VARIANT and
        /// passed by reference; the other arguments match AddSelectionAsync.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddMultipleSelectionAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pSelectionArray, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] int bClearSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// Same array marshaling as AddMultipleSelectionAsync, without the clear flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveMultipleSelectionAsync([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pSelectionArray, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
    }
    
    /// <summary>
    /// Creatable COM class for the main selection object; new VCUSelection() lands here through the
    /// CoClass attribute. ComSourceInterfaces names IVCUSelectionEvents as its outgoing interface,
    /// with the list ended by two NUL characters, which tells the runtime where to connect a
    /// handler that subscribes to one of its events.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("A9E9B612-C40E-49C4-9DC1-84313C616805")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("VCUSelectionLib.IVCUSelectionEvents\0\0")]
    public class VCUSelectionClass : IVCUSelection, VCUSelection, IVCUSelectionEvents_Event
    {
        
        /// <summary>
        /// Called as an ordinary method rather than a C# property; returns an unsigned 32-bit value
        /// for the given dwVCST. DispId 1 is the one member IVCUSelectionAsync lacks.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint get_SelectionCount([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST);
        
        /// <summary>
        /// Same marshaling as VCUSelectionAsyncClass.GetSelection: a signed 32-bit index goes in,
        /// an unsigned 32-bit value comes out, and failures arrive as exceptions.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern uint GetSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)] int index);
        
        /// <summary>
        /// Out-only VARIANT returned as a managed object for the caller to cast.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetSelectionArray([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pSelectionArrary);
        
        /// <summary>
        /// Counterpart of ClearSelectionAsync with the same DispId and arguments.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// bClearSelection goes over as a 4-byte BOOL: 0 is false and any other value is true.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] int bClearSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// Same arguments as AddSelection, minus the clear flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// The managed object in pSelectionArray is converted to a VARIANT and passed by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void AddMultipleSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pSelectionArray, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)] int bClearSelection, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// Matches AddMultipleSelection without the clear flag.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RemoveMultipleSelection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pSelectionArray, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwCookie);
        
        /// <summary>
        /// The five events have no managed storage. Adding or removing a handler goes through the
        /// runtime's COM event support for IVCUSelectionEvents, the source interface named above.
        /// The handler runs when the COM object calls the matching method.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event IVCUSelectionEvents_SelectionClearedEventHandler SelectionCleared;
        
        /// <summary>
        /// The handler gets dwVCST, dwAddedSelection, the bSelectionCleared flag and dwCookie, in
        /// that order.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event IVCUSelectionEvents_SelectionAddedEventHandler SelectionAdded;
        
        /// <summary>
        /// The removed value arrives in the parameter named dwAddedSelection.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event IVCUSelectionEvents_SelectionRemovedEventHandler SelectionRemoved;
        
        /// <summary>
        /// Carries no list of the added values, only dwVCST, the flag and dwCookie, so a handler
        /// that needs the values has to query the object.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event IVCUSelectionEvents_MultipleSelectionAddedEventHandler MultipleSelectionAdded;
        
        /// <summary>
        /// Likewise reports only dwVCST and dwCookie.
        /// </summary>
        [method: System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern event IVCUSelectionEvents_MultipleSelectionRemovedEventHandler MultipleSelectionRemoved;
    }
    
    /// <summary>
    /// Outgoing interface for menu selection changes, reachable only through IDispatch. The source
    /// calls SelectionChanged by DispId, so the DispId, not the method's position or name, must
    /// match what the source fires.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("970923D6-9EC6-4C23-A470-593D777C2200")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IVCUMenuSelectionEvents
    {
        /// <summary>
        /// Reports only the dwVCST value as an unsigned 32-bit integer; no cookie and no changed
        /// values are passed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SelectionChanged([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST);
    }
    
    /// <summary>
    /// Managed handler type for SelectionChanged, hidden from COM. VCUMenuSelectionClass declares
    /// its SelectionChanged event with this type, and _IVCUMenuSelectionEvents_SinkHelper holds one
    /// in m_SelectionChangedDelegate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IVCUMenuSelectionEvents_SelectionChangedEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] uint dwVCST);
}
