// Coclass interface of the size estimator and the managed events of _IDSSizeEstimatorEvents.
namespace DSSizeEstimator
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// CDSSizeEstimator
    /// </summary>
    [ComImport()]
    [Guid("9710154F-FC6A-4E69-A444-930F95BEFA77")]
    [CoClass(typeof(CDSSizeEstimatorClass))]
    public interface CDSSizeEstimator : IDSSizeEstimator, _IDSSizeEstimatorEvents_Event
    {
    }

    /// <summary>
    /// _IDSSizeEstimatorEvents_Event
    /// </summary>
    [ComEventInterface(typeof(_IDSSizeEstimatorEvents), typeof(_IDSSizeEstimatorEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IDSSizeEstimatorEvents_Event
    {
        event _IDSSizeEstimatorEvents_ProjectSizeChangedEventHandler ProjectSizeChanged;
    }
}
