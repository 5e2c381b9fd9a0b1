// Managed events of IVCEGraphManagerEvents, one per method; IVCEGraphManagerEvents_EventProvider implements them.
namespace GraphBuilderLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The runtime uses the provider class named here to hook handlers added to these events to the
    /// object's IVCEGraphManagerEvents callbacks, so a class implementing this interface needs no
    /// event code of its own.
    /// </summary>
    [ComEventInterface(typeof(IVCEGraphManagerEvents), typeof(IVCEGraphManagerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface IVCEGraphManagerEvents_Event
    {
        /// <summary>
        /// Each event uses the delegate type named after the IVCEGraphManagerEvents method it
        /// stands for, so a handler has that callback's parameters.
        /// </summary>
        event IVCEGraphManagerEvents_NotifyGraphStateEventHandler NotifyGraphState;
        event IVCEGraphManagerEvents_NotifyGraphPositionEventHandler NotifyGraphPosition;
        event IVCEGraphManagerEvents_NotifyMsgEventHandler NotifyMsg;
        event IVCEGraphManagerEvents_NotifyGraphEventEventHandler NotifyGraphEvent;
        event IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler NotifyPlaybackComplete;
        event IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler NotifyPlaybackError;
        event IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler NotifyDiskSpace;
    }
}
