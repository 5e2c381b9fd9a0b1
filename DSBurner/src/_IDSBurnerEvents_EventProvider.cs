/*
 * Lets managed handlers subscribe to the burning component's outgoing COM events by advising that
 * component's connection point, with one sink object per attached handler. The first add looks up
 * the connection point through the container passed to the constructor. Each add then registers a
 * fresh sink, stores the returned cookie and the handler in it, and keeps the sink in a list. Each
 * remove finds the first sink holding an equal handler, unadvises it by its cookie, and releases
 * the connection point once the list empties, so the next add starts over. All add and remove
 * calls lock on this instance, so they run one at a time.
 */
#pragma warning disable 1591

namespace DSBurner
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    internal sealed partial class _IDSBurnerEvents_EventProvider : DSBurner._IDSBurnerEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Holds the container passed to the constructor without keeping it alive. Init reads its
        /// Target each time it needs to look up the connection point.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// Sinks advised so far, one per attached handler, in order of attachment. It is null
        /// before the first add and again after the last sink is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null means nothing is advised: every add method calls Init when it finds null, and the
        /// remove methods set it back to null when the last sink goes.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty sink list. It
        /// is only called from the add methods while m_ConnectionPoint is null and the lock is
        /// held, so it never discards a list that still holds sinks.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp;
            System.Guid g;
            // Obtain a reference to the connection point for this event.
            byte[] b = new byte[16];
            b[0] = ((byte)(250));
            b[1] = ((byte)(40));
            b[2] = ((byte)(83));
            b[3] = ((byte)(189));
            b[4] = ((byte)(221));
            b[5] = ((byte)(149));
            b[6] = ((byte)(52));
            b[7] = ((byte)(72));
            b[8] = ((byte)(147));
            b[9] = ((byte)(0));
            b[10] = ((byte)(210));
            b[11] = ((byte)(79));
            b[12] = ((byte)(119));
            b[13] = ((byte)(242));
            b[14] = ((byte)(75));
            b[15] = ((byte)(216));
            // The 16 bytes are passed to Guid(byte[]) as they stand. The resulting GUID is the
            // interface identifier that FindConnectionPoint is asked for.
            g = new System.Guid(b);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref g, out tmp);
            // Stored only after the lookup succeeds; if the lookup throws, the field stays null
            // and the next add retries Init.
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmp));
            // Initialize the event sink helpers.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Attaches a PlasmaEvent handler by advising a new sink for it. Every call adds a separate
        /// connection, even for a handler that is already attached, so adding the same handler
        /// twice gives two sinks and needs two removes.
        /// </summary>
        public void add_PlasmaEvent(DSBurner._IDSBurnerEvents_PlasmaEventEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                // Covers both the first add and the first add after the last remove, since both
                // leave m_ConnectionPoint null.
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                // A new sink for every handler, so each connection carries exactly one delegate
                // and the remove methods can find it by that delegate alone.
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                // Advise connects the sink to the component and returns the cookie that identifies
                // this connection. If Advise throws, the sink is never added to the list and the
                // finally block still releases the lock.
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                // The cookie is kept on the sink because Unadvise in the remove method needs it to
                // end this exact connection.
                sinkObject.m_dwCookie = cookie;
                // Only this delegate slot is filled; the sink's other delegate fields stay null,
                // which is why the remove methods check for null before comparing.
                sinkObject.m_PlasmaEventDelegate = handler;
                // Recorded only after Advise succeeds, so the list holds only sinks that have a
                // live connection and a cookie.
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                // Runs whether or not Advise threw, so a failed add does not leave the instance
                // locked.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one PlasmaEvent handler: the first sink whose PlasmaEvent delegate equals the
        /// handler is unadvised and dropped. If nothing matches, or nothing was ever added, the
        /// call does nothing.
        /// </summary>
        public void remove_PlasmaEvent(DSBurner._IDSBurnerEvents_PlasmaEventEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                // Null when no handler has been added or after the last one was removed; then
                // there is nothing to unadvise.
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    // cnt is the count before any removal. Because the loop breaks right after the
                    // single RemoveAt, indexes shifting after the removal never matter.
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        // Delegate equality compares target and method, so an equal delegate built
                        // elsewhere also matches. Sinks holding other event kinds have null here
                        // and are skipped.
                        if (((sinkObject.m_PlasmaEventDelegate != null) 
                                    && (sinkObject.m_PlasmaEventDelegate.Equals(handler) == true)))
                        {
                            // Removed from the list before Unadvise. If Unadvise throws, the sink
                            // is already gone from the list, and the exception passes out after
                            // the lock is released.
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // Ends the connection this sink was advised on, using the cookie saved
                            // when it was added.
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            // cnt was taken before RemoveAt, so 1 means the list is now empty.
                            // With sinks for Progress and Error attached (cnt 2), removing Error
                            // keeps the connection point. Removing Progress afterwards sees cnt 1
                            // and releases it.
                            if ((cnt == 1))
                            {
                                // Releases this wrapper's reference to the connection point,
                                // because no sink uses it any more.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            // Stops at the first match, so a handler attached twice loses only one
                            // of its two sinks per call.
                            break;
                        }
                    }
                }
            }
            finally
            {
                // Releases the lock taken at the top of the method even when Unadvise or
                // ReleaseComObject throws.
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a StateChanged handler in the same way as add_PlasmaEvent: lazy Init, a new
        /// sink per handler, and its cookie stored before the sink is listed.
        /// </summary>
        public void add_StateChanged(DSBurner._IDSBurnerEvents_StateChangedEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_StateChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches the first sink whose StateChanged delegate equals the handler; the cookie,
        /// last-sink release and single-match rules are those of remove_PlasmaEvent.
        /// </summary>
        public void remove_StateChanged(DSBurner._IDSBurnerEvents_StateChangedEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_StateChangedDelegate != null) 
                                    && (sinkObject.m_StateChangedDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a Timer handler on its own new sink and connection, following the same steps as
        /// the other add methods.
        /// </summary>
        public void add_Timer(DSBurner._IDSBurnerEvents_TimerEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_TimerDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Timer handler by delegate equality; sinks of other kinds are never matched
        /// because their Timer slot is null.
        /// </summary>
        public void remove_Timer(DSBurner._IDSBurnerEvents_TimerEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_TimerDelegate != null) 
                                    && (sinkObject.m_TimerDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a Progress handler; the sink gets only its Progress delegate and the cookie
        /// returned by Advise.
        /// </summary>
        public void add_Progress(DSBurner._IDSBurnerEvents_ProgressEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_ProgressDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches the first matching Progress sink. If it was the only sink of any kind, the
        /// connection point is released and the list reset to null.
        /// </summary>
        public void remove_Progress(DSBurner._IDSBurnerEvents_ProgressEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_ProgressDelegate != null) 
                                    && (sinkObject.m_ProgressDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches an Error handler, running Init first when no connection point is held.
        /// </summary>
        public void add_Error(DSBurner._IDSBurnerEvents_ErrorEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_ErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one Error handler. A handler that was never added leaves the list and the
        /// connection unchanged.
        /// </summary>
        public void remove_Error(DSBurner._IDSBurnerEvents_ErrorEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_ErrorDelegate != null) 
                                    && (sinkObject.m_ErrorDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a TempDirChanged handler, advising a separate sink that carries only this
        /// delegate.
        /// </summary>
        public void add_TempDirChanged(DSBurner._IDSBurnerEvents_TempDirChangedEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_TempDirChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches the first sink whose TempDirChanged delegate equals the handler and unadvises
        /// it with its stored cookie.
        /// </summary>
        public void remove_TempDirChanged(DSBurner._IDSBurnerEvents_TempDirChangedEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_TempDirChangedDelegate != null) 
                                    && (sinkObject.m_TempDirChangedDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a DeviceStatus handler; like every add, a second add of the same handler makes
        /// a second connection.
        /// </summary>
        public void add_DeviceStatus(DSBurner._IDSBurnerEvents_DeviceStatusEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_DeviceStatusDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches one DeviceStatus handler; when it was the last sink, the connection point is
        /// released so the next add calls Init again.
        /// </summary>
        public void remove_DeviceStatus(DSBurner._IDSBurnerEvents_DeviceStatusEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_DeviceStatusDelegate != null) 
                                    && (sinkObject.m_DeviceStatusDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Attaches a PreEncode handler through the same lazy Init, Advise and list steps as the
        /// other add methods.
        /// </summary>
        public void add_PreEncode(DSBurner._IDSBurnerEvents_PreEncodeEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_ConnectionPoint == null))
                {
                    Init();
                }

                DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                int cookie = 0;
                sinkObject = new DSBurner._IDSBurnerEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(sinkObject, out cookie);
                sinkObject.m_dwCookie = cookie;
                sinkObject.m_PreEncodeDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkObject);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Detaches the first matching PreEncode sink; the count check, release of the connection
        /// point and early break work as in remove_PlasmaEvent.
        /// </summary>
        public void remove_PreEncode(DSBurner._IDSBurnerEvents_PreEncodeEventHandler handler)
        {
            try
            {
                System.Threading.Monitor.Enter(this);
                if ((this.m_aEventSinkHelpers != null))
                {
                    int cnt = 0;
                    int index = 0;
                    cnt = this.m_aEventSinkHelpers.Count;
                    for (index = 0; (index < cnt); index = (index + 1))
                    {
                        DSBurner._IDSBurnerEvents_SinkHelper sinkObject = default(DSBurner._IDSBurnerEvents_SinkHelper);
                        sinkObject = ((DSBurner._IDSBurnerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkObject.m_PreEncodeDelegate != null) 
                                    && (sinkObject.m_PreEncodeDelegate.Equals(handler) == true)))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkObject.m_dwCookie);
                            if ((cnt == 1))
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }

                            break;
                        }
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Only stores the container; no connection point is looked up until the first handler is
        /// added. The container must support IConnectionPointContainer, or the cast throws here.
        /// </summary>
        public _IDSBurnerEvents_EventProvider(object container)
        {
            // The cast runs at construction, so a container of the wrong type fails now rather
            // than on the first add. Passing false means the weak reference does not track the
            // object after finalization.
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        /// <summary>
        /// Disposes by running the finalization logic directly rather than waiting for the garbage
        /// collector.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (_IDSBurnerEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            // Runs the finalization logic now, on the calling thread.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // The finalization logic has already run, so the garbage collector is told not to call
            // the finalizer again for this instance.
            System.GC.SuppressFinalize(this);
        }
    }
}
#pragma warning restore 1591
