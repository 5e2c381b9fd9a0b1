/*
 * Lets .NET code attach delegates to the menu selection's COM event interface, which has a single
 * SelectionChanged event. It uses the same scheme as the selection events provider. The container
 * is held weakly, Init fetches the connection point lazily on the first add, and each subscription
 * gets one advised sink helper with its cookie. The connection point is released when the last
 * helper is removed, and adds and removes lock on the instance.
 */
namespace VCUSelectionLib {


    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal sealed partial class _IVCUMenuSelectionEvents_EventProvider : _IVCUMenuSelectionEvents_Event, System.IDisposable {

        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Holds one helper per SelectionChanged subscription. It is null before the first add and
        /// after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs only from the add accessor, under the lock. The container must still be reachable
        /// and must offer a connection point for the ID below, which differs from the selection
        /// events' ID.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tempConnectionPoint = null;
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer tempConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target));
            System.Guid tempGuid = new System.Guid(new byte[] {
                        214, 
                        35, 
                        9, 
                        151, 
                        198, 
                        158, 
                        35, 
                        76, 
                        164, 
                        112, 
                        89, 
                        61, 
                        119, 
                        124, 
                        34, 
                        0});
            tempConnectionPointContainer.FindConnectionPoint(ref tempGuid, out tempConnectionPoint);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tempConnectionPoint));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public event _IVCUMenuSelectionEvents_SelectionChangedEventHandler SelectionChanged {
            add {
                _IVCUMenuSelectionEvents_SinkHelper tempSinkHelper;
                int tempCookie;
                bool tempLockTaken = false;
                try {
                    System.Threading.Monitor.Enter(this, ref tempLockTaken);
                    // This is true on the first subscription and again after the last one has been
                    // removed, so connecting can happen more than once over the provider's life.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    tempSinkHelper = new _IVCUMenuSelectionEvents_SinkHelper();
                    tempCookie = 0;
                    // Registers this helper as a separate sink. Its cookie is stored so the
                    // matching remove can unadvise exactly this connection.
                    this.m_ConnectionPoint.Advise(tempSinkHelper, out tempCookie);
                    tempSinkHelper.m_dwCookie = tempCookie;
                    tempSinkHelper.m_SelectionChangedDelegate = value;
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
                        // This is the count before removal, so 1 means the removed helper was the
                        // only one. For example, adding one handler and then removing it releases
                        // the connection point and nulls both fields.
                        int tempLength = this.m_aEventSinkHelpers.Count;
                        for (int tempCounter = 0; (tempCounter < tempLength); tempCounter = (tempCounter + 1)) {
                            _IVCUMenuSelectionEvents_SinkHelper tempSinkHelper = ((_IVCUMenuSelectionEvents_SinkHelper)(this.m_aEventSinkHelpers[tempCounter]));
                            if ((((tempSinkHelper.m_SelectionChangedDelegate != null) 
                                        && tempSinkHelper.m_SelectionChangedDelegate.Equals(value)) 
                                        == true)) {
                                this.m_aEventSinkHelpers.RemoveAt(tempCounter);
                                this.m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                                if ((tempLength == 1)) {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Only the first equal delegate is removed, so a handler added
                                // twice needs two removes.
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
        /// The cast makes an object that is not a connection point container fail at construction.
        /// </summary>
        public _IVCUMenuSelectionEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }

        /// <summary>
        /// Runs Finalize at once and suppresses the later finalizer call.
        /// </summary>
        public void Dispose() {
            lock (this) {
                if (this.m_ConnectionPoint != null) {
                    foreach (_IVCUMenuSelectionEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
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
