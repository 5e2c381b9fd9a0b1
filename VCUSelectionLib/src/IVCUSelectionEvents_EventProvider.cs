/*
 * Lets .NET code attach delegates to the selection component's COM event interface through one
 * shared connection point. The first add calls Init, which finds the connection point on the
 * weakly held container and creates the list of sink helpers. Every add, for any of the five
 * events, advises a new sink helper that carries one delegate and its cookie. Every remove finds
 * the first helper whose delegate for that event equals the given one and unadvises it. When the
 * last helper goes, the connection point is released and both fields return to null, so the next
 * add starts over. All adds and removes lock on the instance.
 */
namespace VCUSelectionLib {
    

    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal sealed partial class IVCUSelectionEvents_EventProvider : IVCUSelectionEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Held weakly so the provider does not keep the COM container alive; only Init reads it,
        /// to find the connection point.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Sink helpers for all five events together, one per subscription. It is null before the
        /// first add and again after the last remove, and remove checks that before searching.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Single connection point shared by every subscription; null means Init must run before
        /// the next Advise.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from an add accessor, under the lock, when the connection point is null. It
        /// resolves the container from the weak reference, asks it for the connection point of the
        /// event interface, and starts an empty helper list, so both fields become non-null
        /// together.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer tempConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target));
            // The sixteen bytes form the interface ID of the outgoing event interface that the
            // container is asked for. If the container does not support that ID,
            // FindConnectionPoint fails with an exception.
            System.Guid tempGuid = new System.Guid(new byte[] {
                        240, 
                        234, 
                        255, 
                        53, 
                        216, 
                        218, 
                        80, 
                        79, 
                        138, 
                        190, 
                        153, 
                        172, 
                        62, 
                        90, 
                        157, 
                        231});
            // The GUID is passed by ref because the COM signature takes a pointer to it; the
            // connection point comes back through the out parameter.
            tempConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
            // A new list is created on each Init, so helpers from before the last full release are
            // never mixed with new ones.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// The five events all follow one pattern and differ only in which delegate field of the
        /// helper they set and compare. Subscribing the same delegate twice makes two helpers with
        /// two cookies, so it must be removed twice before all calls stop.
        /// </summary>
        public event IVCUSelectionEvents_SelectionClearedEventHandler SelectionCleared {
            add {
                IVCUSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    // The lockTaken overload sets the flag only once the lock is held, so the
                    // finally block exits the monitor only if it was really entered, even if an
                    // exception comes in between.
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    // This is true on the first add and again after a remove has released the
                    // connection point.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    // Each subscription gets its own sink object, registered as a separate
                    // connection with the component rather than sharing one sink.
                    tempSinkHelper = new IVCUSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    // The cookie returned here identifies this sink and is the key Unadvise needs,
                    // so it is stored on the helper. If Advise throws, the helper is never added
                    // to the list and the finally block still releases the lock.
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    // Only this event's delegate field is assigned, so only the SelectionCleared
                    // remove accessor can match this helper.
                    tempSinkHelper.m_SelectionClearedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tempSinkHelper);
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            // Searches the shared list for the first helper whose SelectionCleared delegate equals
            // value. Delegate equality compares target and method, so a separate delegate instance
            // for the same method on the same object still matches. A value that was never added,
            // or a call before any add, changes nothing.
            remove {
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        // Count is read once before the loop. It stays a valid upper bound because
                        // the loop breaks right after its single RemoveAt.
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            IVCUSelectionEvents_SinkHelper tempSinkHelper = ((IVCUSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            // The null check keeps Equals from being called on an unset field.
                            if ((((tempSinkHelper.m_SelectionClearedDelegate != null) 
                                        && tempSinkHelper.m_SelectionClearedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                // Unadvise uses the cookie stored at add time and ends only this
                                // sink's connection; the other helpers stay connected.
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                // tempLength is the count before RemoveAt, so 1 means the list is
                                // now empty. For example, with two subscriptions, removing one
                                // keeps the connection point and removing the second releases it.
                                if ((tempLength == 1)) {
                                    // Drops the runtime's reference to the connection point. Both
                                    // fields are then nulled, so the next add calls Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Stops at the first match, so at most one subscription is removed
                                // per call. Going on would read past the shortened list.
                                break;
                            }
                        }
                    }
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same add and remove pattern as SelectionCleared, with the helper's
        /// SelectionAdded delegate field.
        /// </summary>
        public event IVCUSelectionEvents_SelectionAddedEventHandler SelectionAdded {
            add {
                IVCUSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    tempSinkHelper = new IVCUSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_SelectionAddedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tempSinkHelper);
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            IVCUSelectionEvents_SinkHelper tempSinkHelper = ((IVCUSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            if ((((tempSinkHelper.m_SelectionAddedDelegate != null) 
                                        && tempSinkHelper.m_SelectionAddedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((tempLength == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the SelectionRemoved delegate field. Because the list is shared, the connection
        /// point stays held while any helper of any event remains.
        /// </summary>
        public event IVCUSelectionEvents_SelectionRemovedEventHandler SelectionRemoved {
            add {
                IVCUSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    tempSinkHelper = new IVCUSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_SelectionRemovedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tempSinkHelper);
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            IVCUSelectionEvents_SinkHelper tempSinkHelper = ((IVCUSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            if ((((tempSinkHelper.m_SelectionRemovedDelegate != null) 
                                        && tempSinkHelper.m_SelectionRemovedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((tempLength == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Group additions use their own delegate field. A helper added here still counts toward
        /// the shared list, so removing the last single-item handler does not release the
        /// connection point while this one remains.
        /// </summary>
        public event IVCUSelectionEvents_MultipleSelectionAddedEventHandler MultipleSelectionAdded {
            add {
                IVCUSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    tempSinkHelper = new IVCUSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_MultipleSelectionAddedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tempSinkHelper);
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            IVCUSelectionEvents_SinkHelper tempSinkHelper = ((IVCUSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            if ((((tempSinkHelper.m_MultipleSelectionAddedDelegate != null) 
                                        && tempSinkHelper.m_MultipleSelectionAddedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((tempLength == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same pattern with the MultipleSelectionRemoved field. Its remove ignores
        /// helpers whose field for this event does not equal value.
        /// </summary>
        public event IVCUSelectionEvents_MultipleSelectionRemovedEventHandler MultipleSelectionRemoved {
            add {
                IVCUSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    tempSinkHelper = new IVCUSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_MultipleSelectionRemovedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tempSinkHelper);
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
            remove {
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    if ((this.m_aEventSinkHelpers != null)) {
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            IVCUSelectionEvents_SinkHelper tempSinkHelper = ((IVCUSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            if ((((tempSinkHelper.m_MultipleSelectionRemovedDelegate != null) 
                                        && tempSinkHelper.m_MultipleSelectionRemovedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((tempLength == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                        }
                    }
                }
                finally {
                    if (tempLockTaken) {
                        System.Threading.Monitor.Exit(this);
                    }
                }
            }
        }

        /// <summary>
        /// The argument must implement IConnectionPointContainer, or the cast throws here rather
        /// than at the first subscription. Nothing is connected yet; the connection point is found
        /// on the first add.
        /// </summary>
        public IVCUSelectionEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }

        /// <summary>
        /// Calls Finalize directly, then tells the garbage collector not to call it again, so it
        /// does not run a second time later.
        /// </summary>
        public void Dispose() {
            lock (this) {
                if (this.m_ConnectionPoint != null) {
                    foreach (IVCUSelectionEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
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
