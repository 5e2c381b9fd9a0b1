/*
 * Delegate type for MyEvent subscribers, hidden from COM, taking the event's int.
 */
using System.Runtime.InteropServices;

namespace DVDPreview;

[ComVisible(false)]
public delegate void _IDSPrevCtrlEvents_MyEventEventHandler([In] int lVal);
