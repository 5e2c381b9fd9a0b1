/*
 * Routes a COM component's project-size-changed notifications to managed handlers. Subscribing
 * looks up the component's connection point on first use, then advises a new sink helper for each
 * handler and stores it with its cookie in a list. Unsubscribing finds the first sink whose
 * delegate equals the handler and unadvises its cookie. If that was the last sink, it releases the
 * connection point and clears the list, so the next subscription starts over. Both paths lock on
 * the provider itself.
 */
namespace DSSizeEstimator
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    internal sealed partial class _IDSSizeEstimatorEvents_EventProvider : _IDSSizeEstimatorEvents_Event, IDisposable
    {
        /// <summary>
        /// Held weakly so this provider does not keep the component alive; Init needs the target to
        /// still be reachable.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers = null;
        private IConnectionPoint m_ConnectionPoint = null;

        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new Guid(new byte[] { 0xb6, 0xd9, 0x05, 0x50, 0xb3, 0x9a, 0xd6, 0x42, 0x9a, 0xcf, 0xea, 0xd9, 0x9e, 0x8c, 0x05, 0x5d });
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_ProjectSizeChanged(_IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler value)
        {
            lock (this)
            {
                // This is null both before the first subscription and after the last removal, so
                // the connection point is looked up again whenever it is needed.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }

                _IDSSizeEstimatorEvents_SinkHelper tmpSinkHelper = new _IDSSizeEstimatorEvents_SinkHelper();
                int tmpCookie = 0;

                // The cookie from Advise is stored with the sink because Unadvise later needs it
                // to detach exactly this sink.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                tmpSinkHelper.m_ProjectSizeChangedDelegate = value;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        public void remove_ProjectSizeChanged(_IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler value)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int iMax = m_aEventSinkHelpers.Count;

                    for (int i = 0; i < iMax; i++)
                    {
                        _IDSSizeEstimatorEvents_SinkHelper tmpSinkHelper = (_IDSSizeEstimatorEvents_SinkHelper)m_aEventSinkHelpers[i];

                        // Only the first matching sink is removed, so a handler added twice needs
                        // two removals.
                        if ((tmpSinkHelper.m_ProjectSizeChangedDelegate != null) && (tmpSinkHelper.m_ProjectSizeChangedDelegate.Equals(value)))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                            // iMax is the count from before RemoveAt, so a value of 1 means the
                            // list is now empty.
                            if (iMax == 1)
                            {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        event _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler _IDSSizeEstimatorEvents_Event.ProjectSizeChanged
        {
            add { add_ProjectSizeChanged(value); }
            remove { remove_ProjectSizeChanged(value); }
        }

        public _IDSSizeEstimatorEvents_EventProvider(object connectionPointContainer)
        {
            // The cast happens here, so an object that does not implement
            // IConnectionPointContainer fails at construction rather than at the first
            // subscription.
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)connectionPointContainer);
        }

        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IDSSizeEstimatorEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
