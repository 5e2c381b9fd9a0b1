/*
 * Bridges the native control's notification to a .NET event by attaching one sink per handler to
 * the control's connection point. The connection point is looked up on the first add and released
 * when the last handler is removed, so a later add looks it up again.
 */
namespace DVDPreview
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _IDSPrevCtrlEvents_EventProvider : _IDSPrevCtrlEvents_Event, IDisposable
    {
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Holds one sink per added handler. It is null before the first add and after the last
        /// removal, and a remove then does nothing.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint point = null;
            Guid guid = new Guid(new byte[] { 0xf2, 0x76, 0x75, 0x7c, 0x9b, 0xb9, 0x51, 0x49, 0x9d, 0x93, 0x4f, 9, 13, 0x80, 0xa2, 0xdd });
            ((IConnectionPointContainer) this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref guid, out point);
            this.m_ConnectionPoint = (IConnectionPoint) point;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public event _IDSPrevCtrlEvents_MyEventEventHandler MyEvent
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _IDSPrevCtrlEvents_SinkHelper helper = new _IDSPrevCtrlEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Unadvise needs the cookie returned here to detach this exact sink later.
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_MyEventDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers != null)
                    {
                        int count = this.m_aEventSinkHelpers.Count;
                        for (int i = 0; i < count; i++)
                        {
                            _IDSPrevCtrlEvents_SinkHelper helper = (_IDSPrevCtrlEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                            // Only the first matching sink is removed, so a handler added twice
                            // needs two removes.
                            if ((helper.m_MyEventDelegate != null) && helper.m_MyEventDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(i);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count was read before RemoveAt, so a value of 1 means the list
                                // is now empty.
                                if (count == 1)
                                {
                                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }

        public _IDSPrevCtrlEvents_EventProvider(object connectionPointContainer_)
        {
            // The control is held weakly so this provider doesn't keep it alive. The cast throws
            // if the object isn't a connection point container.
            this.m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer) connectionPointContainer_, false);
        }

        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IDSPrevCtrlEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            // Runs Finalize through reflection because it is protected, then suppresses the
            // finalizer so it won't run a second time.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
