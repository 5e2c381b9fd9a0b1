/*
 * Declares the managed view of a COM size estimator: the dual interface IDSSizeEstimator with its
 * calls, the dispatch source interface _IDSSizeEstimatorEvents, the coclass CDSSizeEstimatorClass
 * that exposes both as methods and an event, and the sink helper. A sink helper is advised on the
 * estimator's connection point and calls its stored delegate when the estimator invokes DispId 1;
 * its cookie is what later detaches it.
 */
namespace DSSizeEstimator
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// _IDSSizeEstimatorEvents_SinkHelper
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDSSizeEstimatorEvents_SinkHelper : _IDSSizeEstimatorEvents
    {
        /// <summary>
        /// Set once the sink has been advised; while it is null, the sink drops notifications.
        /// </summary>
        public _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler m_ProjectSizeChangedDelegate;
        /// <summary>
        /// The cookie returned by Advise, which Unadvise needs to detach this sink; it is 0 until
        /// the sink has been advised.
        /// </summary>
        public int m_dwCookie;
        
        public void ProjectSizeChanged(double a)
        {
            if ((this.m_ProjectSizeChangedDelegate != null))
            {
                this.m_ProjectSizeChangedDelegate(a);
            }
        }

        /// <summary>
        /// Internal, so only this assembly creates sinks; both fields start empty until the event
        /// provider fills them.
        /// </summary>
        internal _IDSSizeEstimatorEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ProjectSizeChangedDelegate = null;
        }
    }

    /// <summary>
    /// CDSSizeEstimatorClass
    /// </summary>
    [ComImport()]
    [Guid("9AE0FFF8-27F9-4E65-93E3-819FDB141EA7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("DSSizeEstimator._IDSSizeEstimatorEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FAggregatable)]
    public class CDSSizeEstimatorClass : IDSSizeEstimator, CDSSizeEstimator, _IDSSizeEstimatorEvents_Event
    {
        /// <summary>
        /// bActiveMode is an int used as a native BOOL: zero means false and any other value means
        /// true.
        /// </summary>
        [DispId(1)]
        public extern virtual void Init([In, MarshalAs(UnmanagedType.IUnknown)] object pUnknownProjectData, [In] int bActiveMode);
        [DispId(2)]
        public extern virtual void GetProjectSize(out double nSize);
        [DispId(3)]
        public extern virtual void Deinit();

        [DispId(4)]
        public extern virtual void SetDiskSize([In] double nDiskSize);

        /// <summary>
        /// Uses the same int-as-BOOL convention to turn notifications on or off.
        /// </summary>
        [DispId(5)]
        public extern virtual void EnableEvents([In] int bEnable);

        [DispId(6)]
        public extern virtual void ForceSizeRecalculation();

        /// <summary>
        /// Declared extern with no body; on this ComImport class, subscriptions go through the
        /// provider named on _IDSSizeEstimatorEvents_Event.
        /// </summary>
        public extern virtual event _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler ProjectSizeChanged;
    }

    /// <summary>
    /// IDSSizeEstimator
    /// </summary>
    [ComImport()]
    [Guid("9710154F-FC6A-4E69-A444-930F95BEFA77")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IDSSizeEstimator
    {
        [DispId(1)]
        void Init([In, MarshalAs(UnmanagedType.IUnknown)] object pUnknownProjectData, [In] int bActiveMode);

        [DispId(2)]
        void GetProjectSize(out double nSize);

        [DispId(3)]
        void Deinit();

        [DispId(4)]
        void SetDiskSize([In] double nDiskSize);

        [DispId(5)]
        void EnableEvents([In] int bEnable);

        [DispId(6)]
        void ForceSizeRecalculation();
    }

    /// <summary>
    /// _IDSSizeEstimatorEvents
    /// </summary>
    [ComImport()]
    [Guid("5005D9B6-9AB3-42D6-9ACF-EAD99E8C055D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _IDSSizeEstimatorEvents
    {
        /// <summary>
        /// DispId 1 is what the estimator invokes through IDispatch, and the sink helper's method
        /// of the same name receives the call.
        /// </summary>
        [DispId(1)]
        void ProjectSizeChanged([In] double value);
    }

    /// <summary>
    /// _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler([In] double value);
}
