/*
 * Receives MyEvent calls from the native source and forwards each int to the stored delegate,
 * dropping the call when no delegate is set. The cookie starts at zero.
 */
using System.Runtime.InteropServices;

namespace DVDPreview;

[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FHidden)]
public sealed class _IDSPrevCtrlEvents_SinkHelper : _IDSPrevCtrlEvents
{
  public _IDSPrevCtrlEvents_MyEventEventHandler m_MyEventDelegate;
  public int m_dwCookie;

  public void MyEvent(int a)
  {
    if (this.m_MyEventDelegate == null)
      return;
    this.m_MyEventDelegate(a);
  }

  internal _IDSPrevCtrlEvents_SinkHelper()
  {
    this.m_dwCookie = 0;
    this.m_MyEventDelegate = null;
  }
}
