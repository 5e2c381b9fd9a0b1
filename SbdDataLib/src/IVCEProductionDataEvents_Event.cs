/*
 * The managed event surface of the production's IVCEProductionDataEvents source interface: one
 * event per method, which the event provider wires to the connection point, and the handler
 * delegates that IVCEProductionData.cs does not already declare.
 */
namespace SbdDataLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComEventInterface links this managed interface to the IVCEProductionDataEvents source
    /// interface and names the provider class that carries out subscriptions when the COM object is
    /// used through this interface.
    /// </summary>
    [ComEventInterface(typeof(IVCEProductionDataEvents), typeof(IVCEProductionDataEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface IVCEProductionDataEvents_Event
    {
        /// <summary>
        /// Each event has its own delegate type, so a handler must match that event's parameters
        /// exactly; the provider's explicit implementation receives every add and remove.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionPanelAddedEventHandler OnProductionPanelAdded;
        event IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler OnProductionPanelDeleted;
        event IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler OnProductionMultiPanelAdded;
        event IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler OnProductionMultiPanelDeleted;
        event IVCEProductionDataEvents_OnProductionEffectAddedEventHandler OnProductionEffectAdded;
        event IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler OnProductionEffectDeleted;
        event IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler OnProductionStartUndoBlock;
        event IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler OnProductionEndUndoBlock;
        /// <summary>
        /// New, opened and undo/redo notifications carry no arguments; only the fact that the event
        /// fired reaches the handler.
        /// </summary>
        event IVCEProductionDataEvents_OnProductionNewEventHandler OnProductionNew;
        event IVCEProductionDataEvents_OnProductionOpenedEventHandler OnProductionOpened;
        event IVCEProductionDataEvents_OnProductionUndoRedoEventHandler OnProductionUndoRedo;
        event IVCEProductionDataEvents_OnProductionTimingChangedEventHandler OnProductionTimingChanged;
        event IVCEProductionDataEvents_OnProductionColorChangedEventHandler OnProductionColorChanged;
        event IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler OnProductionFileNameChanged;
        event IVCEProductionDataEvents_OnProductionRotationChangedEventHandler OnProductionRotationChanged;
        event IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler OnProductionThumbnailChanged;
        /// <summary>
        /// Editable state and mute state changes arrive as separate events, so a listener for one
        /// does not see the other.
        /// </summary>
        event IVCEProductionDataEvents_OnEditableStateChangedEventHandler OnEditableStateChanged;
        event IVCEProductionDataEvents_OnMuteStateChangedEventHandler OnMuteStateChanged;
        event IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler OnProductionEffectDataChanged;
        event IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler OnProductionBkgndChanged;
        event IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler OnProductionEditingFrameChanged;
        /// <summary>
        /// The two 3D events are separate: a source type change and an eye precedence change are
        /// reported independently.
        /// </summary>
        event IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler OnProduction3DSourceTypeChanged;
        event IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler OnProduction3DEyePrecedenceChanged;
    }

    /// <summary>
    /// ComVisible(false) keeps these delegates out of what COM sees; they exist only for managed
    /// subscribers.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionPanelAddedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnkPanel);

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnkPanel);

    /// <summary>
    /// dwStartPanel arrives as an unsigned 32-bit value straight from the COM call.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler(uint dwStartPanel);

    /// <summary>
    /// Undo block start carries no data, so a listener only learns that a block began.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler();

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionNewEventHandler();

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionOpenedEventHandler();

    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionUndoRedoEventHandler();

    /// <summary>
    /// pUnk is marshalled as IUnknown; this signature does not fix which object it is.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionTimingChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    /// <summary>
    /// Rotation changes pass their object the same way as timing changes, as a bare IUnknown.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionRotationChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);

    /// <summary>
    /// Thumbnail changes also hand over a bare IUnknown object for the handler to cast.
    /// </summary>
    [ComVisible(false)]
    public delegate void IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler([MarshalAs(UnmanagedType.IUnknown)] object pUnk);
}
