// Coclass interface of the preview control: its default interface and events, created as CDSPrevCtrlClass.
using System.Runtime.InteropServices;

namespace DVDPreview;

[Guid("B14378D6-6FF9-473F-B324-EBEAE3E7702B")]
[CoClass(typeof(CDSPrevCtrlClass))]
[ComImport]
public interface CDSPrevCtrl : IDSPrevCtrl, _IDSPrevCtrlEvents_Event
{
}
