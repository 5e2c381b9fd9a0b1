/*
 * Exposes a native COM menu-editing control to managed code and turns its outgoing COM events into
 * .NET delegate calls. Calls from managed code go through CDSMenuEditCtrlClass and the
 * IDSMenuEditCtrl dual interface straight to the native object. Events go the other way. An event
 * provider holds the control's connection point container, and each handler added through it gets
 * its own sink helper. That sink is advised on one shared connection point, and the native control
 * calls it back. All sinks share that connection point, which is looked up when the first handler
 * is added and released when the last one is removed.
 */
namespace DVDMenuEditor
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    
    /// <summary>
    /// Receives callbacks from the native control through the connection point and forwards each
    /// one to whichever delegate field is set. No class interface is generated, so COM sees only
    /// IDSMenuEditorEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IDSMenuEditorEvents_SinkHelper : IDSMenuEditorEvents
    {
        
        /// <summary>
        /// Cookie returned by Advise, kept so the provider can pass it to Unadvise when this sink's
        /// handler is removed; stays 0 until the sink is advised.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The provider sets only one of the three delegate fields per sink, so each sink carries
        /// exactly one handler and ignores the other two events.
        /// </summary>
        public IDSMenuEditorEvents_OnEnterTextEditModeEventHandler m_OnEnterTextEditModeDelegate;
        
        public IDSMenuEditorEvents_OnExitTextEditModeEventHandler m_OnExitTextEditModeDelegate;
        
        public IDSMenuEditorEvents_ViewChangedEventHandler m_ViewChangedDelegate;
        
        /// <summary>
        /// The null check is what makes sinks advised for OnExitTextEditMode or ViewChanged ignore
        /// this callback, since the connection point calls every advised sink for every event.
        /// </summary>
        public void OnEnterTextEditMode()
        {
            if ((this.m_OnEnterTextEditModeDelegate != null))
            {
                this.m_OnEnterTextEditModeDelegate();
            }
        }
        
        public void OnExitTextEditMode()
        {
            if ((this.m_OnExitTextEditModeDelegate != null))
            {
                this.m_OnExitTextEditModeDelegate();
            }
        }
        
        /// <summary>
        /// The id from the native control is passed to the handler unchanged.
        /// </summary>
        public void ViewChanged(uint dwId)
        {
            if ((this.m_ViewChangedDelegate != null))
            {
                this.m_ViewChangedDelegate(dwId);
            }
        }
        
        /// <summary>
        /// Internal, so only the provider creates sinks; it fills in the cookie and one delegate
        /// right after construction.
        /// </summary>
        internal IDSMenuEditorEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnEnterTextEditModeDelegate = null;
            this.m_OnExitTextEditModeDelegate = null;
            this.m_ViewChangedDelegate = null;
        }
    }
    
    /// <summary>
    /// Implements add and remove for the three events by managing one COM sink per handler. Every
    /// add and remove locks on the provider, so they are serialized with each other.
    /// </summary>
    internal sealed class IDSMenuEditorEvents_EventProvider : IDSMenuEditorEvents_Event, IDisposable
    {
        
        /// <summary>
        /// A weak reference, so the provider does not keep the control alive. Init reads Target, so
        /// the container must still be alive when the first handler is added.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// Sinks for all three events in one list, one entry per added handler. It is null until
        /// Init runs and is set back to null after the last removal.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means no connection is held; every add checks this and calls Init to reconnect.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Asks the container for the connection point of the events interface and starts a fresh
        /// sink list. It runs only when the connection point is null, so no live sinks are dropped.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            // The Guid(byte[]) constructor takes the interface id as its 16 raw bytes.
            Guid tmpIID = new Guid(new byte[] {176, 86, 213, 121, 116, 46, 254, 73, 183, 40, 201, 68, 18, 6, 226, 185});
            ((IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            this.m_ConnectionPoint = tmpConnectionPoint;
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Each call advises a new sink, even for a handler already added. Adding the same handler
        /// twice gives two sinks, so the handler runs twice per event and needs two removes.
        /// </summary>
        public void add_OnEnterTextEditMode(IDSMenuEditorEvents_OnEnterTextEditModeEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDSMenuEditorEvents_SinkHelper tmpSinkHelper = new IDSMenuEditorEvents_SinkHelper();
                int tmpCookie = 0;
                // Advise hands the sink to the native control; from then on the control can call
                // it.
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                // Store the cookie now so that remove can Unadvise this exact sink later.
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_OnEnterTextEditModeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Removes at most one sink, the first whose delegate Equals the handler, meaning the same
        /// target and method. If nothing was added, or no sink matches, nothing happens.
        /// </summary>
        public void remove_OnEnterTextEditMode(IDSMenuEditorEvents_OnEnterTextEditModeEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // tmpCount is the count before removal. The loop breaks right after RemoveAt,
                    // so the shifted indices are never read.
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIdx = 0; (tmpIdx < tmpCount); tmpIdx = (tmpIdx + 1))
                    {
                        IDSMenuEditorEvents_SinkHelper tmpSinkHelper = ((IDSMenuEditorEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIdx]));
                        if ((((tmpSinkHelper.m_OnEnterTextEditModeDelegate != null) 
                                    && tmpSinkHelper.m_OnEnterTextEditModeDelegate.Equals(handler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIdx);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // A count of 1 before removal means the list is now empty, so the
                            // shared connection point is released and both fields are nulled. The
                            // next add then runs Init again. For example: add A, add B, remove A
                            // (count was 2, connection kept), remove B (count was 1, connection
                            // released).
                            if ((tmpCount == 1))
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as add_OnEnterTextEditMode, but the handler goes in the exit-edit delegate
        /// field of its own sink.
        /// </summary>
        public void add_OnExitTextEditMode(IDSMenuEditorEvents_OnExitTextEditModeEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDSMenuEditorEvents_SinkHelper tmpSinkHelper = new IDSMenuEditorEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_OnExitTextEditModeDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches only sinks whose exit-edit delegate is set. A sink for another event holding the
        /// same delegate object is therefore never removed here.
        /// </summary>
        public void remove_OnExitTextEditMode(IDSMenuEditorEvents_OnExitTextEditModeEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIdx = 0; (tmpIdx < tmpCount); tmpIdx = (tmpIdx + 1))
                    {
                        IDSMenuEditorEvents_SinkHelper tmpSinkHelper = ((IDSMenuEditorEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIdx]));
                        if ((((tmpSinkHelper.m_OnExitTextEditModeDelegate != null) 
                                    && tmpSinkHelper.m_OnExitTextEditModeDelegate.Equals(handler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIdx);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount == 1))
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern as the other adds; the sink stores a handler that takes the view id.
        /// </summary>
        public void add_ViewChanged(IDSMenuEditorEvents_ViewChangedEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                IDSMenuEditorEvents_SinkHelper tmpSinkHelper = new IDSMenuEditorEvents_SinkHelper();
                int tmpCookie = 0;
                this.m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ViewChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }
        
        /// <summary>
        /// Same single-sink removal and last-sink release as the other removes, but keyed on the
        /// ViewChanged delegate.
        /// </summary>
        public void remove_ViewChanged(IDSMenuEditorEvents_ViewChangedEventHandler handler)
        {
            lock (this)
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIdx = 0; (tmpIdx < tmpCount); tmpIdx = (tmpIdx + 1))
                    {
                        IDSMenuEditorEvents_SinkHelper tmpSinkHelper = ((IDSMenuEditorEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIdx]));
                        if ((((tmpSinkHelper.m_ViewChangedDelegate != null) 
                                    && tmpSinkHelper.m_ViewChangedDelegate.Equals(handler)) 
                                    == true))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(tmpIdx);
                            this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            if ((tmpCount == 1))
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        event IDSMenuEditorEvents_OnEnterTextEditModeEventHandler IDSMenuEditorEvents_Event.OnEnterTextEditMode
        {
            add { this.add_OnEnterTextEditMode(value); }
            remove { this.remove_OnEnterTextEditMode(value); }
        }
        
        event IDSMenuEditorEvents_OnExitTextEditModeEventHandler IDSMenuEditorEvents_Event.OnExitTextEditMode
        {
            add { this.add_OnExitTextEditMode(value); }
            remove { this.remove_OnExitTextEditMode(value); }
        }
        
        event IDSMenuEditorEvents_ViewChangedEventHandler IDSMenuEditorEvents_Event.ViewChanged
        {
            add { this.add_ViewChanged(value); }
            remove { this.remove_ViewChanged(value); }
        }
        
        /// <summary>
        /// Only records a weak reference; no COM call happens until the first handler is added. The
        /// cast throws InvalidCastException if the container does not implement
        /// IConnectionPointContainer.
        /// </summary>
        public IDSMenuEditorEvents_EventProvider(object container)
        {
            this.m_wkConnectionPointContainer = new WeakReference(((IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Unadvises every sink still connected, releases the shared connection point and
        /// suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if ((this.m_ConnectionPoint != null))
                {
                    int tmpCount = this.m_aEventSinkHelpers.Count;
                    for (int tmpIdx = 0; (tmpIdx < tmpCount); tmpIdx = (tmpIdx + 1))
                    {
                        IDSMenuEditorEvents_SinkHelper tmpSinkHelper = ((IDSMenuEditorEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIdx]));
                        this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Creating this class with new asks COM to create the native object for the GUID given.
    /// ComSourceInterfaces names the events interface the control raises through its connection
    /// point. Every method is an extern InternalCall, so the runtime forwards it to the native
    /// object with no managed body.
    /// </summary>
    [GuidAttribute("3B36F15E-4C32-403F-9606-3B2A94B50C40"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("DVDMenuEditor.IDSMenuEditorEvents\0\0")]
    [ComImport()]
    public class CDSMenuEditCtrlClass : IDSMenuEditCtrl, CDSMenuEditCtrl, IDSMenuEditorEvents_Event
    {
        /// <summary>
        /// The host window handle is passed as an int (OLE_HANDLE). The four collaborators are
        /// marshalled as plain IUnknown pointers, so any COM object can be passed and the native
        /// side decides which interfaces it needs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Initialize([In, ComAliasName("stdole.OLE_HANDLE")] int hWndHost, [In, MarshalAs(UnmanagedType.IUnknown)] object pDSProjectData, [In, MarshalAs(UnmanagedType.IUnknown)] object pGraphManager, [In, MarshalAs(UnmanagedType.IUnknown)] object pMenuSelector, [In, MarshalAs(UnmanagedType.IUnknown)] object pObjectSelector);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void Activate([In] int bActive);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void DeInitialize();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void ViewMenu([In] uint dwId);
        
        /// <summary>
        /// The id comes back through the ref parameter rather than a return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        public virtual extern void GetIdOfObjectViewed([In] ref uint pdwId);
        
        /// <summary>
        /// Returns two values through ref parameters: an id and an int flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void GetIdOfLastObjectViewed([In] ref uint pdwId, [In] ref int pTitleEditMode);
        
        /// <summary>
        /// Takes an id and an int flag, the same shape that GetIdOfLastObjectViewed returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void SaveHistoryWithMode([In] uint dwId, [In] int bTitleEditMode);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void SetSafeZoneShow([In] int bShow);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void GetSafeZoneShow([In] ref int pbShow);
        
        /// <summary>
        /// The result is returned as raw IUnknown, so callers must cast it to the interface they
        /// expect.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetTextEditorAgent();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void PlayGraph();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void PauseGraph();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern void StopGraph();

        /// <summary>
        /// Also returned as IUnknown, with no typed wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetObjectViewed();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void SetQuickBurnMode([In] int bEnable);
        
        /// <summary>
        /// The X and Y offsets are passed as two separate single-precision floats.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        public virtual extern void SetButtonTextOffset([In] float fOffsetX, [In] float fOffsetY);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        public virtual extern void SetButtonTextHandle([In] uint dwEnumHandle);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        public virtual extern void Refresh();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        public virtual extern void SetBusy([In] int bBusy);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern void SwitchPrevWnd([In] int bGraphRefreshing);
        
        /// <summary>
        /// Int flags such as this one, prefixed b, carry COM BOOL values, where zero means false;
        /// GetGridMovement reads the value back through a ref int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        public virtual extern void SetGridMovement([In] int bGridMove);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        public virtual extern void GetGridMovement([In] ref int pbGridMove);

        [DispId(23)]
        public virtual extern ulong isEditMode
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
            set;
        }

        [DispId(24)]
        public virtual extern int isSnapGrid
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        public virtual extern void SetMute([In] int bMute);

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event IDSMenuEditorEvents_OnEnterTextEditModeEventHandler OnEnterTextEditMode;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event IDSMenuEditorEvents_OnExitTextEditModeEventHandler OnExitTextEditMode;

        [method: MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern event IDSMenuEditorEvents_ViewChangedEventHandler ViewChanged;

    }
    
    /// <summary>
    /// For a ComImport interface, declaration order defines the vtable layout, so members must not
    /// be reordered or removed. The DispIds match those on CDSMenuEditCtrlClass, so late-bound
    /// IDispatch callers reach the same methods.
    /// </summary>
    [ComImport(), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [GuidAttribute("0252B3E5-79FB-48EE-BFE9-10C99126821A")]
    public interface IDSMenuEditCtrl
    {
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Initialize([In, ComAliasName("stdole.OLE_HANDLE")] int hWndHost, [In, MarshalAs(UnmanagedType.IUnknown)] object pDSProjectData, [In, MarshalAs(UnmanagedType.IUnknown)] object pGraphManager, [In, MarshalAs(UnmanagedType.IUnknown)] object pMenuSelector, [In, MarshalAs(UnmanagedType.IUnknown)] object pObjectSelector);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Activate([In] int bActive);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void DeInitialize();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void ViewMenu([In] uint dwId);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void GetIdOfObjectViewed([In] ref uint pdwId);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void GetIdOfLastObjectViewed([In] ref uint pdwId, [In] ref int pTitleEditMode);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void SaveHistoryWithMode([In] uint dwId, [In] int bTitleEditMode);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void SetSafeZoneShow([In] int bShow);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void GetSafeZoneShow([In] ref int pbShow);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTextEditorAgent();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void PlayGraph();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void PauseGraph();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void StopGraph();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetObjectViewed();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void SetQuickBurnMode([In] int bEnable);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        void SetButtonTextOffset([In] float fOffsetX, [In] float fOffsetY);
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        void SetButtonTextHandle([In] uint dwEnumHandle);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        void Refresh();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        void SetBusy([In] int bBusy);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        void SwitchPrevWnd([In] int bGraphRefreshing);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        void SetGridMovement([In] int bGridMove);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        void GetGridMovement([In] ref int pbGridMove);

        [DispId(23)]
        ulong isEditMode
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
            set;
        }

        [DispId(24)]
        int isSnapGrid
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        void SetMute([In] int bMute);
}
    
    /// <summary>
    /// Callback interface that the native control calls on each advised sink. The sink helper
    /// implements it, and the DispIds 1 to 3 identify the three events to dispatch callers.
    /// </summary>
    [ComImport(), GuidAttribute("79D556B0-2E74-49FE-B728-C9441206E2B9")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDSMenuEditorEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void OnEnterTextEditMode();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void OnExitTextEditMode();
        
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void ViewChanged([In] uint dwId);
}
    
    /// <summary>
    /// These delegates are hidden from COM and exist only for managed subscribers. Each sink helper
    /// stores one of them.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDSMenuEditorEvents_OnEnterTextEditModeEventHandler();
    
    [ComVisible(false)]
    public delegate void IDSMenuEditorEvents_OnExitTextEditModeEventHandler();
    
    [ComVisible(false)]
    public delegate void IDSMenuEditorEvents_ViewChangedEventHandler([In] uint dwId);
}
