/*
 * The other half of DiscSpaceIndicatorControlViewModel: starts the engine's size estimator on the
 * open project and hands its size notices to OnProjectSizeChanged.
 */
using Cyrofen.MyDVDApp.Models.DVDProject;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public partial class DiscSpaceIndicatorControlViewModel
    {
        /// <summary>
        /// targetDiscSize is in kilobytes, as GetProjectSize takes it; the estimator counts bytes,
        /// as the SelectedDiscType setter gives it.
        /// </summary>
        public void InitProjectSizeEstimator(double targetDiscSize)
        {
            _Estimator = new DSSizeEstimator.CDSSizeEstimator();
            _Estimator.Init(DVDProjectManager.Inst.ProjectDataObj, 1);
            _Estimator.SetDiskSize(targetDiscSize * 1000);
            _Estimator.ProjectSizeChanged += OnProjectSizeChanged;
            _Estimator.EnableEvents(1);
        }
    }
}
