// Managed events of _IDSPrevCtrlEvents, one per method; _IDSPrevCtrlEvents_EventProvider implements them.
using System.Runtime.InteropServices;

namespace DVDPreview;

[ComEventInterface(typeof(_IDSPrevCtrlEvents), typeof(_IDSPrevCtrlEvents_EventProvider))]
[TypeLibType(TypeLibTypeFlags.FHidden)]
[ComVisible(false)]
public interface _IDSPrevCtrlEvents_Event
{
  event _IDSPrevCtrlEvents_MyEventEventHandler MyEvent;
}
