using System.Collections.Generic;
using System.Windows.Input;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;
using System.IO;
using System.Diagnostics;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within StartUpWindow.
    /// </summary>
    public sealed class StartUpWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Indicate the close titlebar button is to be hided or not.
        /// </summary>
        private bool _HideCloseButton; 

        /// <summary>
        /// Select magic project type or not in the dialog.
        /// </summary>
        private bool _IsMagicProject ; 

        /// <summary>
        /// Show the startup window at On startup or not.
        /// </summary>
        private bool _ShowStartupWindow; 

        /// <summary>
        /// Get or set whether to show open project file entries.
        /// </summary>
        private bool _ShowOpenProjectEntries; 

        /// <summary>
        /// Get or set whether enable DVD project type selection on UI.
        /// </summary>
        private bool _DVDProjectEnabled;

        /// <summary>
        /// Get or set whether enable AVCHD project type selection on UI.
        /// </summary>
        private bool _AVCHDProjectEnabled;

        /// <summary>
        /// Get or set whether enable Blu-ray project type selection on UI.
        /// </summary>
        private bool _BDProjectEnabled;

        private ProjectNameWindowViewModel _SubWndVM = null;

        private string _OpenProjectFromProjectFileName = string.Empty;

        /// <summary>
        /// Show new project UI or just project load UI.
        /// </summary>
        private bool _IsNewProjectMode;
        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public StartUpWindowViewModel(IApplicationController appController)
            : base(appController)
        {
            this._ShowStartupWindow = !appController.ShowProjectSelectionPage;
            this.OpenProjectFromProjectFileName = string.Empty;
            this._ShowOpenProjectEntries = true;
            this._HideCloseButton = false;

            IDictionary<string, bool> allowedProjectTypes = UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile();
            Debug.Assert(allowedProjectTypes != null);
            foreach (var projectType in allowedProjectTypes)
            {
                if (projectType.Key == "dvd-project")
                {
                    this.DVDProjectEnabled = projectType.Value;
                }
                else if (projectType.Key == "avchd-project")
                {
                    this.AVCHDProjectEnabled = projectType.Value;
                }
                else if (projectType.Key == "bd-project")
                {
                    this.BDProjectEnabled = projectType.Value;
                }
            }           
        }
        #endregion

        #region Properties

        public ProjectNameWindowViewModel SubWndVM
        {
            get { return _SubWndVM; }
            set { _SubWndVM = value; }
        }

        /// <summary>
        /// Get or set the whether to Indicate the close titlebar button is to be hided or not.
        /// </summary>
        public bool HideCloseButton
        {
            get
            {
                return _HideCloseButton;
            }
            set
            {
                base.SetProperty<bool>(ref _HideCloseButton, value, "HideCloseButton");
            }
        }

        /// <summary>
        /// Get or set whether select magic project type or not.
        /// </summary>
        public bool IsMagicProject
        {
            get
            {
                return _IsMagicProject;
            }
            set
            {
                base.SetProperty<bool>(ref _IsMagicProject, value, "IsMagicProject");
            }
        }

        /// <summary>
        /// Get or set whether to Show the startup window at On startup or not.
        /// </summary>
        public bool DontShowStartupWindow
        {
            get
            {
                return _ShowStartupWindow;
            }
            set
            {
                base.SetProperty<bool>(ref _ShowStartupWindow, value, "DontShowStartupWindow");
                _AppController.ShowProjectSelectionPage = !value;
            }
        }

        /// <summary>
        /// Get or set the last selected project type in the win dialog.
        /// </summary>
        public MyDVDProjectType MyDVDProjectType
        {
            get
            {
                return _AppController.LastProjectType;
            }
            set
            {
                _AppController.LastProjectType = value;
            }
        }

        /// <summary>
        /// Is there a recent opened project?
        /// </summary>
        public bool HasRecentOpenedProject
        {
            get
            {
                // it is possible the project file is changed or deleted by user.
                if (string.IsNullOrEmpty(_AppController.LastOpenedOrSavedProject))
                {
                    return false;
                }
                if (!File.Exists(_AppController.LastOpenedOrSavedProject))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Get the filename of project which is enable to open.
        /// </summary>
        public string OpenProjectFromProjectFileName
        {
            get { return _OpenProjectFromProjectFileName; }
            set { _OpenProjectFromProjectFileName = value; }
        }

        public bool IsNewProjectMode
        {
            get { return _IsNewProjectMode; }
            set { _IsNewProjectMode = value; }
        }
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Get the OpenFileDialog object and set properties in this function.
        /// </summary>
        public Microsoft.Win32.OpenFileDialog GetProjectFileNameFromOpenfileDialog()
        {
            Microsoft.Win32.OpenFileDialog fileDlg = new Microsoft.Win32.OpenFileDialog()
                {
                    Multiselect = false,
                    Filter = _AppController.GetStringResource("Project_File_Filter_Desp") + "|*.mydvd",
                    Title = _AppController.GetStringResource("Project_Open"),
                    CheckFileExists = true
                };
            return fileDlg;
        }

        public void OpenLastProject()
        {
            this.OpenProjectFromProjectFileName = _AppController.LastOpenedOrSavedProject;
        }

        public string GetLastOpenedProjectFileName()
        {
            if (this.HasRecentOpenedProject)
            {
                return _AppController.LastOpenedOrSavedProject;
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get or set whether to show open project file entries.
        /// </summary>
        public bool ShowOpenProjectEntries
        {
            get
            {
                return _ShowOpenProjectEntries;
            }
            set
            {
                base.SetProperty<bool>(ref _ShowOpenProjectEntries, value, "ShowOpenProjectEntries");
            }
        }

        /// <summary>
        /// Get or set whether enable DVD project type selection on UI.
        /// </summary>
        public bool DVDProjectEnabled
        {
            get
            {
                return _DVDProjectEnabled;
            }
            set
            {
                base.SetProperty<bool>(ref _DVDProjectEnabled, value, "DVDProjectEnabled");
            }
        }

        /// <summary>
        /// Get or set whether enable AVCHD project type selection on UI.
        /// </summary>
        public bool AVCHDProjectEnabled
        {
            get
            {
                return _AVCHDProjectEnabled;
            }
            set
            {
                base.SetProperty<bool>(ref _AVCHDProjectEnabled, value, "AVCHDProjectEnabled");
            }
        }

        /// <summary>
        /// Get or set whether enable Blu-ray project type selection on UI.
        /// </summary>
        public bool BDProjectEnabled
        {
            get
            {
                return _BDProjectEnabled;
            }
            set
            {
                base.SetProperty<bool>(ref _BDProjectEnabled, value, "BDProjectEnabled");
            }
        }
        #endregion

    }
}
