/*
 * Wraps one preview ActiveX component so a Windows Forms host can drive it as an ordinary control
 * and receive its notifications. AxCDSPrevCtrl is the host-facing control, and each public method
 * forwards one call to the component's interface. AxCDSPrevCtrlEventMulticaster is the sink the
 * component calls back into. Each callback goes from the component to
 * AxCDSPrevCtrlEventMulticaster.MyEvent, then to RaiseOnMyEvent, then to the host's MyEvent
 * handlers. The interface reference and the event connection are only set up when AxHost runs
 * AttachInterfaces and CreateSink, so no forwarding call works before that.
 */
namespace AxDVDPreview {
    
    
    /// <summary>
    /// AxHost creates the component from the class ID passed to the base constructor, which matches
    /// the one in ClsidAttribute. All state the component needs lives behind ocx, so this class
    /// holds no playback state of its own.
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{2b868398-71f8-4848-bad6-6d99fda2d516}")]
    public class AxCDSPrevCtrl : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Set only in AttachInterfaces and null until then. Every forwarding method checks it
        /// first and throws InvalidActiveXStateException while it is null. It also stays null if
        /// the cast to IDSPrevCtrl fails.
        /// </summary>
        private DVDPreview.IDSPrevCtrl ocx;

        /// <summary>
        /// Kept in a field so the sink object stays reachable for as long as the component may call
        /// back into it.
        /// </summary>
        private AxCDSPrevCtrlEventMulticaster eventMulticaster;

        /// <summary>
        /// Created in CreateSink and used only by DetachSink to disconnect the sink. It stays null
        /// if CreateSink's connection attempt throws.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Backing delegate for MyEvent. It holds every subscribed handler as one combined delegate
        /// and is null when none are subscribed.
        /// </summary>
        private _IDSPrevCtrlEvents_MyEventEventHandler _IDSPrevCtrlEvents_MyEventEvent;

        /// <summary>
        /// The class ID string must stay identical to the one in ClsidAttribute, because AxHost
        /// uses it to create the component.
        /// </summary>
        public AxCDSPrevCtrl() : 
                base("2b868398-71f8-4848-bad6-6d99fda2d516") {
        }
        
        /// <summary>
        /// Raised once for each notification the component sends, through the multicaster and
        /// RaiseOnMyEvent. Handlers receive this control as sender.
        /// </summary>
        public event _IDSPrevCtrlEvents_MyEventEventHandler MyEvent {
            // Updates the backing delegate without a lock. It reads the current value, builds a
            // combined delegate, and swaps it in only if the field still holds the value it read.
            add {
                _IDSPrevCtrlEvents_MyEventEventHandler _IDSPrevCtrlEvents_MyEventEvent2 = this._IDSPrevCtrlEvents_MyEventEvent;
                _IDSPrevCtrlEvents_MyEventEventHandler _IDSPrevCtrlEvents_MyEventEvent3;
                do {
                    _IDSPrevCtrlEvents_MyEventEvent3 = _IDSPrevCtrlEvents_MyEventEvent2;
                    // CompareExchange returns the value actually found in the field, and the loop
                    // repeats while that differs from the value used to build the new delegate.
                    // For example, if thread A reads the field as H1 and thread B swaps in H1+H2
                    // first, A's swap fails and returns H1+H2. A then loops, combines with H1+H2,
                    // and no handler is lost.
                    _IDSPrevCtrlEvents_MyEventEvent2 = System.Threading.Interlocked.CompareExchange<_IDSPrevCtrlEvents_MyEventEventHandler>(ref this._IDSPrevCtrlEvents_MyEventEvent, ((_IDSPrevCtrlEvents_MyEventEventHandler)(System.Delegate.Combine(_IDSPrevCtrlEvents_MyEventEvent3, value))), _IDSPrevCtrlEvents_MyEventEvent3);
                } while ((_IDSPrevCtrlEvents_MyEventEvent2 != _IDSPrevCtrlEvents_MyEventEvent3));
            }
            // Same retry loop as add, but using Delegate.Remove. Removing a handler that was never
            // added leaves the field unchanged, and removing the last handler sets it to null.
            remove {
                _IDSPrevCtrlEvents_MyEventEventHandler _IDSPrevCtrlEvents_MyEventEvent2 = this._IDSPrevCtrlEvents_MyEventEvent;
                _IDSPrevCtrlEvents_MyEventEventHandler _IDSPrevCtrlEvents_MyEventEvent3;
                do {
                    _IDSPrevCtrlEvents_MyEventEvent3 = _IDSPrevCtrlEvents_MyEventEvent2;
                    _IDSPrevCtrlEvents_MyEventEvent2 = System.Threading.Interlocked.CompareExchange<_IDSPrevCtrlEvents_MyEventEventHandler>(ref this._IDSPrevCtrlEvents_MyEventEvent, ((_IDSPrevCtrlEvents_MyEventEventHandler)(System.Delegate.Remove(_IDSPrevCtrlEvents_MyEventEvent3, value))), _IDSPrevCtrlEvents_MyEventEvent3);
                } while ((_IDSPrevCtrlEvents_MyEventEvent2 != _IDSPrevCtrlEvents_MyEventEvent3));
            }
        }
        
        /// <summary>
        /// The window handle arrives as an int and is passed through unchanged, along with the four
        /// opaque objects. This wrapper does not inspect any of them.
        /// </summary>
        public virtual void Initialize(int hWndHost, object pDSProjectData, object pGraphManager, object pMenuSelector, object pObjectSelector) {
            if ((this.ocx == null)) {
                // Raised when AttachInterfaces has not set ocx, for example before the component
                // is created. Every method below uses the same guard and names itself in the
                // exception.
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Initialize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Initialize(hWndHost, pDSProjectData, pGraphManager, pMenuSelector, pObjectSelector);
        }
        
        public virtual void StartPreview() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartPreview", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartPreview();
        }
        
        /// <summary>
        /// The menu ID and the event-response flag are passed to the component as given, with no
        /// range check here.
        /// </summary>
        public virtual void PreviewMenu(int nMenuID, bool bRespondToEvents) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PreviewMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PreviewMenu(nMenuID, bRespondToEvents);
        }
        
        /// <summary>
        /// The title ID, chapter number and flag are forwarded unchanged, and any validation
        /// happens inside the component.
        /// </summary>
        public virtual void PreviewTitle(int nTitleID, int nChapterNumber, bool bRespondToEvents) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PreviewTitle", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PreviewTitle(nTitleID, nChapterNumber, bRespondToEvents);
        }
        
        public virtual void Deinitialize() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Deinitialize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Deinitialize();
        }
        
        public virtual void OnLeftArrow() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnLeftArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnLeftArrow();
        }
        
        public virtual void OnRightArrow() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnRightArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnRightArrow();
        }
        
        public virtual void OnUpArrow() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnUpArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnUpArrow();
        }
        
        public virtual void OnDownArrow() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnDownArrow", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnDownArrow();
        }
        
        public virtual void OnEnter() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnEnter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnEnter();
        }
        
        public virtual void OnPlayButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnPlayButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnPlayButton();
        }
        
        public virtual void OnStopButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnStopButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnStopButton();
        }
        
        public virtual void OnPauseButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnPauseButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnPauseButton();
        }
        
        public virtual void OnFastForwardButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnFastForwardButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnFastForwardButton();
        }
        
        public virtual void OnRewindButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnRewindButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnRewindButton();
        }
        
        public virtual void PreviousChapter() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PreviousChapter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PreviousChapter();
        }
        
        public virtual void NextChapter() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NextChapter", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NextChapter();
        }
        
        /// <summary>
        /// Passed by ref, so the caller must supply an initialized variable. The component may
        /// replace it, and the caller sees whatever object the component writes back.
        /// </summary>
        public virtual void GetGraphManager(ref object ppGraphManager) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetGraphManager", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetGraphManager(ref ppGraphManager);
        }
        
        /// <summary>
        /// Takes an ordinal rather than the ID that PreviewTitle uses, and forwards it unchanged.
        /// </summary>
        public virtual void PreviewTitleFromKeypad(int nTitleOrdinal) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PreviewTitleFromKeypad", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PreviewTitleFromKeypad(nTitleOrdinal);
        }
        
        public virtual void StartFirstPlay() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartFirstPlay", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartFirstPlay();
        }
        
        /// <summary>
        /// Passed by ref rather than out, so the caller's variable must be assigned before the
        /// call. The result is whatever value the component leaves in it.
        /// </summary>
        public virtual void IsPlaying(ref bool pbIsPlaying) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsPlaying", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsPlaying(ref pbIsPlaying);
        }
        
        public virtual void ForcePause(bool bForce) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ForcePause", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ForcePause(bForce);
        }
        
        public virtual void SwitchSubpicture(bool bOnOff) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SwitchSubpicture", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SwitchSubpicture(bOnOff);
        }
        
        public virtual void OnMenuButton() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnMenuButton", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnMenuButton();
        }
        
        public virtual void OnPauseMenu() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OnPauseMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.OnPauseMenu();
        }
        
        public virtual void PauseMenuAfterStartPreview() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PauseMenuAfterStartPreview", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PauseMenuAfterStartPreview();
        }
        
        public virtual void DisableMouse(bool bDisable) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisableMouse", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisableMouse(bDisable);
        }
        
        /// <summary>
        /// Unlike IsPlaying, this uses out, so the caller needs no initial value. IsStartingPreview
        /// and IsMenuPlaying follow the same pattern.
        /// </summary>
        public virtual void IsIntro(out bool pbIsIntro) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsIntro", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsIntro(out pbIsIntro);
        }
        
        public virtual void IsStartingPreview(out bool pbIsStartingPreview) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsStartingPreview", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsStartingPreview(out pbIsStartingPreview);
        }
        
        /// <summary>
        /// Both position queries return a double through out. This wrapper leaves the unit and
        /// origin to the component.
        /// </summary>
        public virtual void GetGraphEndPosition(out double pEndPosition) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetGraphEndPosition", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetGraphEndPosition(out pEndPosition);
        }
        
        public virtual void GetGraphCurrentPosition(out double pCurrentPosition) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetGraphCurrentPosition", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetGraphCurrentPosition(out pCurrentPosition);
        }
        
        public virtual void RefreshStillMenu() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RefreshStillMenu", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RefreshStillMenu();
        }
        
        public virtual void IsMenuPlaying(out bool pbIsMenuPlaying) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsMenuPlaying", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsMenuPlaying(out pbIsMenuPlaying);
        }
        
        /// <summary>
        /// Builds the multicaster and connects it to the component's event interface
        /// _IDSPrevCtrlEvents through a connection-point cookie. It reads ocx, so it relies on
        /// AttachInterfaces having run first. Any exception is swallowed, so the control still
        /// works for method calls but MyEvent is never raised.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxCDSPrevCtrlEventMulticaster(this);
                // The cookie connects only the _IDSPrevCtrlEvents interface, so the multicaster
                // receives only the calls that interface declares.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(DVDPreview._IDSPrevCtrlEvents));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Disconnects the sink through the cookie. If CreateSink never set the cookie, the call
        /// fails and the exception is caught here, so DetachSink itself never throws.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Called by AxHost once the component exists, and the only place ocx is assigned. If
        /// GetOcx or the cast throws, the exception is swallowed, ocx stays null, and every
        /// forwarding method then raises InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((DVDPreview.IDSPrevCtrl)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Called only by the multicaster, which is why it is internal. It does nothing when no
        /// handler is subscribed. Otherwise it invokes all combined handlers in subscription order
        /// on the thread the component used for the callback.
        /// </summary>
        internal void RaiseOnMyEvent(object sender, _IDSPrevCtrlEvents_MyEventEvent e) {
            if ((this._IDSPrevCtrlEvents_MyEventEvent != null)) {
                this._IDSPrevCtrlEvents_MyEventEvent(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Carries the single integer the component passes with each notification. The value is copied
    /// unchanged from the callback argument.
    /// </summary>
    public class _IDSPrevCtrlEvents_MyEventEvent {
        
        /// <summary>
        /// Public field rather than property, and holds exactly the int received by
        /// AxCDSPrevCtrlEventMulticaster.MyEvent.
        /// </summary>
        public int lVal;
        
        public _IDSPrevCtrlEvents_MyEventEvent(int lVal) {
            this.lVal = lVal;
        }
    }
    
    /// <summary>
    /// Implements _IDSPrevCtrlEvents so the component can call back into managed code.
    /// ClassInterfaceType.None means COM callers see only that implemented interface, not an extra
    /// class interface.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCDSPrevCtrlEventMulticaster : DVDPreview._IDSPrevCtrlEvents {
        
        /// <summary>
        /// The control that owns this sink. Every notification is routed back through it.
        /// </summary>
        private AxCDSPrevCtrl parent;
        
        public AxCDSPrevCtrlEventMulticaster(AxCDSPrevCtrl parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// Runs once for each notification. It wraps lVal in a new args object and raises it on the
        /// parent, passing the parent itself as sender so handlers see the control rather than this
        /// sink.
        /// </summary>
        public virtual void MyEvent(int lVal) {
            _IDSPrevCtrlEvents_MyEventEvent e = new _IDSPrevCtrlEvents_MyEventEvent(lVal);
            this.parent.RaiseOnMyEvent(parent, e);
        }
    }


    /// <summary>
    /// Signature shared by MyEvent handlers. sender is the AxCDSPrevCtrl, and e holds the
    /// component's integer value.
    /// </summary>
    public delegate void _IDSPrevCtrlEvents_MyEventEventHandler(object sender, _IDSPrevCtrlEvents_MyEventEvent e);
}
