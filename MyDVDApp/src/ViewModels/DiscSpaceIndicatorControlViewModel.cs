/*
 * Tracks how much of the chosen disc a DVD project fills, and exposes it as bindable text, a
 * progress fraction and an overflow flag. The constructor picks a default disc type from the
 * project's disc format. It sets up the size estimator when a project is created, opened or
 * already loaded, and tears it down before the project closes. OnProjectSizeChanged stores the
 * used size in MB and refreshes the display properties. Disc types are selected by their localized
 * labels, so the label strings also act as selection keys.
 */
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public partial class DiscSpaceIndicatorControlViewModel : ViewModelBase
    {
        /// <summary>
        /// Filled on first read with a localized label for each disc type. The SelectedDiscType
        /// setter looks these labels up in reverse, so two types with identical label text could
        /// not be told apart.
        /// </summary>
        public Dictionary<DiscType, string> DiscCapacities
        {
            get
            {
                if (_DiscCapacities.Count == 0)
                {
                    _DiscCapacities.Add(DiscType.UNKNOWN, _AppController.GetStringResource("DiscType_Unknown_Label"));
                    _DiscCapacities.Add(DiscType.DVD14, _AppController.GetStringResource("DiscType_DVD14_Label"));
                    _DiscCapacities.Add(DiscType.DVD47, _AppController.GetStringResource("DiscType_DVD47_Label"));
                    _DiscCapacities.Add(DiscType.DVD85, _AppController.GetStringResource("DiscType_DVD85_Label"));
                    _DiscCapacities.Add(DiscType.BD25, _AppController.GetStringResource("DiscType_BD25_Label"));
                    _DiscCapacities.Add(DiscType.BD50, _AppController.GetStringResource("DiscType_BD50_Label"));
                }
                return _DiscCapacities;
            }
        }

        private DSSizeEstimator.CDSSizeEstimator _Estimator;
        #region ProjectSizeChanged event
        public delegate void ProjectSizeChangedEventHandler(bool overflowSize);
        public event ProjectSizeChangedEventHandler ProjectSizeChanged;

        /// <summary>
        /// Converts the raw size to MB by dividing by one million and rounding to two places, so
        /// 1,234,563,210 becomes 1234.56. Display notifications fire only when that rounded value
        /// changes. Event subscribers still get the overflow check on every call, which is true
        /// once the used size reaches DiscCapacity.
        /// </summary>
        private void OnProjectSizeChanged(double size)
        {
            double usedSize = Math.Round((size / 1000.0 / 1000), 2);
            if (usedSize != _UsedDiscSpace)
            {
                _UsedDiscSpace = usedSize;
                OnProjectChanged(null, null);
            }
            if(this.ProjectSizeChanged != null)
                ProjectSizeChanged(usedSize >= DiscCapacity);
        }
        #endregion

        /// <summary>
        /// Returns the estimator's current size divided by one million, the same MB scale as
        /// UsedDiscSize, or 0 when no project data is loaded. It relies on the estimator having
        /// been set up for the loaded project.
        /// </summary>
        public double GetProjectSize(double targetDiscSize)
        {
            double newTargetSize = 0;
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                double size = 0;
                _Estimator.GetProjectSize(out size);

                newTargetSize = (targetDiscSize - size / 1000.0) / 1000.0;
                double usedSize = (double)(size / 1000.0) / 1000.0;
                return usedSize;
            }
            return 0;
        }

        public DiscSpaceIndicatorControlViewModel(Interfaces.IApplicationController appController)
            : base(appController)
        {
            // DVD-Video and AVCHD default to the DVD47 label, the two BD formats to BD25, and any
            // other format to UNKNOWN. This runs before any estimator exists, which is why the
            // SelectedDiscType setter checks for null.
            if (DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.DVD_Video || DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.AVCHD)
                SelectedDiscType = this.DiscCapacities[DiscType.DVD47];
            else if (DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.H_BD_AV || DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.H_BDMV)
                SelectedDiscType = this.DiscCapacities[DiscType.BD25];
            else
                SelectedDiscType = this.DiscCapacities[DiscType.UNKNOWN];
            // Each new or opened project gets a fresh estimator sized from the current disc type's
            // CapacityInGB times one million.
            DVDProjectManager.Inst.NewProjectCompletedEvent += (wParam, lParam) =>
                {
                    InitProjectSizeEstimator(DiscMgr.CapacityInGB(_SelectedDiscType) * 1000 * 1000);
                };
            DVDProjectManager.Inst.OpenProjectCompletedEvent += (wParam, lParam) =>
                {
                    InitProjectSizeEstimator(DiscMgr.CapacityInGB(_SelectedDiscType) * 1000 * 1000);
                };
            // Covers a project that was already loaded before this view model existed, since no
            // completion event will arrive for it.
            if (DVDProjectManager.Inst.ProjectDataObj != null)
                InitProjectSizeEstimator(DiscMgr.CapacityInGB(_SelectedDiscType) * 1000 * 1000);
            _AppController.OnDVDProjectChanged += new EventHandler(OnProjectChanged);
            // Releases the estimator before the project closes; the next new or open event builds
            // it again.
            DVDProjectManager.Inst.ProjectWillBeClosedEvent += (sender, e) =>
                {
                    if (_Estimator != null)
                    {
                        _Estimator.Deinit();
                    }
                };
        }

        /// <summary>
        /// Hooked to the application's project-changed event, and also called after a new used size
        /// is stored, so every size display re-reads its value.
        /// </summary>
        void OnProjectChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("UsedDiscSpace");
            OnPropertyChanged("FreeDiscSpace");
            OnPropertyChanged("UsedDiscSize");
            OnPropertyChanged("UsedDiscSizeForProgress");
        }

        Dictionary<DiscType, string> _DiscCapacities = new 
            Dictionary<DiscType, string>();

        DiscType _SelectedDiscType;
        
        public string SelectedDiscType
        {
            get
            {
                DiscCapacities.TryGetValue(_SelectedDiscType,out string _v);
                return _v;
            }
            set
            {
                // Maps the label back to its disc type; a label with no match yields the default
                // DiscType value. The choice is written to the project manager and, once an
                // estimator exists, passed to it as a size in bytes.
                _SelectedDiscType = DiscCapacities.FirstOrDefault(x => x.Value == value).Key;

                DVDProjectManager.Inst.ProjectDiscType = _SelectedDiscType;

                if(this._Estimator != null)
                    this._Estimator.SetDiskSize(DiscMgr.CapacityInBytes(_SelectedDiscType));
                OnPropertyChanged("SelectedDiscType");
                OnPropertyChanged("UsedDiscSpace");
                OnPropertyChanged("FreeDiscSpace");
                OnPropertyChanged("UsedDiscSizeForProgress");
            }
        }

        ObservableCollection<String> _DiscTypes = new ObservableCollection<String>();

        public ObservableCollection<String> DiscTypes
        {
            get
            {
                // Rebuilt on every read from the current disc format: three DVD labels, two BD
                // labels, or an empty list for other formats. The same instance is cleared and
                // refilled, so bound lists see the change.
                _DiscTypes.Clear();
                if (DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.DVD_Video
                    || DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.AVCHD)
                {
                    _DiscTypes.Add(DiscCapacities[DiscType.DVD14]);
                    _DiscTypes.Add(DiscCapacities[DiscType.DVD47]);
                    _DiscTypes.Add(DiscCapacities[DiscType.DVD85]);
                }
                else if (DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.H_BD_AV
                    || DVDProjectManager.Inst.DiscFormatType == DSProjectData.DiscFormat.H_BDMV)
                {
                    _DiscTypes.Add(DiscCapacities[DiscType.BD25]);
                    _DiscTypes.Add(DiscCapacities[DiscType.BD50]);
                }
                return _DiscTypes;
            }
        }

        /// <summary>
        /// Call this after the disc format changes so bound lists re-read DiscTypes.
        /// </summary>
        public void RefreshDiscTypes()
        {
            OnPropertyChanged("DiscTypes");
        }

        /// <summary>
        /// Get disc capacity, in MB
        /// </summary>
        public UInt32 DiscCapacity
        {
            get
            {
                // Capacity in MB, truncated to a whole number; a 4.7 GB capacity gives 4700.
                return (UInt32)(DiscMgr.CapacityInGB(_SelectedDiscType) * 1000);
            }
        }

        double _UsedDiscSpace = 0;

        public string UsedDiscSpace
        {
            get
            {
                string format = _AppController.GetStringResource("Used_Disc_Space");
                return string.Format(format, _UsedDiscSpace);
            }
        }

        public double UsedDiscSize
        {
            get { return _UsedDiscSpace; }
        }

        public string FreeDiscSpace
        {
            get
            {
                string format = _AppController.GetStringResource("Free_Disc_Space");
                // Free space in GB is the capacity minus used MB divided by 1000, rounded to two
                // places. For example, 4.7 - 1234.56/1000 = 3.47, and the result goes negative
                // once the project overflows.
                return string.Format(format,
                    Math.Round(DiscMgr.CapacityInGB(_SelectedDiscType)-(_UsedDiscSpace/1000),2));
            }
        }

        public double UsedDiscSizeForProgress
        {
            get
            {
                // Reading the fraction also updates the overflow flag, using a strict
                // greater-than. For 1234.56 MB on a 4700 MB disc the fraction is about 0.263. A
                // zero capacity gives Infinity, or NaN when nothing is used, rather than an
                // exception.
                UsedDiscSizeOverflow = UsedDiscSize > DiscCapacity;
                return UsedDiscSize / (DiscCapacity * 1.0);
            }
        }

        bool _UsedDiscSizeOverflow = false;
        public bool UsedDiscSizeOverflow
        {
            get
            {
                return _UsedDiscSizeOverflow;
            }
            set
            {
                _UsedDiscSizeOverflow = value;
                OnPropertyChanged("UsedDiscSizeOverflow");
            }
        }
    }
}
