using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within ProjectSettingWindow.
    /// </summary>
    public class ProjectSettingWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The command to be executed when click cancel button.
        /// </summary>
        private DelegateCommand _CancelCommand;

        /// <summary>
        /// The command to be executed when click done button.
        /// </summary>
        private DelegateCommand _DoneCommand;

        /// <summary>
        /// Select NTSC button or not.
        /// </summary>
        private bool _NTSCChecked;

        /// <summary>
        /// Select PAL button or not.
        /// </summary>
        private bool _PALChecked;

        /// <summary>
        /// Is selected to specify the button aspect ratio is the same when the menu aspect ratio is changed
        /// </summary>
        private bool _MaintainBtnAspectRatioChecked = false;

        /// <summary>
        /// Is selected to specify if make this new project setting be the default project configurations for new project.
        /// </summary>
        private bool _SetAsDefaultForNewProd = false;
        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public ProjectSettingWindowViewModel(IApplicationController appController) : base(appController)
        {
            bool bButtonAsDefault = false;
            bool bCreateAsDefault = false;
            bool bNTSC = false;
            DVDProjectManager.Inst.GetProjectConfig( out bButtonAsDefault ,out bCreateAsDefault ,out bNTSC );
            this.NTSCChecked = bNTSC;
            this.PALChecked = !bNTSC;
            this.MaintainBtnAspectRatioChecked = bButtonAsDefault;
            this.SetAsDefaultForNewProd = bCreateAsDefault;
        }

        #endregion

        #region Properties

        #region Commands

        public void OnWindowKeyUp(Key k)
        {
            if (k == Key.Escape) _AppController.WindowService.CloseDialog("ProjectSetting", false);       
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand(() =>
                    {
                        _AppController.WindowService.CloseDialog("ProjectSetting", false); 
                    });
                }
                return _CancelCommand;
            }
        }

        public ICommand DoneCommand
        {
            get
            {
                if (_DoneCommand == null)
                {
                    _DoneCommand = new DelegateCommand(() =>
                    {
                        DVDProjectManager.Inst.PutProjectConfig( this.MaintainBtnAspectRatioChecked ,this.SetAsDefaultForNewProd , this.NTSCChecked );
                        _AppController.WindowService.CloseDialog("ProjectSetting",true);
                    });
                }
                return _DoneCommand;
            }
        }

        #endregion

        /// <summary>
        /// Get corresponding UI description by Project type.
        /// </summary>
        public string ProjectType
        {
            get
            {
                if( DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject )
                    return _AppController.GetStringResource("Label_Of_DVD") + _AppController.GetStringResource("Label_Of_Video"); 
                else if ( DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject )
                    return _AppController.GetStringResource("Label_Of_AVCHD") + _AppController.GetStringResource("Label_Of_Video");
                else if ( DVDProjectManager.Inst.ProjectType == MyDVDProjectType.BlurayProject )
                    return _AppController.GetStringResource("Label_Of_Bluray") + _AppController.GetStringResource("Label_Of_Video");
                else
                    return _AppController.GetStringResource("Label_Of_Unknown"); 
            }
        }

        /// <summary>
        /// Select NTSC button or not.
        /// </summary>
        public bool NTSCChecked
        {
            get
            {
                return _NTSCChecked;
            }
            set
            {
                _NTSCChecked = value;
                base.OnPropertyChanged("NTSCChecked");
            }
        }

        /// <summary>
        /// Select PAL button or not.
        /// </summary>
        public bool PALChecked
        {
            get
            {
                return _PALChecked;
            }
            set
            {
                _PALChecked = value;
                base.OnPropertyChanged("PALChecked");
            }
        }

        /// <summary>
        /// Is selected to specify the button aspect ratio is the same when the menu aspect ratio is changed
        /// </summary>
        public bool MaintainBtnAspectRatioChecked
        {
            get { return _MaintainBtnAspectRatioChecked; }
            set 
            {
                _MaintainBtnAspectRatioChecked = value;
                base.OnPropertyChanged("MaintainBtnAspectRatioChecked");
            }
        }

        public bool SetAsDefaultForNewProd
        {
            get { return _SetAsDefaultForNewProd; }
            set 
            { 
                _SetAsDefaultForNewProd = value;
                base.OnPropertyChanged("SetAsDefaultForNewProd");
            }
        }

        public bool IsDVDProject
        {
            get
            {
                return DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject;
            }
        }

        #endregion

    }
}
