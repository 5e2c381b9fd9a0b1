/*
 * The managed event surface of the burner's _IDSBurnerEvents source interface. Its attribute tells
 * the runtime to route subscriptions through _IDSBurnerEvents_EventProvider, and FHidden with
 * ComVisible(false) keeps it out of type-library browsing and COM exposure.
 */
namespace DSBurner {
    using System.Runtime.InteropServices;

    [ComEventInterface(typeof(_IDSBurnerEvents), typeof(_IDSBurnerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDSBurnerEvents_Event {

        event _IDSBurnerEvents_PlasmaEventEventHandler PlasmaEvent;

        event _IDSBurnerEvents_StateChangedEventHandler StateChanged;

        event _IDSBurnerEvents_TimerEventHandler Timer;

        event _IDSBurnerEvents_ProgressEventHandler Progress;

        event _IDSBurnerEvents_ErrorEventHandler Error;

        event _IDSBurnerEvents_TempDirChangedEventHandler TempDirChanged;

        event _IDSBurnerEvents_DeviceStatusEventHandler DeviceStatus;

        event _IDSBurnerEvents_PreEncodeEventHandler PreEncode;
    }
}
