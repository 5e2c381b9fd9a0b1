/*
 * Hosts a native menu-editing ActiveX control inside Windows Forms and forwards each property and
 * method call to it through the IDSMenuEditCtrl interface held in ocx. AxHost creates the native
 * object, then calls AttachInterfaces to fill ocx and CreateSink to connect an event sink to the
 * control's IDSMenuEditorEvents connection point. DetachSink later breaks that link through the
 * saved cookie. Each forwarding member first checks ocx and throws InvalidActiveXStateException
 * when it is null, so no call reaches COM before the object exists. Native notifications come back
 * through the internal Raise methods, which fire three .NET events whose handler lists live in
 * private delegate fields.
 */
namespace AxDVDMenuEditor {
    
    
    /// <summary>
    /// Double-clicking the control in the designer opens a handler for this event. The CLSID here
    /// and the string passed to the base constructor are the same value, and AxHost creates the
    /// native object from the constructor string.
    /// </summary>
    [System.ComponentModel.DefaultEventAttribute("OnEnterTextEditMode")]
    [System.Windows.Forms.AxHost.ClsidAttribute("{3b36f15e-4c32-403f-9606-3b2a94b50c40}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxCDSMenuEditCtrl : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Typed interface to the native control. It is null until AttachInterfaces succeeds, and
        /// every forwarding member throws while it stays null.
        /// </summary>
        private DVDMenuEditor.IDSMenuEditCtrl ocx;
        
        /// <summary>
        /// Sink object built in CreateSink and given this control. It is the object registered with
        /// the native control's event connection point.
        /// </summary>
        private AxCDSMenuEditCtrlEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection handle kept from CreateSink so DetachSink can disconnect the same sink. It
        /// stays null if the connection could not be made.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Backing delegate for OnEnterTextEditMode. It is null when no handler is subscribed, and
        /// the add and remove accessors replace it as a whole, since delegates are immutable.
        /// </summary>
        private System.EventHandler eventOnEnterTextEditMode;
        
        private System.EventHandler eventOnExitTextEditMode;

        /// <summary>
        /// Backing delegate for ViewChanged. Its typed delegate passes handlers an event object
        /// that carries the view id.
        /// </summary>
        private IDSMenuEditorEvents_ViewChangedEventHandler eventViewChanged;

        /// <summary>
        ///Initializes a new instance of the AxCDSMenuEditCtrl class.
        ///</summary>
        public AxCDSMenuEditCtrl() : 
                base("3b36f15e-4c32-403f-9606-3b2a94b50c40") {
        }

        /// <summary>
        ///Occurs when the Text editor mode changes to "edit"
        ///</summary>
        public event System.EventHandler OnEnterTextEditMode {
            // Lock-free subscribe: combine the list that was read with value, and publish the
            // result only if the field still holds that same list.
            add {
                System.EventHandler eventHandler = eventOnEnterTextEditMode;
                System.EventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Combine(prevHandler, value)));
                    // CompareExchange returns what the field held. Suppose this thread read A, but
                    // another thread stored A+B first: the result A+B differs from prevHandler, so
                    // the loop retries and combines A+B with value, and neither change is lost.
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventOnEnterTextEditMode, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
            // Same retry loop, used for unsubscribing.
            remove {
                System.EventHandler eventHandler = eventOnEnterTextEditMode;
                System.EventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    // Delegate.Remove drops the last matching occurrence of value. If value was
                    // never subscribed, the list comes back unchanged; removing the only handler
                    // yields null.
                    System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Remove(prevHandler, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventOnEnterTextEditMode, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
        }
        
        /// <summary>
        ///Occurs when the Text editor mode changes from "edit"
        ///</summary>
        public event System.EventHandler OnExitTextEditMode {
            // Same compare-and-swap subscription as OnEnterTextEditMode, kept on its own field so
            // the two handler lists never mix.
            add {
                System.EventHandler eventHandler = eventOnExitTextEditMode;
                System.EventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Combine(prevHandler, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventOnExitTextEditMode, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
            remove {
                System.EventHandler eventHandler = eventOnExitTextEditMode;
                System.EventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    System.EventHandler newHandler = ((System.EventHandler)(System.Delegate.Remove(prevHandler, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventOnExitTextEditMode, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
        }

        /// <summary>
        ///Called when the view has changed
        ///</summary>
        public event IDSMenuEditorEvents_ViewChangedEventHandler ViewChanged {
            // Same compare-and-swap pattern. Combine and Remove need both delegates to be this
            // exact type, and the strongly typed event guarantees that.
            add {
                IDSMenuEditorEvents_ViewChangedEventHandler eventHandler = eventViewChanged;
                IDSMenuEditorEvents_ViewChangedEventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    IDSMenuEditorEvents_ViewChangedEventHandler newHandler = ((IDSMenuEditorEvents_ViewChangedEventHandler)(System.Delegate.Combine(prevHandler, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventViewChanged, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
            remove {
                IDSMenuEditorEvents_ViewChangedEventHandler eventHandler = eventViewChanged;
                IDSMenuEditorEvents_ViewChangedEventHandler prevHandler;
                do {
                    prevHandler = eventHandler;
                    IDSMenuEditorEvents_ViewChangedEventHandler newHandler = ((IDSMenuEditorEvents_ViewChangedEventHandler)(System.Delegate.Remove(prevHandler, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref eventViewChanged, newHandler, prevHandler);
                }
                while ((eventHandler != prevHandler));
            }
        }
        
        /// <summary>
        /// Hidden from designer serialization, so the form designer never writes code that sets it
        /// before the native object exists, which would throw. DispId 23 ties the property to the
        /// control's dispatch member.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        public virtual ulong isEditMode {
            get {
                // Every member opens with this guard. A null ocx means the native object was not
                // created or its interface could not be obtained; the exception reports the member
                // name and whether it was a get, a set or a call.
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("isEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // The native ulong is passed straight through; this class gives no meaning to its
                // bits.
                return this.ocx.isEditMode;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("isEditMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.isEditMode = value;
            }
        }
        
        /// <summary>
        /// Same pass-through shape as isEditMode, but with an int value and DispId 24.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        public virtual int isSnapGrid {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("isSnapGrid", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.isSnapGrid;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("isSnapGrid", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.isSnapGrid = value;
            }
        }

        /// <summary>
        /// Hands the host window handle and four caller-supplied COM objects straight to the native
        /// editor. Nothing here checks them or records that initialization happened, so the order
        /// of Initialize, DeInitialize and other calls is left to the caller and the control.
        /// </summary>
        public virtual void Initialize(int hWndHost, object pDSProjectData, object pGraphManager, object pMenuSelector, object pObjectSelector) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Initialize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Initialize(hWndHost, pDSProjectData, pGraphManager, pMenuSelector, pObjectSelector);
        }
        
        /// <summary>
        ///Activates/deactivates window associated with the object.
        ///</summary>
        public virtual void Activate(int bActive) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Activate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Activate(bActive);
        }
        
        /// <summary>
        ///Opposite of Initialize, it releases all aquaised Data/Graph/Selector objects
        ///</summary>
        public virtual void DeInitialize() {
            // Only the null guard runs here. Calling it twice, or before Initialize, goes straight
            // to the native control.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DeInitialize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DeInitialize();
        }
        
        public virtual void ViewMenu(uint dwId) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ViewMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ViewMenu(dwId);
        }
        
        /// <summary>
        ///This routine returns the id of the focus object. If there are no objects visible (for example, the menu is totally blank), the menu is returned. Otherwise, the first object being viewed will be returned. The editor will update the object being targeted as objects are selected/viewed.
        ///</summary>
        public virtual void GetIdOfObjectViewed(ref uint pdwId) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetIdOfObjectViewed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // pdwId is ref, so the caller must assign it before the call; afterwards it holds
            // whatever id the control wrote.
            this.ocx.GetIdOfObjectViewed(ref pdwId);
        }
        
        /// <summary>
        ///This routine returns the id of the last focus object viewed, and its text edit mode. An object that is being viewed will be defined as the last object being viewed. If the last mode is not the editor's current mode, then the mode will change. Used for inter-editor history support.
        ///</summary>
        public virtual void GetIdOfLastObjectViewed(ref uint pdwId, ref int pTitleEditMode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetIdOfLastObjectViewed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Both ref arguments are overwritten in place. Per the summary, the call may also
            // switch the editor's mode, so it is not a pure query.
            this.ocx.GetIdOfLastObjectViewed(ref pdwId, ref pTitleEditMode);
        }
        
        /// <summary>
        /// Takes an id and a mode flag in the same types that GetIdOfLastObjectViewed returns (uint
        /// and int), so a pair read there can be passed back unchanged.
        /// </summary>
        public virtual void SaveHistoryWithMode(uint dwId, int bTitleEditMode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SaveHistoryWithMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SaveHistoryWithMode(dwId, bTitleEditMode);
        }
        
        /// <summary>
        ///Sets whether or not the safe zone rectangle should be visible.
        ///</summary>
        public virtual void SetSafeZoneShow(int bShow) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSafeZoneShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetSafeZoneShow(bShow);
        }
        
        /// <summary>
        ///Gets whether or not the safe zone rectangle button is visible.
        ///</summary>
        public virtual void GetSafeZoneShow(ref int pbShow) {
            // Uses the same int flag form as SetSafeZoneShow, so a value read here can be passed
            // straight back to the setter.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSafeZoneShow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetSafeZoneShow(ref pbShow);
        }
        
        /// <summary>
        ///Returns the handle to the text editor on top of the menu object running it.
        ///</summary>
        public virtual object GetTextEditorAgent() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetTextEditorAgent", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Returned as a plain object; callers must cast it or use late binding to reach its
            // members.
            object pRet = this.ocx.GetTextEditorAgent();
            return pRet;
        }
        
        /// <summary>
        ///Play button event handlers, arrows... etc.
        ///</summary>
        public virtual void PlayGraph() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlayGraph", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Play, pause and stop take no arguments and return nothing, so the caller learns
            // nothing here about whether the preview state changed.
            this.ocx.PlayGraph();
        }
        
        /// <summary>
        ///pause button event handlers, arrows... etc. (note that highlight will not be available in this state, and slideshow temporarily converted to button menu)
        ///</summary>
        public virtual void PauseGraph() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PauseGraph", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PauseGraph();
        }
        
        /// <summary>
        ///stop button event handlers, arrows... etc.
        ///</summary>
        public virtual void StopGraph() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopGraph", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StopGraph();
        }
        
        /// <summary>
        ///The object returned from this function can be used to bind the DOM model to the selector, so that focus events are propagated out.
        ///</summary>
        public virtual object GetObjectViewed() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetObjectViewed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The native object is returned as-is, with no wrapping or conversion.
            object ppdispObjectlist = this.ocx.GetObjectViewed();
            return ppdispObjectlist;
        }
        
        /// <summary>
        ///Sets whether or not we are in fast burn mode.
        ///</summary>
        public virtual void SetQuickBurnMode(int bEnable) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetQuickBurnMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetQuickBurnMode(bEnable);
        }
        
        public virtual void SetButtonTextOffset(float fOffsetX, float fOffsetY) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetButtonTextOffset", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Both offsets go through as float, X first and then Y; no range is checked here.
            this.ocx.SetButtonTextOffset(fOffsetX, fOffsetY);
        }
        
        public virtual void SetButtonTextHandle(uint dwEnumHandle) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetButtonTextHandle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The handle is passed as a raw uint; this class neither validates it nor keeps it.
            this.ocx.SetButtonTextHandle(dwEnumHandle);
        }
        
        /// <summary>
        ///Allows the controller to be refreshed as needed.
        ///</summary>
        public virtual void Refresh() {
            // Same signature as Control.Refresh but declared without override, so it hides the
            // base method. A variable typed as this class reaches the native control, while one
            // typed as Control runs the Windows Forms repaint.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Refresh", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Refresh();
        }
        
        /// <summary>
        ///Allows the controller to set the UI busy state based on processing inside the COM layer.
        ///</summary>
        public virtual void SetBusy(int bBusy) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetBusy", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The flag is forwarded unchanged. This class keeps no copy of the busy state and has
            // no getter for it.
            this.ocx.SetBusy(bBusy);
        }
        
        /// <summary>
        /// The int flag is passed through as is and not converted to bool here.
        /// </summary>
        public virtual void SwitchPrevWnd(int bGraphRefreshing) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SwitchPrevWnd", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SwitchPrevWnd(bGraphRefreshing);
        }
        
        /// <summary>
        ///Call to indicate wheter or not the grid should be enabled for movement purposes.
        ///</summary>
        public virtual void SetGridMovement(int bGridMove) {
            // Set and Get share the int flag form. GetGridMovement writes into a ref argument,
            // which the caller must assign before the call.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetGridMovement", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetGridMovement(bGridMove);
        }
        
        /// <summary>
        ///Get whether or not the grid should be enabled for movement purposes.
        ///</summary>
        public virtual void GetGridMovement(ref int pbGridMove) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetGridMovement", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetGridMovement(ref pbGridMove);
        }

        /// <summary>
        /// Unlike the grid and safe-zone settings, mute has no matching getter, so a host that
        /// needs the current state must track it itself.
        /// </summary>
        public virtual void SetMute(int bMute) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMute", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMute(bMute);
        }

        /// <summary>
        /// AxHost calls this once the native object and its interfaces are in place. The sink is
        /// built first because the cookie constructor connects it to the IDSMenuEditorEvents
        /// connection point right away.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxCDSMenuEditCtrlEventMulticaster(this);
                // If ocx is null or the control lacks that connection point, the constructor
                // throws, the catch drops the error and cookie stays null, so no native events
                // reach the Raise methods through this sink.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(DVDMenuEditor.IDSMenuEditorEvents));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Counterpart to CreateSink. It relies on the cookie saved there, so it only has an effect
        /// after a successful connect.
        /// </summary>
        protected override void DetachSink() {
            try {
                // When cookie is null this throws NullReferenceException, which the catch discards
                // so teardown carries on.
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// AxHost calls this after creating the native object. The cast fetches the IDSMenuEditCtrl
        /// interface that every forwarding member uses.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // If the object does not support the interface, the cast throws, the catch ignores
                // it and ocx stays null. Later calls then fail with InvalidActiveXStateException.
                this.ocx = ((DVDMenuEditor.IDSMenuEditCtrl)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can fire the event. With no subscribers nothing
        /// happens, and handlers run on whatever thread calls this.
        /// </summary>
        internal void RaiseOnOnEnterTextEditMode(object sender, System.EventArgs e) {
            if ((this.eventOnEnterTextEditMode != null)) {
                this.eventOnEnterTextEditMode(sender, e);
            }
        }
        
        /// <summary>
        /// Same pattern for the exit notification; sender and e pass through untouched.
        /// </summary>
        internal void RaiseOnOnExitTextEditMode(object sender, System.EventArgs e) {
            if ((this.eventOnExitTextEditMode != null)) {
                this.eventOnExitTextEditMode(sender, e);
            }
        }

        /// <summary>
        /// Passes the event object through unchanged, so handlers read the view id from e.dwId.
        /// </summary>
        internal void RaiseOnViewChanged(object sender, IDSMenuEditorEvents_ViewChangedEvent e) {
            if ((this.eventViewChanged != null)) {
                this.eventViewChanged(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Carries the id from a view change in a public, writable field. All handlers in one
    /// invocation list get the same object, so a handler that changes dwId changes it for every
    /// handler after it.
    /// </summary>
    public class IDSMenuEditorEvents_ViewChangedEvent {
        public uint dwId;

        public IDSMenuEditorEvents_ViewChangedEvent(uint dwId) {
            this.dwId = dwId;
        }
    }

    /// <summary>
    /// Signature required for ViewChanged handlers; sender is whatever value the raiser passes in.
    /// </summary>
    public delegate void IDSMenuEditorEvents_ViewChangedEventHandler(object sender, IDSMenuEditorEvents_ViewChangedEvent e);
}
