/*
 * Exposes the provider's add_X/remove_X methods as the events of _IDSBurnerEvents_Event.
 */
namespace DSBurner
{
    internal sealed partial class _IDSBurnerEvents_EventProvider
    {
        /// <summary>
        /// This is an explicit implementation, so these events can be reached only through an
        /// _IDSBurnerEvents_Event reference. Each accessor forwards unchanged to the provider's
        /// add_ or remove_ method for the same event, and that method does the connection-point
        /// work.
        /// </summary>
        event _IDSBurnerEvents_PlasmaEventEventHandler _IDSBurnerEvents_Event.PlasmaEvent
        {
            add { this.add_PlasmaEvent(value); }
            remove { this.remove_PlasmaEvent(value); }
        }

        event _IDSBurnerEvents_StateChangedEventHandler _IDSBurnerEvents_Event.StateChanged
        {
            add { this.add_StateChanged(value); }
            remove { this.remove_StateChanged(value); }
        }

        event _IDSBurnerEvents_TimerEventHandler _IDSBurnerEvents_Event.Timer
        {
            add { this.add_Timer(value); }
            remove { this.remove_Timer(value); }
        }

        event _IDSBurnerEvents_ProgressEventHandler _IDSBurnerEvents_Event.Progress
        {
            add { this.add_Progress(value); }
            remove { this.remove_Progress(value); }
        }

        event _IDSBurnerEvents_ErrorEventHandler _IDSBurnerEvents_Event.Error
        {
            add { this.add_Error(value); }
            remove { this.remove_Error(value); }
        }

        event _IDSBurnerEvents_TempDirChangedEventHandler _IDSBurnerEvents_Event.TempDirChanged
        {
            add { this.add_TempDirChanged(value); }
            remove { this.remove_TempDirChanged(value); }
        }

        event _IDSBurnerEvents_DeviceStatusEventHandler _IDSBurnerEvents_Event.DeviceStatus
        {
            add { this.add_DeviceStatus(value); }
            remove { this.remove_DeviceStatus(value); }
        }

        /// <summary>
        /// PreEncode is the last of the eight events that _IDSBurnerEvents_Event declares, and each
        /// of them has a matching forwarding pair in this class.
        /// </summary>
        event _IDSBurnerEvents_PreEncodeEventHandler _IDSBurnerEvents_Event.PreEncode
        {
            add { this.add_PreEncode(value); }
            remove { this.remove_PreEncode(value); }
        }
    }
}
