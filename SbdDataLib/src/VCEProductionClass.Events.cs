/*
 * The production's events, which the runtime routes to IVCEProductionDataEvents_EventProvider.
 */
namespace SbdDataLib
{
    public partial class VCEProductionClass
    {
        /// <summary>
        /// Each event is declared extern, so it has no add or remove body in C#, and the runtime
        /// supplies both accessors. Being virtual, either accessor can be overridden by a derived
        /// class.
        /// </summary>
        public virtual extern event IVCEProductionDataEvents_OnProductionPanelAddedEventHandler OnProductionPanelAdded;
        public virtual extern event IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler OnProductionPanelDeleted;
        public virtual extern event IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler OnProductionMultiPanelAdded;
        public virtual extern event IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler OnProductionMultiPanelDeleted;
        public virtual extern event IVCEProductionDataEvents_OnProductionEffectAddedEventHandler OnProductionEffectAdded;
        public virtual extern event IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler OnProductionEffectDeleted;
        /// <summary>
        /// Starting and ending an undo block are separate members with separate delegate types, so
        /// a listener that needs both must subscribe to each one.
        /// </summary>
        public virtual extern event IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler OnProductionStartUndoBlock;
        public virtual extern event IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler OnProductionEndUndoBlock;
        /// <summary>
        /// Each event has its own delegate type, so a handler must match that event's signature.
        /// One method serves two events only if both signatures agree.
        /// </summary>
        public virtual extern event IVCEProductionDataEvents_OnProductionNewEventHandler OnProductionNew;
        public virtual extern event IVCEProductionDataEvents_OnProductionOpenedEventHandler OnProductionOpened;
        public virtual extern event IVCEProductionDataEvents_OnProductionUndoRedoEventHandler OnProductionUndoRedo;
        /// <summary>
        /// From here on, each event is named as a change to one property or state. Each is added
        /// and removed on its own, and there is no shared change event that covers them all.
        /// </summary>
        public virtual extern event IVCEProductionDataEvents_OnProductionTimingChangedEventHandler OnProductionTimingChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionColorChangedEventHandler OnProductionColorChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler OnProductionFileNameChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionRotationChangedEventHandler OnProductionRotationChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler OnProductionThumbnailChanged;
        public virtual extern event IVCEProductionDataEvents_OnEditableStateChangedEventHandler OnEditableStateChanged;
        public virtual extern event IVCEProductionDataEvents_OnMuteStateChangedEventHandler OnMuteStateChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler OnProductionEffectDataChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler OnProductionBkgndChanged;
        public virtual extern event IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler OnProductionEditingFrameChanged;
        /// <summary>
        /// An extern event has no delegate field, so even this class cannot raise these events
        /// directly. Subscribing and unsubscribing are the only operations available to managed
        /// code.
        /// </summary>
        public virtual extern event IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler OnProduction3DSourceTypeChanged;
        public virtual extern event IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler OnProduction3DEyePrecedenceChanged;
    }
}
