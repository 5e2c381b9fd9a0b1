/*
 * Implements the event interface through the add_/remove_ methods of the provider.
 */
namespace SbdDataLib
{
    internal sealed partial class IVCEProductionDataEvents_EventProvider
    {
        /// <summary>
        /// Explicit implementation: these events exist only on an IVCEProductionDataEvents_Event
        /// reference. Each add and remove passes the handler unchanged to the provider method named
        /// after the event, so subscription bookkeeping lives in those methods and none is kept in
        /// this part of the class.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionPanelAddedEventHandler IVCEProductionDataEvents_Event.OnProductionPanelAdded
        {
            add { add_OnProductionPanelAdded(value); }
            remove { remove_OnProductionPanelAdded(value); }
        }

        /// <summary>
        /// Panel deletion forwards the same way; its handler receives the deleted panel as an
        /// IUnknown object.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler IVCEProductionDataEvents_Event.OnProductionPanelDeleted
        {
            add { add_OnProductionPanelDeleted(value); }
            remove { remove_OnProductionPanelDeleted(value); }
        }

        /// <summary>
        /// Multi-panel additions forward their handler to the matching add_ and remove_ methods
        /// with no extra checks.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler IVCEProductionDataEvents_Event.OnProductionMultiPanelAdded
        {
            add { add_OnProductionMultiPanelAdded(value); }
            remove { remove_OnProductionMultiPanelAdded(value); }
        }

        /// <summary>
        /// Multi-panel deletion handlers receive dwStartPanel as an unsigned 32-bit value.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler IVCEProductionDataEvents_Event.OnProductionMultiPanelDeleted
        {
            add { add_OnProductionMultiPanelDeleted(value); }
            remove { remove_OnProductionMultiPanelDeleted(value); }
        }

        /// <summary>
        /// Effect additions are forwarded unchanged; the accessor neither filters nor wraps the
        /// handler.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionEffectAddedEventHandler IVCEProductionDataEvents_Event.OnProductionEffectAdded
        {
            add { add_OnProductionEffectAdded(value); }
            remove { remove_OnProductionEffectAdded(value); }
        }

        /// <summary>
        /// Effect deletions forward in the same way as additions, through their own pair of
        /// provider methods.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler IVCEProductionDataEvents_Event.OnProductionEffectDeleted
        {
            add { add_OnProductionEffectDeleted(value); }
            remove { remove_OnProductionEffectDeleted(value); }
        }

        /// <summary>
        /// Undo block start and end are separate events, so subscribing to one does not deliver the
        /// other.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler IVCEProductionDataEvents_Event.OnProductionStartUndoBlock
        {
            add { add_OnProductionStartUndoBlock(value); }
            remove { remove_OnProductionStartUndoBlock(value); }
        }

        /// <summary>
        /// End of undo block forwards through its own provider methods, independent of the start
        /// event.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler IVCEProductionDataEvents_Event.OnProductionEndUndoBlock
        {
            add { add_OnProductionEndUndoBlock(value); }
            remove { remove_OnProductionEndUndoBlock(value); }
        }

        /// <summary>
        /// A new production is reported without arguments; the accessor only passes the handler on.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionNewEventHandler IVCEProductionDataEvents_Event.OnProductionNew
        {
            add { add_OnProductionNew(value); }
            remove { remove_OnProductionNew(value); }
        }

        /// <summary>
        /// Opening a production is likewise reported without arguments.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionOpenedEventHandler IVCEProductionDataEvents_Event.OnProductionOpened
        {
            add { add_OnProductionOpened(value); }
            remove { remove_OnProductionOpened(value); }
        }

        /// <summary>
        /// Undo and redo share one parameterless event, so a handler cannot tell which of the two
        /// happened from its arguments.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionUndoRedoEventHandler IVCEProductionDataEvents_Event.OnProductionUndoRedo
        {
            add { add_OnProductionUndoRedo(value); }
            remove { remove_OnProductionUndoRedo(value); }
        }

        /// <summary>
        /// Timing change handlers receive the changed object as IUnknown.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionTimingChangedEventHandler IVCEProductionDataEvents_Event.OnProductionTimingChanged
        {
            add { add_OnProductionTimingChanged(value); }
            remove { remove_OnProductionTimingChanged(value); }
        }

        /// <summary>
        /// Colour changes forward through their own provider methods, apart from background changes
        /// further down.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionColorChangedEventHandler IVCEProductionDataEvents_Event.OnProductionColorChanged
        {
            add { add_OnProductionColorChanged(value); }
            remove { remove_OnProductionColorChanged(value); }
        }

        /// <summary>
        /// File name changes are forwarded unchanged.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler IVCEProductionDataEvents_Event.OnProductionFileNameChanged
        {
            add { add_OnProductionFileNameChanged(value); }
            remove { remove_OnProductionFileNameChanged(value); }
        }

        /// <summary>
        /// Rotation change handlers receive an IUnknown object, as timing handlers do.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionRotationChangedEventHandler IVCEProductionDataEvents_Event.OnProductionRotationChanged
        {
            add { add_OnProductionRotationChanged(value); }
            remove { remove_OnProductionRotationChanged(value); }
        }

        /// <summary>
        /// Thumbnail change handlers also receive an IUnknown object.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler IVCEProductionDataEvents_Event.OnProductionThumbnailChanged
        {
            add { add_OnProductionThumbnailChanged(value); }
            remove { remove_OnProductionThumbnailChanged(value); }
        }

        /// <summary>
        /// Editable state changes forward through their own pair of provider methods.
        /// </summary>
        event IVCEProductionDataEvents_OnEditableStateChangedEventHandler IVCEProductionDataEvents_Event.OnEditableStateChanged
        {
            add { add_OnEditableStateChanged(value); }
            remove { remove_OnEditableStateChanged(value); }
        }

        /// <summary>
        /// Mute state changes forward separately from editable state changes.
        /// </summary>
        event IVCEProductionDataEvents_OnMuteStateChangedEventHandler IVCEProductionDataEvents_Event.OnMuteStateChanged
        {
            add { add_OnMuteStateChanged(value); }
            remove { remove_OnMuteStateChanged(value); }
        }

        /// <summary>
        /// Effect data changes are a different event from effect addition or deletion, so a
        /// listener for data edits needs this subscription too.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler IVCEProductionDataEvents_Event.OnProductionEffectDataChanged
        {
            add { add_OnProductionEffectDataChanged(value); }
            remove { remove_OnProductionEffectDataChanged(value); }
        }

        /// <summary>
        /// Background changes forward separately from colour changes.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler IVCEProductionDataEvents_Event.OnProductionBkgndChanged
        {
            add { add_OnProductionBkgndChanged(value); }
            remove { remove_OnProductionBkgndChanged(value); }
        }

        /// <summary>
        /// Editing frame changes forward unchanged to the provider.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler IVCEProductionDataEvents_Event.OnProductionEditingFrameChanged
        {
            add { add_OnProductionEditingFrameChanged(value); }
            remove { remove_OnProductionEditingFrameChanged(value); }
        }

        /// <summary>
        /// 3D source type changes forward through their own provider methods.
        /// </summary>
        event IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler IVCEProductionDataEvents_Event.OnProduction3DSourceTypeChanged
        {
            add { add_OnProduction3DSourceTypeChanged(value); }
            remove { remove_OnProduction3DSourceTypeChanged(value); }
        }

        /// <summary>
        /// 3D eye precedence changes forward separately from 3D source type changes.
        /// </summary>
        event IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler IVCEProductionDataEvents_Event.OnProduction3DEyePrecedenceChanged
        {
            add { add_OnProduction3DEyePrecedenceChanged(value); }
            remove { remove_OnProduction3DEyePrecedenceChanged(value); }
        }
    }
}
