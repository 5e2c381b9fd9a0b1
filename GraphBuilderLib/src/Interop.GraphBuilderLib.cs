/*
 * Connects a native component's outgoing notifications to .NET delegates, and declares a native
 * class that can be created to build a noise filter. The event provider finds one connection point
 * on the native container, but only when the first handler is added. Every handler added gets its
 * own sink helper, which is advised separately and remembered by its cookie. The native side calls
 * each advised helper, and each helper forwards only to the one delegate it holds. Removing the
 * last helper unadvises it, releases the connection point and clears the list, so the next add
 * starts again through Init.
 */
namespace GraphBuilderLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Implements the notification interface that the native connection point calls into.
    /// ClassInterfaceType.None exposes only the implemented interface to native callers. Each
    /// instance is built by one add_ method with exactly one delegate field set, so a notification
    /// is forwarded only by the helpers made for that event, and every other helper does nothing.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IVCEGraphManagerEvents_SinkHelper : IVCEGraphManagerEvents {

        /// <summary>
        /// Each of the seven delegate fields is set by the matching add_ method of the provider and
        /// read by the matching remove_ method to find the helper to drop. On any one helper, all
        /// the other fields stay null.
        /// </summary>
        public IVCEGraphManagerEvents_NotifyGraphStateEventHandler m_NotifyGraphStateDelegate;

        public IVCEGraphManagerEvents_NotifyGraphPositionEventHandler m_NotifyGraphPositionDelegate;

        public IVCEGraphManagerEvents_NotifyMsgEventHandler m_NotifyMsgDelegate;

        public IVCEGraphManagerEvents_NotifyGraphEventEventHandler m_NotifyGraphEventDelegate;

        public IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler m_NotifyPlaybackCompleteDelegate;

        public IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler m_NotifyPlaybackErrorDelegate;

        public IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler m_NotifyDiskSpaceDelegate;

        /// <summary>
        /// Holds the cookie returned by Advise for this helper. It stays zero until Advise runs,
        /// and the remove_ methods pass it to Unadvise to end exactly this subscription.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes both state values on unchanged. With no delegate set the call just returns, which
        /// is the normal case for helpers advised for other events.
        /// </summary>
        public void NotifyGraphState(uint a, uint b) {
            if ((this.m_NotifyGraphStateDelegate != null)) {
                this.m_NotifyGraphStateDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Forwards the position value as a double alongside the first value. No conversion is made
        /// here.
        /// </summary>
        public void NotifyGraphPosition(uint a, double b) {
            if ((this.m_NotifyGraphPositionDelegate != null)) {
                this.m_NotifyGraphPositionDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// Forwards all four message values in the order received.
        /// </summary>
        public void NotifyMsg(uint a, int b, int c, int d) {
            if ((this.m_NotifyMsgDelegate != null)) {
                this.m_NotifyMsgDelegate(a, b, c, d);
                return;
            }
        }

        public void NotifyGraphEvent(uint a, int b, int c, int d) {
            if ((this.m_NotifyGraphEventDelegate != null)) {
                this.m_NotifyGraphEventDelegate(a, b, c, d);
                return;
            }
        }

        /// <summary>
        /// Takes no arguments, so the subscriber learns only that completion was signalled.
        /// </summary>
        public void NotifyPlaybackComplete() {
            if ((this.m_NotifyPlaybackCompleteDelegate != null)) {
                this.m_NotifyPlaybackCompleteDelegate();
                return;
            }
        }

        /// <summary>
        /// Passes the single error value straight through. It is not turned into an exception.
        /// </summary>
        public void NotifyPlaybackError(int a) {
            if ((this.m_NotifyPlaybackErrorDelegate != null)) {
                this.m_NotifyPlaybackErrorDelegate(a);
                return;
            }
        }

        public void NotifyDiskSpace(uint a, double b) {
            if ((this.m_NotifyDiskSpaceDelegate != null)) {
                this.m_NotifyDiskSpaceDelegate(a, b);
                return;
            }
        }

        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as the provider's add_
        /// methods, can create helpers. The fields are set to null and zero explicitly, which
        /// matches their defaults.
        /// </summary>
        internal IVCEGraphManagerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_NotifyGraphStateDelegate = null;
            this.m_NotifyGraphPositionDelegate = null;
            this.m_NotifyMsgDelegate = null;
            this.m_NotifyGraphEventDelegate = null;
            this.m_NotifyPlaybackCompleteDelegate = null;
            this.m_NotifyPlaybackErrorDelegate = null;
            this.m_NotifyDiskSpaceDelegate = null;
        }
    }

    /// <summary>
    /// Implements the add and remove accessors for the notification interface against one native
    /// connection point container. Every accessor locks on the instance, so adds and removes from
    /// different threads run one at a time, and the connection point and helper list are created
    /// and cleared together.
    /// </summary>
    internal sealed class IVCEGraphManagerEvents_EventProvider : IVCEGraphManagerEvents_Event, System.IDisposable {

        /// <summary>
        /// Holds the container weakly, so this provider does not keep the native object alive. Init
        /// reads Target each time it runs.
        /// </summary>
        private System.WeakReference m_wkConnectionPointContainer;

        /// <summary>
        /// Holds one entry per successful add, in add order. It is null before the first add and
        /// again after the last handler is removed, and the remove_ methods treat that as nothing
        /// to remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Set and cleared together with the helper list. The add_ methods test it for null to
        /// decide whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pICP = null;
            // These 16 bytes form the interface ID of the outgoing notification interface that is
            // asked for from the container.
            System.Guid g = new System.Guid(new byte[] {
                        46,
                        22,
                        117,
                        59,
                        144,
                        229,
                        44,
                        77,
                        172,
                        52,
                        9,
                        253,
                        229,
                        192,
                        242,
                        186});
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(this.m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref g, out pICP);
            this.m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(pICP));
            // The list is created only here, so after a full teardown a new Init always starts
            // from an empty list.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Each call advises a new helper even for a delegate already added, so adding the same
        /// handler twice gives two callbacks per notification and needs two removes. Advise runs
        /// before the delegate is stored, so a notification arriving in between reaches a helper
        /// whose field is still null and is dropped by its null check.
        /// </summary>
        public void add_NotifyGraphState(IVCEGraphManagerEvents_NotifyGraphStateEventHandler value) {
            lock (this) {
                // This covers both the very first add and the first add after the last remove
                // released the connection point.
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the native side and returns the cookie that
                // identifies this one subscription.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyGraphStateDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Searches the helpers in add order for the first one whose GraphState delegate equals
        /// value, so when the same handler was added twice, each call removes only the earliest. A
        /// value that was never added changes nothing. Delegate Equals compares target and method,
        /// so a separately created delegate for the same method and target also matches.
        /// </summary>
        public void remove_NotifyGraphState(IVCEGraphManagerEvents_NotifyGraphStateEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                // cnt is read once, before the loop. The loop stops at the first match, so the
                // shifting of later items caused by RemoveAt never affects the search.
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyGraphStateDelegate != null) 
                                    && (sinkHelper.m_NotifyGraphStateDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            // The helper leaves the list first, and then its stored cookie ends
                            // the native subscription.
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            // cnt is the count before RemoveAt, so cnt <= 1 means the list is now
                            // empty. Example: with one helper, cnt is 1, so after Unadvise the
                            // connection point is released and both fields are reset, and the next
                            // add calls Init again. With three helpers, cnt is 3 and the
                            // connection point stays.
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Follows the same steps as add_NotifyGraphState, but stores the handler in the position
        /// field of a new helper.
        /// </summary>
        public void add_NotifyGraphPosition(IVCEGraphManagerEvents_NotifyGraphPositionEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyGraphPositionDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches only on the position field, so helpers added for other events are skipped
        /// because that field is null on them.
        /// </summary>
        public void remove_NotifyGraphPosition(IVCEGraphManagerEvents_NotifyGraphPositionEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyGraphPositionDelegate != null) 
                                    && (sinkHelper.m_NotifyGraphPositionDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps, with the handler kept in the message field.
        /// </summary>
        public void add_NotifyMsg(IVCEGraphManagerEvents_NotifyMsgEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyMsgDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest helper whose message delegate equals value, and releases the
        /// connection point if it was the last helper.
        /// </summary>
        public void remove_NotifyMsg(IVCEGraphManagerEvents_NotifyMsgEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyMsgDelegate != null) 
                                    && (sinkHelper.m_NotifyMsgDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps, with the handler kept in the graph event field.
        /// </summary>
        public void add_NotifyGraphEvent(IVCEGraphManagerEvents_NotifyGraphEventEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyGraphEventDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Searches only the graph event field. Teardown happens when the helper list held a single
        /// entry.
        /// </summary>
        public void remove_NotifyGraphEvent(IVCEGraphManagerEvents_NotifyGraphEventEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyGraphEventDelegate != null) 
                                    && (sinkHelper.m_NotifyGraphEventDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps, with the parameterless completion handler.
        /// </summary>
        public void add_NotifyPlaybackComplete(IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyPlaybackCompleteDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes one completion subscription per call, and the earliest one first.
        /// </summary>
        public void remove_NotifyPlaybackComplete(IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyPlaybackCompleteDelegate != null) 
                                    && (sinkHelper.m_NotifyPlaybackCompleteDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps, with the handler kept in the error field.
        /// </summary>
        public void add_NotifyPlaybackError(IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyPlaybackErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matches on the error field and, like the other remove_ methods, unadvises before any
        /// release of the connection point.
        /// </summary>
        public void remove_NotifyPlaybackError(IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyPlaybackErrorDelegate != null) 
                                    && (sinkHelper.m_NotifyPlaybackErrorDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        /// <summary>
        /// Same advise-then-store steps, with the handler kept in the disk space field.
        /// </summary>
        public void add_NotifyDiskSpace(IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler value) {
            lock (this) {
                if ((this.m_ConnectionPoint == null)) {
                    this.Init();
                }
                IVCEGraphManagerEvents_SinkHelper sinkHelper = new IVCEGraphManagerEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_NotifyDiskSpaceDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes the earliest matching disk space helper. After the last one is gone, the next
        /// add of any event runs Init again.
        /// </summary>
        public void remove_NotifyDiskSpace(IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler value) {
            lock (this) {
                if ((this.m_aEventSinkHelpers == null)) {
                    return;
                }
                int cnt = this.m_aEventSinkHelpers.Count;
                int index = 0;
                if ((0 < cnt)) {
                    do  {
                        IVCEGraphManagerEvents_SinkHelper sinkHelper = ((IVCEGraphManagerEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                        if (((sinkHelper.m_NotifyDiskSpaceDelegate != null) 
                                    && (sinkHelper.m_NotifyDiskSpaceDelegate.Equals(value) == true))) {
                            this.m_aEventSinkHelpers.RemoveAt(index);
                            this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                            if ((cnt <= 1)) {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        index = (index + 1);
                    }
                    while ((index < cnt));
                }
            }
        }

        event IVCEGraphManagerEvents_NotifyGraphStateEventHandler IVCEGraphManagerEvents_Event.NotifyGraphState {
            add { this.add_NotifyGraphState(value); }
            remove { this.remove_NotifyGraphState(value); }
        }

        event IVCEGraphManagerEvents_NotifyGraphPositionEventHandler IVCEGraphManagerEvents_Event.NotifyGraphPosition {
            add { this.add_NotifyGraphPosition(value); }
            remove { this.remove_NotifyGraphPosition(value); }
        }

        event IVCEGraphManagerEvents_NotifyMsgEventHandler IVCEGraphManagerEvents_Event.NotifyMsg {
            add { this.add_NotifyMsg(value); }
            remove { this.remove_NotifyMsg(value); }
        }

        event IVCEGraphManagerEvents_NotifyGraphEventEventHandler IVCEGraphManagerEvents_Event.NotifyGraphEvent {
            add { this.add_NotifyGraphEvent(value); }
            remove { this.remove_NotifyGraphEvent(value); }
        }

        event IVCEGraphManagerEvents_NotifyPlaybackCompleteEventHandler IVCEGraphManagerEvents_Event.NotifyPlaybackComplete {
            add { this.add_NotifyPlaybackComplete(value); }
            remove { this.remove_NotifyPlaybackComplete(value); }
        }

        event IVCEGraphManagerEvents_NotifyPlaybackErrorEventHandler IVCEGraphManagerEvents_Event.NotifyPlaybackError {
            add { this.add_NotifyPlaybackError(value); }
            remove { this.remove_NotifyPlaybackError(value); }
        }

        event IVCEGraphManagerEvents_NotifyDiskSpaceEventHandler IVCEGraphManagerEvents_Event.NotifyDiskSpace {
            add { this.add_NotifyDiskSpace(value); }
            remove { this.remove_NotifyDiskSpace(value); }
        }

        /// <summary>
        /// The container is cast to IConnectionPointContainer at once, so an object without that
        /// interface throws InvalidCastException here rather than at the first add. No connection
        /// point is looked up until a handler is added.
        /// </summary>
        public IVCEGraphManagerEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new System.WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }

        public void Dispose() {
            lock (this) {
                if (this.m_ConnectionPoint != null) {
                    foreach (IVCEGraphManagerEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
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

    /// <summary>
    /// Declares a native class that can be created with new. Because of ComImport, the runtime
    /// creates the native object by the class ID in Guid and routes calls to it.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("187968D6-38EE-4FC3-BA98-5E483EF3557F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class GenerateNoiseFilterClass : IGenerateNoiseFilter, GenerateNoiseFilter {

        /// <summary>
        /// Takes the input and output paths as BSTR strings and two doubles giving the start and
        /// length of the sampled span. The extern InternalCall body sends the call to the native
        /// object, and a failure HRESULT comes back as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CreateNoiseFilter([In()] 
                    [MarshalAs(UnmanagedType.BStr)] string bsInFile, [In()] double dStartSamplingTime, [In()] double dSamplingDuration, [In()] 
                    [MarshalAs(UnmanagedType.BStr)] string bsOutFile);
    }

    /// <summary>
    /// InterfaceIsIUnknown makes calls go straight through the vtable, so the method order here
    /// must match the native layout.
    /// </summary>
    [ComImport()]
    [Guid("A2CC67FD-FC9B-40C1-A9DE-C14AF761B922")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGenerateNoiseFilter {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateNoiseFilter([In()] 
                    [MarshalAs(UnmanagedType.BStr)] string bsInFile, [In()] double dStartSamplingTime, [In()] double dSamplingDuration, [In()] 
                    [MarshalAs(UnmanagedType.BStr)] string bsOutFile);
    }
}
