/*
 * Registers managed event handlers with a COM component through its connection-point mechanism.
 * The constructor keeps a weak reference to the component's IConnectionPointContainer. The first
 * add_ call runs Init, which looks up one connection point and creates the shared helper list.
 * Every add_ method then advises a new sink helper that carries a single delegate and records the
 * returned cookie in that list. Every remove_ method finds the first helper holding an equal
 * delegate, unadvises it by its cookie, and releases the connection point once the list is empty.
 * All of this happens under a lock on the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections;
namespace SbdDataLib
{
    internal sealed partial class IVCEProductionDataEvents_EventProvider : SbdDataLib.IVCEProductionDataEvents_Event, IDisposable
    {
        /// <summary>
        /// Holds the connection point container passed to the constructor. The weak reference does
        /// not keep the COM object alive; Init reads Target each time it has to find the connection
        /// point again.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// One entry per live subscription. Each entry is an IVCEProductionDataEvents_SinkHelper
        /// that holds its own cookie and one event's delegate. The list is null until the first
        /// add_ call, and it is set back to null when the last subscription is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The single connection point shared by every subscription. A null value means "not
        /// connected", and each add_ method tests for it before calling Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Connects lazily. It asks the container for the connection point of the event interface
        /// identified by the GUID below, then starts an empty helper list. It is only called under
        /// the instance lock, and only when m_ConnectionPoint is null.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmpConnectionPoint = null;
            // The interface ID of the outgoing event interface, built from its 16 raw bytes.
            // FindConnectionPoint takes it by ref, which is why it sits in a local variable and is
            // not passed inline.
            Guid tmpIID = new Guid(new byte[] { 

                0x30, 0x1c, 0x27, 0x58, 0xe6, 0xc3, 0xf9, 0x41, 
                0x88, 0x4f, 0x88, 0x55, 0x91, 0xf4, 0xd6, 0xb9
             });
            ((IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            // The connection point is cached here, so later add_ calls reuse it until the last
            // remove_ call releases it.
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            // A fresh list replaces the null one left behind after the last removal, so a later
            // subscription starts from an empty set of helpers.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Subscribes a handler to OnProductionPanelAdded. A new sink is advised to the shared
        /// connection point, and its cookie and the handler are stored on that sink. Adding the
        /// same handler twice creates two helpers with two cookies, and two remove_ calls are
        /// needed to undo it.
        /// </summary>
        public void add_OnProductionPanelAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionPanelAddedEventHandler eventSink)
        {
            // Every add_ and remove_ method locks the same instance, so the lazy Init, the cookie
            // bookkeeping and the list edits do not interleave between threads.
            lock (this)
            {
                // Null before the first subscription, and again after the last one has been
                // removed; in both cases Init connects anew.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                // Each subscription gets its own helper object, so each has its own cookie and can
                // be unadvised on its own.
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                // Advise runs before anything is recorded. If it throws, no helper is added to the
                // list, while the connection point found by Init stays cached for the next
                // attempt.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                // The cookie is the only handle Unadvise accepts, so it stays with the helper for
                // the matching remove_ call.
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only this event's delegate field is assigned on this helper, and the remove_
                // methods match on that field.
                tmpSinkHelper.m_OnProductionPanelAddedDelegate = eventSink;
                // The list keeps the helper reachable from managed code for as long as the
                // subscription lasts.
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Unsubscribes one OnProductionPanelAdded handler. It scans the helpers in order,
        /// unadvises the first one whose delegate equals the argument, and disconnects completely
        /// if that helper was the only one left. A handler that was never added, or a null
        /// argument, matches nothing, and the call then does nothing.
        /// </summary>
        public void remove_OnProductionPanelAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionPanelAddedEventHandler eventSink)
        {
            lock (this)
            {
                // A null list means nothing is subscribed, because Init has not run or the last
                // helper was already removed. In that case there is nothing to unadvise.
                if (m_aEventSinkHelpers != null)
                {
                    // The count is taken before any removal, and the loop breaks right after a
                    // removal, so the shrinking list is never indexed past its end. Example: with
                    // helpers [PanelAdded, EffectDeleted], removing the PanelAdded handler sees
                    // helperCount 2, removes index 0, and the connection stays open.
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The null test excludes helpers whose add_ method did not assign this
                        // field, and it keeps Equals from being called on a null reference.
                        // Delegate equality compares the target and the method, so an equivalent
                        // delegate instance also matches.
                        if (tmpEventSinkHelper.m_OnProductionPanelAddedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionPanelAddedDelegate.Equals(eventSink))
                        {
                            // The helper is taken out of the list first. Iteration stops right
                            // after this, so the index shift caused by RemoveAt never affects the
                            // loop.
                            m_aEventSinkHelpers.RemoveAt(i);
                            // Uses the cookie that Advise returned for this helper, which tells
                            // the COM side which sink to disconnect.
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // A helperCount of 1 was measured before RemoveAt, so it means the
                            // list is now empty. Example: with one helper left, removing it sees a
                            // count of 1 and tears down the connection.
                            if (helperCount == 1)
                            {
                                // Drops the runtime callable wrapper's reference to the connection
                                // point, so the COM side is not held by this provider after the
                                // last subscription.
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                // Both fields are cleared together. The next add_ call then sees a
                                // null connection point and runs Init, which builds a new list.
                                m_aEventSinkHelpers = null;
                            }
                            // Only the first matching helper is removed per call. A handler added
                            // twice needs two remove_ calls.
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes a handler to OnProductionPanelDeleted with the same steps as the other add_
        /// methods: connect on demand, advise a new helper, store its cookie and the handler, then
        /// list it.
        /// </summary>
        public void add_OnProductionPanelDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler eventSink)
        {
            lock (this)
            {
                // Any add_ method can be the first call, so each one checks for the shared
                // connection itself and does not rely on an earlier subscription.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the panel-deleted delegate is assigned, so this helper is matched only by
                // remove_OnProductionPanelDeleted.
                tmpSinkHelper.m_OnProductionPanelDeletedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Unadvises the first helper whose panel-deleted delegate equals the argument. Helpers
        /// registered for other events stay connected, even when they were made with the same
        /// target object.
        /// </summary>
        public void remove_OnProductionPanelDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionPanelDeletedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionPanelDeletedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionPanelDeletedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Because the list is shared by all events, the connection is released
                            // only when no subscription of any kind remains, not when the last
                            // panel-deleted handler goes.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionMultiPanelAdded. As in every add_ method, the
        /// handler is stored only after Advise has returned a cookie.
        /// </summary>
        public void add_OnProductionMultiPanelAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the multi-panel-added delegate field is set, so this helper is matched only
                // by remove_OnProductionMultiPanelAdded.
                tmpSinkHelper.m_OnProductionMultiPanelAddedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionMultiPanelAdded subscription. The scan is linear over every
        /// helper, whatever event it was made for, and it stops at the first match.
        /// </summary>
        public void remove_OnProductionMultiPanelAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionMultiPanelAddedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionMultiPanelAddedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionMultiPanelAddedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The comparison uses the count from before RemoveAt. A value of 1
                            // means the helper just removed was the last subscription.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionMultiPanelDeleted. This is the same
        /// connect-then-advise sequence, under the lock on the instance.
        /// </summary>
        public void add_OnProductionMultiPanelDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the multi-panel-deleted delegate field is set, so this helper is matched
                // only by remove_OnProductionMultiPanelDeleted.
                tmpSinkHelper.m_OnProductionMultiPanelDeletedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionMultiPanelDeleted subscription by delegate equality. When no
        /// helper matches, the list and the connection are left as they were.
        /// </summary>
        public void remove_OnProductionMultiPanelDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionMultiPanelDeletedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionMultiPanelDeletedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionMultiPanelDeletedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (helperCount == 1)
                            {
                                // The release happens only after the matching Unadvise, so the
                                // connection point is still valid for that call.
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionEffectAdded. Every call opens a separate advise on
        /// the same connection point, whether or not the handler is already registered.
        /// </summary>
        public void add_OnProductionEffectAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectAddedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the effect-added delegate field is set, so this helper is matched only by
                // remove_OnProductionEffectAdded.
                tmpSinkHelper.m_OnProductionEffectAddedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionEffectAdded subscription. Other subscriptions keep their cookies
        /// and stay advised.
        /// </summary>
        public void remove_OnProductionEffectAdded(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectAddedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionEffectAddedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionEffectAddedDelegate.Equals(eventSink))
                        {
                            // The helper leaves the list before Unadvise runs. If Unadvise throws,
                            // the helper is already gone from the list.
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionEffectDeleted, reusing the cached connection point
        /// when one exists.
        /// </summary>
        public void add_OnProductionEffectDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the effect-deleted delegate field is set, so this helper is matched only by
                // remove_OnProductionEffectDeleted.
                tmpSinkHelper.m_OnProductionEffectDeletedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionEffectDeleted subscription. Example: with helpers
        /// [EffectDeleted], this call sees helperCount 1, unadvises, and releases the connection
        /// point.
        /// </summary>
        public void remove_OnProductionEffectDeleted(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectDeletedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionEffectDeletedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionEffectDeletedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The shared teardown check: only the last remaining subscription of
                            // any event type disconnects the provider.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionStartUndoBlock. Each subscription gets its own
        /// cookie from Advise.
        /// </summary>
        public void add_OnProductionStartUndoBlock(SbdDataLib.IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the start-undo-block delegate field is set, so this helper is matched only
                // by remove_OnProductionStartUndoBlock.
                tmpSinkHelper.m_OnProductionStartUndoBlockDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionStartUndoBlock subscription. Passing a handler that was only
        /// added for OnProductionEndUndoBlock removes nothing, because the match is on this event's
        /// field alone.
        /// </summary>
        public void remove_OnProductionStartUndoBlock(SbdDataLib.IVCEProductionDataEvents_OnProductionStartUndoBlockEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionStartUndoBlockDelegate != null
                            && tmpEventSinkHelper.m_OnProductionStartUndoBlockDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Checks the pre-removal count: the connection is released only if
                            // this helper was the sole entry.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionEndUndoBlock with the shared lazy-connect sequence.
        /// </summary>
        public void add_OnProductionEndUndoBlock(SbdDataLib.IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the end-undo-block delegate field is set, so this helper is matched only by
                // remove_OnProductionEndUndoBlock.
                tmpSinkHelper.m_OnProductionEndUndoBlockDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionEndUndoBlock subscription. This does not depend on any
        /// start-undo-block subscriptions, which stay advised.
        /// </summary>
        public void remove_OnProductionEndUndoBlock(SbdDataLib.IVCEProductionDataEvents_OnProductionEndUndoBlockEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionEndUndoBlockDelegate != null
                            && tmpEventSinkHelper.m_OnProductionEndUndoBlockDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // When the list held only this helper, disconnecting here leaves the
                            // provider in the same state as before the first add_ call.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionNew. After any earlier full teardown, this call
        /// triggers a new FindConnectionPoint through Init.
        /// </summary>
        public void add_OnProductionNew(SbdDataLib.IVCEProductionDataEvents_OnProductionNewEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the production-new delegate field is set, so this helper is matched only by
                // remove_OnProductionNew.
                tmpSinkHelper.m_OnProductionNewDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionNew subscription. A second identical handler, if one was added,
        /// stays subscribed until another remove_ call.
        /// </summary>
        public void remove_OnProductionNew(SbdDataLib.IVCEProductionDataEvents_OnProductionNewEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionNewDelegate != null
                            && tmpEventSinkHelper.m_OnProductionNewDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // A helperCount above 1 keeps the connection point open for the
                            // remaining subscriptions.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionOpened. Like the others, it holds the lock across
        /// Init and Advise, so two concurrent first subscriptions cannot both call Init.
        /// </summary>
        public void add_OnProductionOpened(SbdDataLib.IVCEProductionDataEvents_OnProductionOpenedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the production-opened delegate field is set, so this helper is matched only
                // by remove_OnProductionOpened.
                tmpSinkHelper.m_OnProductionOpenedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionOpened subscription. If the list is null because everything was
        /// already removed, the call returns without touching the connection point.
        /// </summary>
        public void remove_OnProductionOpened(SbdDataLib.IVCEProductionDataEvents_OnProductionOpenedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionOpenedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionOpenedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The release and the nulling happen only on the path where a matching
                            // helper was found and removed.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionUndoRedo. The helper is advised before being added
        /// to the list.
        /// </summary>
        public void add_OnProductionUndoRedo(SbdDataLib.IVCEProductionDataEvents_OnProductionUndoRedoEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the undo-redo delegate field is set, so this helper is matched only by
                // remove_OnProductionUndoRedo.
                tmpSinkHelper.m_OnProductionUndoRedoDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionUndoRedo subscription, using Delegate.Equals so that a new
        /// delegate built from the same method and target still matches.
        /// </summary>
        public void remove_OnProductionUndoRedo(SbdDataLib.IVCEProductionDataEvents_OnProductionUndoRedoEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionUndoRedoDelegate != null
                            && tmpEventSinkHelper.m_OnProductionUndoRedoDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // If other subscriptions remain, only this helper's cookie is
                            // unadvised, and the cached connection point is kept.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionTimingChanged through the shared connection point.
        /// </summary>
        public void add_OnProductionTimingChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionTimingChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the timing-changed delegate field is set, so this helper is matched only by
                // remove_OnProductionTimingChanged.
                tmpSinkHelper.m_OnProductionTimingChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionTimingChanged subscription. The scan goes in insertion order, so
        /// the oldest matching helper is removed first.
        /// </summary>
        public void remove_OnProductionTimingChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionTimingChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionTimingChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionTimingChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // A count of exactly 1 before removal is the only case that tears the
                            // connection down.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionColorChanged. The lock is held across the COM Advise
        /// call.
        /// </summary>
        public void add_OnProductionColorChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionColorChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the colour-changed delegate field is set, so this helper is matched only by
                // remove_OnProductionColorChanged.
                tmpSinkHelper.m_OnProductionColorChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionColorChanged subscription and leaves the others untouched.
        /// </summary>
        public void remove_OnProductionColorChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionColorChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionColorChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionColorChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // This is the last-subscription case. Clearing both fields below keeps
                            // the rule that m_ConnectionPoint and m_aEventSinkHelpers are either
                            // both set or both null.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionFileNameChanged with the shared connect-and-advise
        /// steps.
        /// </summary>
        public void add_OnProductionFileNameChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the file-name-changed delegate field is set, so this helper is matched only
                // by remove_OnProductionFileNameChanged.
                tmpSinkHelper.m_OnProductionFileNameChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionFileNameChanged subscription. The index is valid because the
        /// loop ends immediately after RemoveAt.
        /// </summary>
        public void remove_OnProductionFileNameChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionFileNameChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionFileNameChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionFileNameChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The shared teardown runs only when no other subscription is left in
                            // the list.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionRotationChanged, reusing an existing connection when
        /// there is one.
        /// </summary>
        public void add_OnProductionRotationChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionRotationChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the rotation-changed delegate field is set, so this helper is matched only
                // by remove_OnProductionRotationChanged.
                tmpSinkHelper.m_OnProductionRotationChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionRotationChanged subscription, found by equality with the handler
        /// passed in.
        /// </summary>
        public void remove_OnProductionRotationChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionRotationChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionRotationChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionRotationChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Disconnects fully only when the count taken at the start of the scan
                            // was 1.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionThumbnailChanged. Each call adds one helper and one
        /// advise, even for a duplicate handler.
        /// </summary>
        public void add_OnProductionThumbnailChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the thumbnail-changed delegate field is set, so this helper is matched only
                // by remove_OnProductionThumbnailChanged.
                tmpSinkHelper.m_OnProductionThumbnailChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionThumbnailChanged subscription. Example: after two identical
        /// adds, the first call removes index 0 and the second removes the helper that has shifted
        /// into index 0.
        /// </summary>
        public void remove_OnProductionThumbnailChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionThumbnailChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionThumbnailChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionThumbnailChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The release applies to the shared connection, so it waits until the
                            // list has no other entries.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnEditableStateChanged with the same lazy-connect sequence.
        /// </summary>
        public void add_OnEditableStateChanged(SbdDataLib.IVCEProductionDataEvents_OnEditableStateChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the editable-state delegate field is set, so this helper is matched only by
                // remove_OnEditableStateChanged.
                tmpSinkHelper.m_OnEditableStateChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnEditableStateChanged subscription. Helpers for all other events are
        /// skipped by the null check on this field.
        /// </summary>
        public void remove_OnEditableStateChanged(SbdDataLib.IVCEProductionDataEvents_OnEditableStateChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnEditableStateChangedDelegate != null
                            && tmpEventSinkHelper.m_OnEditableStateChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Only the final remaining helper triggers the release of the
                            // connection point.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnMuteStateChanged via a newly advised helper.
        /// </summary>
        public void add_OnMuteStateChanged(SbdDataLib.IVCEProductionDataEvents_OnMuteStateChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the mute-state delegate field is set, so this helper is matched only by
                // remove_OnMuteStateChanged.
                tmpSinkHelper.m_OnMuteStateChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnMuteStateChanged subscription. The cookie stored at add time identifies
        /// the advise to cancel.
        /// </summary>
        public void remove_OnMuteStateChanged(SbdDataLib.IVCEProductionDataEvents_OnMuteStateChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnMuteStateChangedDelegate != null
                            && tmpEventSinkHelper.m_OnMuteStateChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // When other subscriptions remain, the list keeps them and the
                            // connection point stays cached.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionEffectDataChanged. The handler is stored on the
        /// helper only after Advise succeeds.
        /// </summary>
        public void add_OnProductionEffectDataChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the effect-data-changed delegate field is set, so this helper is matched
                // only by remove_OnProductionEffectDataChanged.
                tmpSinkHelper.m_OnProductionEffectDataChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionEffectDataChanged subscription. This is separate from the
        /// effect-added and effect-deleted subscriptions, which match on their own fields.
        /// </summary>
        public void remove_OnProductionEffectDataChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionEffectDataChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionEffectDataChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionEffectDataChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // The last-helper check, shared by every remove_ method, decides
                            // whether to release the connection point.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionBkgndChanged through the cached or newly found
        /// connection point.
        /// </summary>
        public void add_OnProductionBkgndChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the OnProductionBkgndChanged delegate field is set, so this helper is
                // matched only by remove_OnProductionBkgndChanged.
                tmpSinkHelper.m_OnProductionBkgndChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionBkgndChanged subscription. A handler with no matching helper
        /// leaves everything unchanged.
        /// </summary>
        public void remove_OnProductionBkgndChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionBkgndChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionBkgndChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionBkgndChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // A count of 1 before removal means the list is now empty, so the
                            // connection is dropped.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProductionEditingFrameChanged with the shared add sequence.
        /// </summary>
        public void add_OnProductionEditingFrameChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the editing-frame delegate field is set, so this helper is matched only by
                // remove_OnProductionEditingFrameChanged.
                tmpSinkHelper.m_OnProductionEditingFrameChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProductionEditingFrameChanged subscription, stopping at the first equal
        /// delegate.
        /// </summary>
        public void remove_OnProductionEditingFrameChanged(SbdDataLib.IVCEProductionDataEvents_OnProductionEditingFrameChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProductionEditingFrameChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProductionEditingFrameChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Other subscriptions keep the connection alive; only the final one
                            // releases it.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProduction3DSourceTypeChanged. Every add_ method can run the
        /// lazy Init, including this one.
        /// </summary>
        public void add_OnProduction3DSourceTypeChanged(SbdDataLib.IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the 3D-source-type delegate field is set, so this helper is matched only by
                // remove_OnProduction3DSourceTypeChanged.
                tmpSinkHelper.m_OnProduction3DSourceTypeChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProduction3DSourceTypeChanged subscription. This does not depend on the 3D
        /// eye-precedence subscriptions.
        /// </summary>
        public void remove_OnProduction3DSourceTypeChanged(SbdDataLib.IVCEProductionDataEvents_OnProduction3DSourceTypeChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProduction3DSourceTypeChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProduction3DSourceTypeChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // Releases the shared connection only if the removed helper was the
                            // last entry of any event type.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Subscribes a handler to OnProduction3DEyePrecedenceChanged via a new helper and cookie.
        /// </summary>
        public void add_OnProduction3DEyePrecedenceChanged(SbdDataLib.IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                IVCEProductionDataEvents_SinkHelper tmpSinkHelper = new IVCEProductionDataEvents_SinkHelper();
                int tmpCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpCookie);
                tmpSinkHelper.m_dwCookie = tmpCookie;
                // Only the 3D eye-precedence delegate field is set, so this helper is matched only
                // by remove_OnProduction3DEyePrecedenceChanged.
                tmpSinkHelper.m_OnProduction3DEyePrecedenceChangedDelegate = eventSink;
                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Removes one OnProduction3DEyePrecedenceChanged subscription. Like every remove_ method,
        /// it holds the instance lock so it cannot run during an add_ call.
        /// </summary>
        public void remove_OnProduction3DEyePrecedenceChanged(SbdDataLib.IVCEProductionDataEvents_OnProduction3DEyePrecedenceChangedEventHandler eventSink)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int helperCount = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < helperCount; i++)
                    {
                        IVCEProductionDataEvents_SinkHelper tmpEventSinkHelper =
                            (IVCEProductionDataEvents_SinkHelper)m_aEventSinkHelpers[i];
                        if (tmpEventSinkHelper.m_OnProduction3DEyePrecedenceChangedDelegate != null
                            && tmpEventSinkHelper.m_OnProduction3DEyePrecedenceChangedDelegate.Equals(eventSink))
                        {
                            m_aEventSinkHelpers.RemoveAt(i);
                            m_ConnectionPoint.Unadvise(tmpEventSinkHelper.m_dwCookie);
                            // When this was the only helper, the connection point is released and
                            // both fields are cleared, ready for a later Init.
                            if (helperCount == 1)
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
        
        /// <summary>
        /// Takes the COM object that exposes the events. The cast to IConnectionPointContainer
        /// happens here, so an object without that interface fails at construction, not at the
        /// first subscription. No connection is made until an add_ method is called.
        /// </summary>
        public IVCEProductionDataEvents_EventProvider(System.Object obj)
        {
            // A short weak reference (no resurrection tracking) lets the container be collected
            // while this provider still exists.
            m_wkConnectionPointContainer = new System.WeakReference((IConnectionPointContainer)(obj), false);
        }


        /// <summary>
        /// Runs the instance's Finalize logic through reflection, as it is protected, and then tells
        /// the garbage collector not to finalize this object again.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    foreach (IVCEProductionDataEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Stops the runtime from queuing this object for finalization, since the cleanup has
            // just been run by Finalize above.
            GC.SuppressFinalize(this);
        }
    } // class IVCEProductionDataEvents_EventProvider
} // namespace SbdDataLib
