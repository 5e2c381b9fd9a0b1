/*
 * Turns managed event subscriptions on the chapters view into COM connection-point advisories. The
 * connection point is looked up lazily by Init on the first add, and every add creates a new sink
 * helper, calls Advise with it and keeps it in a list together with its cookie. Each remove scans
 * that list for the first sink whose delegate for that event equals the given handler and
 * unadvises it. When that sink was the only one, it releases the connection point and clears both
 * fields, so a later add starts over with Init. All adds and removes lock the provider instance,
 * so the list and the connection point change together.
 */
namespace DSChapterDetectDialogLib
{
using Microsoft.Win32;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;

    internal sealed partial class _IDSChaptersViewEvents_EventProvider : _IDSChaptersViewEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Held weakly so the provider does not keep the native container alive; Init dereferences
        /// its Target, so the container must still be alive at the first subscription and at any
        /// subscription after all sinks were removed.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// One sink helper per active subscription, in add order; null before the first add and
        /// after the last remove, which is what the remove methods test for.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means no active subscription; the add methods use that to decide whether Init must
        /// run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            IConnectionPoint tempConnectionPoint = null;
            // Identifier of the outgoing interface requested from the container;
            // FindConnectionPoint returns the point through which sinks of that interface are
            // registered.
            Guid CLSID_IDSChaptersViewEvents = new Guid(new byte[] { 0x51,0xfe,0x98,0xb0,0x3f,0xbc,0x72,0x4a,0x87,0x08,0xc6,0x6e,0x7c,0x0a,0x66,0xf9 } );
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref CLSID_IDSChaptersViewEvents, out tempConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tempConnectionPoint;
            // Created together with the connection point; the remove methods reset both to null
            // together.
            m_aEventSinkHelpers = new ArrayList();
        }

        public void add_ThumbnailChanged(_IDSChaptersViewEvents_ThumbnailChangedEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            // Locking the provider itself serialises this with every other add and remove, so Init
            // cannot run twice and the list never changes during a scan.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                // A new sink for every call, even for a handler already subscribed: adding the
                // same handler twice advises two sinks, and the native view then calls it twice
                // per event.
                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                // The sink is recorded only after Advise returns, so if Advise throws, nothing is
                // added to the list.
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                // The delegate is set after Advise returns; an event arriving in between reaches a
                // sink with no delegate and is dropped by the sink's null check.
                _IDSChaptersViewEvents_SinkHelper.m_ThumbnailChangedDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        public void remove_ThumbnailChanged(_IDSChaptersViewEvents_ThumbnailChangedEventHandler eventHandler)
        {
            lock (this)
            {
                // A null list means no subscription exists, so removing any handler does nothing
                // and raises no error.
                if (m_aEventSinkHelpers == null)
                    return;

                // cnt is the count before removal. The loop stops at the first match, so removing
                // one of two identical subscriptions leaves the other advised.
                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    // Delegate equality compares target and method, so a new delegate built from
                    // the same method on the same object still matches.
                    if ((_IDSChaptersViewEvents_SinkHelper.m_ThumbnailChangedDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ThumbnailChangedDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        // Unadvise with the stored cookie tells the native view to stop calling
                        // this sink.
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        // cnt == 1 means the list held only this sink, now removed. Example: one
                        // ThumbnailChanged and one ThumbnailItemSelected subscription give cnt 2,
                        // so removing either keeps the connection point; removing the other
                        // afterwards sees cnt 1 and releases it.
                        if (cnt == 1)
                        {
                            // Releasing the runtime wrapper and nulling the fields returns the
                            // provider to its initial state; the next add calls Init and looks the
                            // connection point up again.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        // Breaking right after RemoveAt also keeps the loop, whose bound is the
                        // old count, from indexing past the shortened list.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_ThumbnailChanged, but the handler goes into the sink's
        /// ThumbnailItemSelected field, so only this sink forwards that event.
        /// </summary>
        public void add_ThumbnailItemSelected(_IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                _IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemSelectedDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        /// <summary>
        /// Only sinks whose ThumbnailItemSelected delegate is set are candidates; sinks made for
        /// other events have null there and fail the first test.
        /// </summary>
        public void remove_ThumbnailItemSelected(_IDSChaptersViewEvents_ThumbnailItemSelectedEventHandler eventHandler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    if ((_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemSelectedDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemSelectedDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        if (cnt == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The handler takes no arguments, so the native call carries no data beyond the event
        /// itself.
        /// </summary>
        public void add_ThumbnailItemDblClick(_IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                _IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemDblClickDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        public void remove_ThumbnailItemDblClick(_IDSChaptersViewEvents_ThumbnailItemDblClickEventHandler eventHandler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    // A handler added for a different event never matches here, even if it is the
                    // same delegate object, because only this event's field is compared.
                    if ((_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemDblClickDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemDblClickDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        if (cnt == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// As with the other adds, a missing connection point triggers Init first, so the order in
        /// which events are subscribed does not matter.
        /// </summary>
        public void add_ThumbnailItemRename(_IDSChaptersViewEvents_ThumbnailItemRenameEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                _IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRenameDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        public void remove_ThumbnailItemRename(_IDSChaptersViewEvents_ThumbnailItemRenameEventHandler eventHandler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    if ((_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRenameDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRenameDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        // The last-sink test counts sinks for all events together, not just rename
                        // sinks, so the connection point survives while any subscription remains.
                        if (cnt == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Each subscription costs one Advise and one native callback per event, so sinks for all
        /// events are called even when only one of them forwards.
        /// </summary>
        public void add_ThumbnailItemRemove(_IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                _IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRemoveDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        public void remove_ThumbnailItemRemove(_IDSChaptersViewEvents_ThumbnailItemRemoveEventHandler eventHandler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    if ((_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRemoveDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ThumbnailItemRemoveDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        if (cnt == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // Clearing the list here is what makes a following remove return early
                            // instead of scanning.
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A handler added here decides the enabled state that the native view reads back through
        /// the sink's out parameter.
        /// </summary>
        public void add_ToolbarButtonUiUpdate(_IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler eventHandler)
        {
            _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper;
            int cookie;

            lock (this)
            {
                if (m_ConnectionPoint == null)
                    Init();

                _IDSChaptersViewEvents_SinkHelper = new _IDSChaptersViewEvents_SinkHelper();
                cookie = 0;
                m_ConnectionPoint.Advise(_IDSChaptersViewEvents_SinkHelper, out cookie);
                _IDSChaptersViewEvents_SinkHelper.m_dwCookie = cookie;
                _IDSChaptersViewEvents_SinkHelper.m_ToolbarButtonUiUpdateDelegate = eventHandler;

                m_aEventSinkHelpers.Add(_IDSChaptersViewEvents_SinkHelper);
            }
        }

        public void remove_ToolbarButtonUiUpdate(_IDSChaptersViewEvents_ToolbarButtonUiUpdateEventHandler eventHandler)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers == null)
                    return;

                int cnt = m_aEventSinkHelpers.Count;
                for (int index = 0; index < cnt; index++)
                {
                    _IDSChaptersViewEvents_SinkHelper _IDSChaptersViewEvents_SinkHelper = (_IDSChaptersViewEvents_SinkHelper)m_aEventSinkHelpers[index];

                    // Once this sink is removed, any sinks still advised for other events answer
                    // this call with false, because their toolbar delegate is null.
                    if ((_IDSChaptersViewEvents_SinkHelper.m_ToolbarButtonUiUpdateDelegate != null) && (_IDSChaptersViewEvents_SinkHelper.m_ToolbarButtonUiUpdateDelegate.Equals(eventHandler)))
                    {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(_IDSChaptersViewEvents_SinkHelper.m_dwCookie);
                        if (cnt == 1)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The container must implement IConnectionPointContainer or the cast throws
        /// InvalidCastException; nothing is advised until the first add.
        /// </summary>
        public _IDSChaptersViewEvents_EventProvider(Object container)
            : base()
        {
            // false makes this a short weak reference, cleared as soon as the container becomes
            // unreachable.
            m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
        }

        /// <summary>
        /// Runs the finalization step through reflection, as it is protected, and then tells the
        /// runtime not to run it again for this instance.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IDSChaptersViewEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
    }

}
