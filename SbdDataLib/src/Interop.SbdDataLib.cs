/*
 * Receives production-data notifications through the IVCEProductionDataEvents interface and relays
 * each one to a delegate held in a matching public field. The code that creates the sink assigns
 * the delegates it wants. Each interface method checks its own field and, when it is set, calls it
 * with the arguments it received, so notifications without a delegate are dropped. The fields are
 * the only state and are independent of one another: setting or clearing one affects no other
 * notification.
 */
namespace SbdDataLib {
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    
    
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated for COM clients, so the object
    /// is reached only through the interfaces it implements, here IVCEProductionDataEvents; FHidden
    /// marks the type as hidden in type-library browsers.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class IVCEProductionDataEvents_SinkHelper : IVCEProductionDataEvents {
        
        /// <summary>
        /// One public delegate field per notification, each typed to its own handler delegate so
        /// its signature matches the method that calls it. Plain assignment replaces any earlier
        /// handler, while += on the field combines handlers into a multicast delegate.
        /// </summary>
        public IVCEProductionDataEvents_OnProductionPanelAddedEventHandler m_OnProductionPanelAddedDelegate;
        
        public IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler m_OnProductionPanelDeletedDelegate;
        
        public IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler m_OnProductionMultiPanelAddedDelegate;
        
        public IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler m_OnProductionMultiPanelDeletedDelegate;
        
        public IVCEProductionDataEvents_OnProductionEffectAddedEventHandler m_OnProductionEffectAddedDelegate;
        
        public IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler m_OnProductionEffectDeletedDelegate;
        
        public IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler m_OnProductionStartUndoBlockDelegate;
        
        public IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler m_OnProductionEndUndoBlockDelegate;
        
        public IVCEProductionDataEvents_OnProductionNewEventHandler m_OnProductionNewDelegate;
        
        public IVCEProductionDataEvents_OnProductionOpenedEventHandler m_OnProductionOpenedDelegate;
        
        public IVCEProductionDataEvents_OnProductionUndoRedoEventHandler m_OnProductionUndoRedoDelegate;
        
        public IVCEProductionDataEvents_OnProductionTimingChangedEventHandler m_OnProductionTimingChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionColorChangedEventHandler m_OnProductionColorChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler m_OnProductionFileNameChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionRotationChangedEventHandler m_OnProductionRotationChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler m_OnProductionThumbnailChangedDelegate;
        
        public IVCEProductionDataEvents_OnEditableStateChangedEventHandler m_OnEditableStateChangedDelegate;
        
        public IVCEProductionDataEvents_OnMuteStateChangedEventHandler m_OnMuteStateChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler m_OnProductionEffectDataChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler m_OnProductionBkgndChangedDelegate;
        
        public IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler m_OnProductionEditingFrameChangedDelegate;
        
        public IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler m_OnProduction3DSourceTypeChangedDelegate;
        
        public IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler m_OnProduction3DEyePrecedenceChangedDelegate;
        
        /// <summary>
        /// Only the constructor writes this field, setting it to zero, and no method in this class
        /// reads it.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Every handler follows this pattern: if the field is null the call returns and the
        /// notification is lost, otherwise the delegate runs synchronously on the calling thread
        /// with a unchanged. For a multicast delegate the targets run in order, and an exception
        /// from one stops the rest and propagates to the caller of this method.
        /// </summary>
        public void OnProductionPanelAdded(object a) {
            if ((this.m_OnProductionPanelAddedDelegate != null)) {
                this.m_OnProductionPanelAddedDelegate(a);
            }
        }
        
        public void OnProductionPanelDeleted(object a) {
            if ((this.m_OnProductionPanelDeletedDelegate != null)) {
                this.m_OnProductionPanelDeletedDelegate(a);
            }
        }
        
        /// <summary>
        /// Unlike the panel add and delete methods, which pass an object, the multi-panel variants
        /// pass a uint, so handlers receive a value rather than a reference.
        /// </summary>
        public void OnProductionMultiPanelAdded(uint a) {
            if ((this.m_OnProductionMultiPanelAddedDelegate != null)) {
                this.m_OnProductionMultiPanelAddedDelegate(a);
            }
        }
        
        public void OnProductionMultiPanelDeleted(uint a) {
            if ((this.m_OnProductionMultiPanelDeletedDelegate != null)) {
                this.m_OnProductionMultiPanelDeletedDelegate(a);
            }
        }
        
        public void OnProductionEffectAdded(object a) {
            if ((this.m_OnProductionEffectAddedDelegate != null)) {
                this.m_OnProductionEffectAddedDelegate(a);
            }
        }
        
        public void OnProductionEffectDeleted(object a) {
            if ((this.m_OnProductionEffectDeletedDelegate != null)) {
                this.m_OnProductionEffectDeletedDelegate(a);
            }
        }
        
        /// <summary>
        /// Start and end of an undo block arrive as separate calls, this one with no arguments and
        /// the end with a bool; a handler that pairs them has to keep its own state between the
        /// calls, since this class records nothing.
        /// </summary>
        public void OnProductionStartUndoBlock() {
            if ((this.m_OnProductionStartUndoBlockDelegate != null)) {
                this.m_OnProductionStartUndoBlockDelegate();
            }
        }
        
        /// <summary>
        /// The bool a is forwarded as it arrives; this class gives no meaning to true or false.
        /// </summary>
        public void OnProductionEndUndoBlock(bool a) {
            if ((this.m_OnProductionEndUndoBlockDelegate != null)) {
                this.m_OnProductionEndUndoBlockDelegate(a);
            }
        }
        
        /// <summary>
        /// New, opened and undo/redo carry no arguments, so a handler learns only that the event
        /// happened; nothing else reaches it through this class.
        /// </summary>
        public void OnProductionNew() {
            if ((this.m_OnProductionNewDelegate != null)) {
                this.m_OnProductionNewDelegate();
            }
        }
        
        public void OnProductionOpened() {
            if ((this.m_OnProductionOpenedDelegate != null)) {
                this.m_OnProductionOpenedDelegate();
            }
        }
        
        public void OnProductionUndoRedo() {
            if ((this.m_OnProductionUndoRedoDelegate != null)) {
                this.m_OnProductionUndoRedoDelegate();
            }
        }
        
        public void OnProductionTimingChanged(object a) {
            if ((this.m_OnProductionTimingChangedDelegate != null)) {
                this.m_OnProductionTimingChangedDelegate(a);
            }
        }
        
        public void OnProductionColorChanged(object a) {
            if ((this.m_OnProductionColorChangedDelegate != null)) {
                this.m_OnProductionColorChangedDelegate(a);
            }
        }
        
        public void OnProductionFileNameChanged(object a) {
            if ((this.m_OnProductionFileNameChangedDelegate != null)) {
                this.m_OnProductionFileNameChangedDelegate(a);
            }
        }
        
        public void OnProductionRotationChanged(object a) {
            if ((this.m_OnProductionRotationChangedDelegate != null)) {
                this.m_OnProductionRotationChangedDelegate(a);
            }
        }
        
        public void OnProductionThumbnailChanged(object a) {
            if ((this.m_OnProductionThumbnailChangedDelegate != null)) {
                this.m_OnProductionThumbnailChangedDelegate(a);
            }
        }
        
        /// <summary>
        /// The editable-state notification has no argument, while the mute-state one below passes
        /// an object.
        /// </summary>
        public void OnEditableStateChanged() {
            if ((this.m_OnEditableStateChangedDelegate != null)) {
                this.m_OnEditableStateChangedDelegate();
            }
        }
        
        public void OnMuteStateChanged(object a) {
            if ((this.m_OnMuteStateChangedDelegate != null)) {
                this.m_OnMuteStateChangedDelegate(a);
            }
        }
        
        /// <summary>
        /// The only two-argument notification: a and b are passed in the same order, and the int b
        /// gets no range check here.
        /// </summary>
        public void OnProductionEffectDataChanged(object a, int b) {
            if ((this.m_OnProductionEffectDataChangedDelegate != null)) {
                this.m_OnProductionEffectDataChangedDelegate(a, b);
            }
        }
        
        public void OnProductionBkgndChanged() {
            if ((this.m_OnProductionBkgndChangedDelegate != null)) {
                this.m_OnProductionBkgndChangedDelegate();
            }
        }
        
        /// <summary>
        /// The double a is passed straight through with no rounding or range check, so a handler
        /// sees exactly what the caller sent, NaN or negative values included.
        /// </summary>
        public void OnProductionEditingFrameChanged(double a) {
            if ((this.m_OnProductionEditingFrameChangedDelegate != null)) {
                this.m_OnProductionEditingFrameChangedDelegate(a);
            }
        }
        
        /// <summary>
        /// The two 3D notifications each pass an object that is forwarded without casting, so any
        /// type check falls to the handler.
        /// </summary>
        public void OnProduction3DSourceTypeChanged(object a) {
            if ((this.m_OnProduction3DSourceTypeChangedDelegate != null)) {
                this.m_OnProduction3DSourceTypeChangedDelegate(a);
            }
        }
        
        public void OnProduction3DEyePrecedenceChanged(object a) {
            if ((this.m_OnProduction3DEyePrecedenceChangedDelegate != null)) {
                this.m_OnProduction3DEyePrecedenceChangedDelegate(a);
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink. The assignments repeat the
        /// defaults the runtime already gives fields, leaving every delegate null and the integer
        /// zero, so every notification is ignored until a field is set.
        /// </summary>
        internal IVCEProductionDataEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnProductionPanelAddedDelegate = null;
            this.m_OnProductionPanelDeletedDelegate = null;
            this.m_OnProductionMultiPanelAddedDelegate = null;
            this.m_OnProductionMultiPanelDeletedDelegate = null;
            this.m_OnProductionEffectAddedDelegate = null;
            this.m_OnProductionEffectDeletedDelegate = null;
            this.m_OnProductionStartUndoBlockDelegate = null;
            this.m_OnProductionEndUndoBlockDelegate = null;
            this.m_OnProductionNewDelegate = null;
            this.m_OnProductionOpenedDelegate = null;
            this.m_OnProductionUndoRedoDelegate = null;
            this.m_OnProductionTimingChangedDelegate = null;
            this.m_OnProductionColorChangedDelegate = null;
            this.m_OnProductionFileNameChangedDelegate = null;
            this.m_OnProductionRotationChangedDelegate = null;
            this.m_OnProductionThumbnailChangedDelegate = null;
            this.m_OnEditableStateChangedDelegate = null;
            this.m_OnMuteStateChangedDelegate = null;
            this.m_OnProductionEffectDataChangedDelegate = null;
            this.m_OnProductionBkgndChangedDelegate = null;
            this.m_OnProductionEditingFrameChangedDelegate = null;
            this.m_OnProduction3DSourceTypeChangedDelegate = null;
            this.m_OnProduction3DEyePrecedenceChangedDelegate = null;
        }
    }
}
