/*
 * Drives the burn, erase and save-as-image workflows of the disc authoring view and the overlay
 * that reports on them. A public entry point first runs StartBurnTask, which clears status flags,
 * checks the project and registers the burner callbacks. A drive is then picked in
 * ProcessBurnButton or ProcessEjectButton, and the burner call follows after a one-second
 * DispatcherTimer tick. Burner callbacks read the shared _BurnTask, _HasError and _CancelByUser
 * fields to decide what comes next, and reach the UI through DispatchOfResetBurningUI.
 * ResetBurningUI fills ProgressData, CompleteData or ErrorData and sets BurningUIState, and disc
 * readiness feeds EnableBurning.
 */
using AxDVDMenuEditor;
using Cyrofen.MyDVDApp.Interfaces;
using DSBurner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using DSProjectData;
using System.Threading;
using Cyrofen.MyDVDApp.Models.Burn;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class DVDMakerViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Together with _IsDiscOverflow this decides EnableBurning. It goes false when the drive
        /// reports no media or a removal event, and back to true on media arrival and after an
        /// erase, cancel or error completes.
        /// </summary>
        private bool _IsDiscReady = true;
        private bool _IsDiscOverflow = false;

        /// <summary>
        /// The three info objects are created once and only changed in place, which is why their
        /// properties below are getter-only and raise no change notification.
        /// </summary>
        private ProgressInfo _ProgressData = new ProgressInfo();
        private CompleteInfo _CompleteData = new CompleteInfo();
        private ErrorInfo _ErrorData = new ErrorInfo();
        /// <summary>
        /// The operation the burner is running now. Callbacks read it to pick resource strings and
        /// the next step. EraseDisc becomes BurnDisc when the erase completes, and a finished,
        /// cancelled or failed run sets it back to Unknown.
        /// </summary>
        private BurnTask _BurnTask = BurnTask.Unknown;
        /// <summary>
        /// Set by OnBurningError. Both flags are cleared only by ResetStatusFlag, which runs
        /// through PrepareBurning at the start of each task.
        /// </summary>
        private bool _HasError = false;
        /// <summary>
        /// Set by CancelBurning, or by a Blu-ray abort in OnBurningStateChanged. While set,
        /// progress updates are ignored and completion takes the cleanup path.
        /// </summary>
        private bool _CancelByUser = false;
        private UIStateType _BurningUIState = UIStateType.Normal; // current burning UI state
        private bool _EnableView = true;

        public Action AppLoadedForCommandLineAction = null;
        public Func<bool> BeforeSwitchWorkViewDelegate;

        /// <summary>
        /// ShowFakePic takes a snapshot of this control's window handle, and EditDVDText asks it
        /// for the text editor agent, so it must be assigned before either is called.
        /// </summary>
        public AxCDSMenuEditCtrl AxCDSMenuEditCtrl { get; set; }
        public WindowsFormsHost MenuEditorHost { get; set; }

        private DiscSpaceIndicatorControlViewModel _DiscSpaceIndicatorCtrlVM;
        public DiscSpaceIndicatorControlViewModel DiscSpaceIndicatorCtrlVM
        {
            get { return _DiscSpaceIndicatorCtrlVM; }
            set { this.SetProperty(ref _DiscSpaceIndicatorCtrlVM, value, "DiscSpaceIndicatorCtrlVM"); }
        }

        /// <summary>
        /// Constant; no state of the view model changes it.
        /// </summary>
        public bool EnablePlayMotion
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Maps the project type to its localized default title; any other project type gives an
        /// empty string.
        /// </summary>
        private string DefaultDiscVolumeName
        {
            get
            {
                string discName = string.Empty;
                switch (DVDProjectManager.Inst.ProjectType)
                {
                    case MyDVDProjectType.DVDProject:
                        discName = _AppController.GetStringResource("Default_DVD_Title");
                        break;
                    case MyDVDProjectType.AVCHDProject:
                        discName = _AppController.GetStringResource("Default_AVCHD_Title");
                        break;
                    case MyDVDProjectType.BlurayProject:
                        discName = _AppController.GetStringResource("Default_BD_Title");
                        break;
                }
                return discName;
            }
        }
        /// <summary>
        /// The getter writes back into the project data. It tries VolumeName first, then Label
        /// (copied into VolumeName), then the default title (written to both). For example,
        /// VolumeName empty and Label "Trip" returns "Trip" and sets VolumeName to "Trip"; with
        /// both empty on a DVD project it returns the Default_DVD_Title string. It returns empty
        /// when there is no IDSProjectData.
        /// </summary>
        public string DiscVolumeName
        {
            get
            {
                string discName = string.Empty;
                switch (DVDProjectManager.Inst.ProjectType)
                {
                    case MyDVDProjectType.DVDProject:
                        discName = _AppController.GetStringResource("Default_DVD_Title");
                        break;
                    case MyDVDProjectType.AVCHDProject:
                        discName = _AppController.GetStringResource("Default_AVCHD_Title");
                        break;
                    case MyDVDProjectType.BlurayProject:
                        discName = _AppController.GetStringResource("Default_BD_Title");
                        break;
                }

                IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
                if (projData != null)
                {
                    string volName = string.Empty;
                    if (projData.VolumeName == null || projData.VolumeName.Length == 0)
                    {
                        if (projData.Label != null && projData.Label.Length > 0)
                        {
                            volName = projData.Label;
                            projData.VolumeName = projData.Label;
                        }
                    }
                    else
                        volName = projData.VolumeName;

                    if (string.IsNullOrEmpty(volName))
                    {
                        volName = discName;
                        projData.Label = volName;
                        projData.VolumeName = volName;
                    }

                    return volName;
                }

                return string.Empty;
            }
            // Writes the same text to Label and VolumeName. This requires ProjectDataObj to
            // implement IDSProjectData.
            set
            {
                IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
                projData.Label = value;
                projData.VolumeName = value;
                OnPropertyChanged("DiscVolumeName");
            }
        }
        private string _ProjectTypeLabel;
        public string ProjectTypeLabel
        {
            get { return _ProjectTypeLabel; }
            set { this.SetProperty(ref _ProjectTypeLabel, value, "ProjectTypeLabel"); }
        }
        
        /// <summary>
        /// Write-only. Every assignment raises EnableBurning, even if the value is unchanged.
        /// </summary>
        private bool IsDiscReady
        {
            set
            {
                _IsDiscReady = value;
                this.OnPropertyChanged("EnableBurning");
            }
        }
        /// <summary>
        /// Unlike IsDiscReady, this notifies only when the value actually changes.
        /// </summary>
        public bool IsDiscOverflow
        {
            set
            {
                if(_IsDiscOverflow != value)
                {
                    _IsDiscOverflow = value;
                    this.OnPropertyChanged("EnableBurning");
                }
            }
        }
        /// <summary>
        /// Burning is allowed only when a disc is ready and the project fits on it.
        /// </summary>
        public bool EnableBurning
        {
            get { return _IsDiscReady && !_IsDiscOverflow;  }
        }
        private string _ProjectFileName;
        public string ProjectFileName
        {
            get { return _ProjectFileName; }
            set { _ProjectFileName = value; }
        }

        private string curProjectFolder;
        public string ProjectFolderFromCommandLine
        {
            get { return curProjectFolder; }
            set { curProjectFolder = value; }
        }
        private bool isOpenProjectFromCommandLine = false;
        public bool IsOpenProjectFromCommandLine
        {
            get
            {
                return isOpenProjectFromCommandLine;
            }
            set {
                isOpenProjectFromCommandLine = value;
            }
        }
        
        private object _TransferVideoFromCommandLine = null;
        public object TransferVideoFromCommandLine
        {
            get
            {
                return _TransferVideoFromCommandLine;
            }
            // After notifying, calls EnableAppWnd with its second flag true only when the transfer
            // is cleared to null. EnableView passes that same flag when it enables the view.
            set
            {
                base.SetProperty(ref _TransferVideoFromCommandLine, value, "TransferVideoFromCommandLine");
                _AppController.EnableAppWnd(true, value == null, false);
            }
        }
        /// <summary>
        /// Expects the stored object to be a TitleTransfer; the answer comes from its
        /// TransferToNewProject.
        /// </summary>
        public bool TransferVideoToNewProject
        {
            get
            {
                if (TransferVideoFromCommandLine != null)
                {
                    return ((TransferVideoFromCommandLine as TitleTransfer).TransferToNewProject());
                }
                return false;
            }
        }
        /// <summary>
        /// Substring test that checks Blu-ray before AVCHD and falls back to DVD. For example,
        /// "AVCHD_HD" gives AVCHDProject and "DVD_9" gives DVDProject. A null string throws.
        /// </summary>
        internal MyDVDProjectType GetDiscTypeFromTransferString(string discTypeString)
        {
            MyDVDProjectType type = MyDVDProjectType.DVDProject;
            if (discTypeString.IndexOf("BluRay_") >= 0)
            {
                type = MyDVDProjectType.BlurayProject;
            }
            else if (discTypeString.IndexOf("AVCHD") >= 0)
            {
                type = MyDVDProjectType.AVCHDProject;
            }
            return type;
        }
        private ObservableCollection<KeyValuePair<string, MyDVDProjectType>> _ProjectTypeSource = null;
        public ObservableCollection<KeyValuePair<string, MyDVDProjectType>> ProjectTypeList
        {
            get { return _ProjectTypeSource; }
            set { base.SetProperty(ref _ProjectTypeSource, value, "ProjectTypeList"); }
        }
        /// <summary>
        /// Assigning IsDiscReady here already raises EnableBurning.
        /// </summary>
        public DVDMakerViewModelBase(IApplicationController appController)
            : base(appController)
        {
            IsDiscReady = true;
            ProjectFileName = string.Empty;
        }
        /// <summary>
        /// Reads the menu style from the theme path. "16x9" anywhere in the full path gives
        /// DVD16x9. Otherwise a file name containing "hd_" gives HD, and anything else gives
        /// DVD4x3. A null or empty path gives DVD16x9. For example, "themes\hd_blue.xml" gives HD,
        /// but "16x9\hd_blue.xml" gives DVD16x9.
        /// </summary>
        protected UEMenuStyle CheckMenuStyleByName(string themePath)
        {
            UEMenuStyle style = UEMenuStyle.DVD16x9;
            if (themePath != null && themePath.Length > 0)
            {
                string file = Path.GetFileNameWithoutExtension(themePath);
                string dir = Path.GetDirectoryName(themePath);
                bool is16x9 = themePath.IndexOf("16x9") >= 0;
                if (!is16x9)
                {
                    if (file.IndexOf("hd_") >= 0)
                        return UEMenuStyle.HD;
                }
                return is16x9 ? UEMenuStyle.DVD16x9 : UEMenuStyle.DVD4x3;
            }
            return style;
        }

        

        /// <summary>
        /// Shared by the burn and eject handlers. Each handler stops the previous timer before
        /// creating a new one, so a pending delayed action from an earlier click does not also run.
        /// </summary>
        private DispatcherTimer _DelayTimer;

        #region propertyImplement

        public ProgressInfo ProgressData
        {
            get { return _ProgressData; }
        }
        public CompleteInfo CompleteData
        {
            get { return _CompleteData; }
        }
        public ErrorInfo ErrorData
        {
            get { return _ErrorData; }
        }
        /// <summary>
        /// Sleep is blocked only while the state is Progress. Every assignment notifies, even if
        /// the value is unchanged.
        /// </summary>
        public UIStateType BurningUIState
        {
            get
            {
                return _BurningUIState;
            }
            set
            {
                _BurningUIState = value;
                _AppController.IsBlockingSleep = value == UIStateType.Progress;
                this.OnPropertyChanged("BurningUIState");
            }
        }
        /// <summary>
        /// Keeps the app window's enabled state in step with the view. ResetBurningUI sets this
        /// false, and OnBurningUIHidden sets it true again.
        /// </summary>
        public bool EnableView
        {
            get { return _EnableView; }
            set
            {
                _EnableView = value;
                this.OnPropertyChanged("EnableView");
                if (_EnableView)
                    _AppController.EnableAppWnd(true, true, false);
                else
                    _AppController.EnableAppWnd(true, false, false);
            }
        }
        #endregion

        #region internalFunc
        /// <summary>
        /// Returns a nonzero error code only when project data exists and has no titles.
        /// StartBurnTask passes a nonzero code to VideoCoreError.GetErrorDesp for the message.
        /// </summary>
        private uint ValidateProject()
        {
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
                if (projData.TitleCount == 0)
                    return 0x8004521E;
            }
            return 0;
        }
        /// <summary>
        /// Keeps only the low byte of each UTF-16 unit and stops at the first zero, then decodes as
        /// ASCII; bytes above 0x7F become '?'. For example, {0x45, 0x3A, 0, 0x41} with count 4
        /// gives "E:". count must not exceed the array length.
        /// </summary>
        private string ConvertUShortArrayToString(ushort[] array, int count)
        {
            byte[] charArray = new byte[count];
            int realCount = 0;
            for (int i = 0; i < count; i++)
            {
                if (array[i] == 0)
                {
                    break;
                }
                else
                {
                    ++realCount;
                    charArray[i] = (byte)array[i];
                }
            }
            return System.Text.Encoding.ASCII.GetString(charArray, 0, realCount);
        }

        /// <summary>
        /// For DVD and AVCHD projects the two branches together accept the drive if any one of the
        /// seven flags 0x80, 0x100, 0x200, 0x400, 0x800, 0x1000 or 0x2000 is set. Blu-ray needs
        /// 0x20000 or 0x40000. For example, a mask of only 0x100 passes a DVD project, and a mask
        /// of only 0x20000 fails it. Other project types are never compatible.
        /// </summary>
        private bool IsDriveCompatibleWithProject(uint supportMediaType, MyDVDProjectType type)
        {
            if (type == MyDVDProjectType.AVCHDProject || type == MyDVDProjectType.DVDProject)
            {
                if ((supportMediaType & 0x400) != 0x400 &&
                    (supportMediaType & 0x800) != 0x800 &&
                    (supportMediaType & 0x1000) != 0x1000 &&
                    (supportMediaType & 0x200) != 0x200 &&
                    (supportMediaType & 0x2000) != 0x2000 &&
                    (supportMediaType & 0x80) != 0x80)
                    return ((supportMediaType & 0x100) == 0x100);
                return true;
            }
            else if (type == MyDVDProjectType.BlurayProject)
            {
                if ((supportMediaType & 0x20000) == 0x20000 ||
                    (supportMediaType & 0x40000) == 0x40000)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Enumerates drives until one has a zero first path character, keeping those compatible
        /// with the project type. It returns false when none qualify, and the callers show a
        /// no-drive error. With several drives the user picks one in a dialog. If the dialog is
        /// dismissed, the overlay is hidden and it returns true with drive 0, which callers treat
        /// as a silent abort. The drive byte is the first path character, the drive letter.
        /// </summary>
        private bool SelectTargetDrive(out byte drive)
        {
            DriveSelectionViewModel vm = new DriveSelectionViewModel(_AppController);
            vm.DriveStrings = new ObservableCollection<string>();
            DSDriveInfo driveInfo;
            List<DSDriveInfo> allDrives = new List<DSDriveInfo>();
            bool hasInfo = Burner.GetInstance().GetFirstDriveInfo(out driveInfo);
            while (driveInfo.wszPath[0] > 0)
            {
                if (IsDriveCompatibleWithProject(driveInfo.dwMediaTypes, DVDProjectManager.Inst.ProjectType))
                {
                    allDrives.Add(driveInfo);
                    // Shows as "<manufacturer> (E:)"; only the first path character is used for
                    // the letter.
                    vm.DriveStrings.Add(string.Format("{0} ({1}:)", ConvertUShortArrayToString(driveInfo.wszManufacturer, driveInfo.wszManufacturer.Length), ConvertUShortArrayToString(driveInfo.wszPath, 1)));
                }
                // A failure while advancing ends the enumeration but keeps the drives already
                // found.
                try{
                    hasInfo = Burner.GetInstance().GetNextDriveInfo(out driveInfo);
                }catch(Exception){
                    break;
                }
            }

            if (allDrives.Count > 1)
            {
                vm.SelectedDriveIdx = 0;
                bool? result = _AppController.WindowService.ShowDialog("DriveSelection", vm);
                if (!result.Value)
                {
                    ResetBurningUI(BurnTask.Unknown, UIStateType.Normal, null, null);
                    drive = 0;
                    return true;
                }

                drive = (byte)allDrives[vm.SelectedDriveIdx].wszPath[0];
                return true;
            }
            else if (allDrives.Count == 1)
            {
                drive = (byte)allDrives[0].wszPath[0];
                return true;
            }
            else
            {
                drive = 0;
                return false;
            }
        }

        /// <summary>
        /// Clears the status flags. For an AdvancedDVDMakerViewModel with the menu tree hidden, it
        /// also puts a still picture in place of the hosted menu editor. A hosted Windows Forms
        /// control draws over WPF content, so the picture lets the burn overlay show. The check is
        /// on the exact type, so subclasses do not match.
        /// </summary>
        internal virtual void PrepareBurning()
        {
            ResetStatusFlag();
            // Show fake menu pic
            if (this.GetType() == typeof(AdvancedDVDMakerViewModel) && !(this as AdvancedDVDMakerViewModel).ShowMenuTreeView)
            {
                ShowFakePic(true, false, null);
            }
        }
        /// <summary>
        /// Returns 0 once the burn has started and a nonzero code otherwise, and ProcessBurnButton
        /// branches on that code. If the drive reports no media and no space, it marks the disc not
        /// ready. An erasable disc with used space, or a non-empty erasable disc carrying media
        /// flag 0x40000 when the last project was Blu-ray, returns the code the caller treats as
        /// "erase first". A StartBurn exception is returned as its HResult.
        /// </summary>
        private uint InternalBurnProject(byte driverByte)
        {
            IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
            Burner burner = Burner.GetInstance();
            projData.TargetType = 1; //target disk
            projData.TargetDrive = string.Format("{0}://", System.Text.Encoding.ASCII.GetString(new byte[] { driverByte })); //target driver letter
            DSDriveInfo driveInfo;
            burner.GetDriveInfo(driverByte, out driveInfo);
            if (driveInfo.dwCurrentMediaType == 0 && driveInfo.llFreeSpace == 0 && driveInfo.llUsedSpace == 0)
            {
                IsDiscReady = false;
                return 0xEE000002;
            }
            else if (driveInfo.bIsErasable > 0 && driveInfo.llUsedSpace > 0)
            {
                return 0xEE000001;
            }
            else if (driveInfo.bIsErasable > 0 && driveInfo.bIsEmpty == 0 && (driveInfo.dwCurrentMediaType & 0x40000) == 0x40000 &&
                _AppController.LastProjectType == MyDVDProjectType.BlurayProject)
            {
                return 0xEE000001;
            }
            else
            {
                try
                {
                    burner.StartBurn(0);
                }
                catch (Exception exp)
                {
                    return (uint)exp.HResult;
                }
            }

            return 0;
        }

        public System.Windows.Media.ImageSource FakePic
        {
            get
            {
                return _FakePic;
            }
            set
            {
                _FakePic = value;
                OnPropertyChanged("FakePic");
            }
        }
        /// <summary>
        /// Must run on the UI thread; burner callbacks go through DispatchOfResetBurningUI. It
        /// always disables the app window and the view first. It then fills the data object for the
        /// task and state pair and sets BurningUIState. For Progress, args[0] is the drive or file
        /// path. For ErrorAtStart, args[0] is the message. For ErrorDuringProgress, args[0] is the
        /// description and args[1] is the reason. enableCancel must have a value for Progress on
        /// BurnISO, BurnDisc and InitBurn. Cancel is shown as the Complete state with cancelled
        /// text. A pair with no branch here leaves the view disabled.
        /// </summary>
        private void ResetBurningUI(BurnTask t, UIStateType uiState, object[] args, bool? enableCancel)
        {
            _AppController.EnableAppWnd(true, false, false);
            this.EnableView = false;
            if (t == BurnTask.BurnISO)
            {
                if (uiState == UIStateType.Progress)
                {
                    this.ProgressData.IsCancelEnabled = enableCancel.Value;
                    this.ProgressData.Percent = 0;
                    this.ProgressData.Text = _AppController.GetStringResource("Burn_Progress_ISO");
                    this.ProgressData.AdditionalText = string.Format(_AppController.GetStringResource("Burn_Progress_ISO_Desp"), (string)(args[0]));
                    this.BurningUIState = UIStateType.Progress;
                }
                else if (uiState == UIStateType.Complete)
                {
                    this.CompleteData.ShowDone = true;
                    this.CompleteData.Text = _AppController.GetStringResource("Burn_Complete_ISO");
                    this.BurningUIState = UIStateType.Complete;
                }
                else if (uiState == UIStateType.Cancel)
                {
                    this.CompleteData.ShowDone = true;
                    this.BurningUIState = UIStateType.Complete;
                    this.CompleteData.Text = _AppController.GetStringResource("Button_Cancelled");
                }
                else if (uiState == UIStateType.ErrorDuringProgress)
                {
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    ErrorData.Text = (string)args[0];
                    ErrorData.AdvancedText = (string)args[1];
                    this.BurningUIState = UIStateType.ErrorDuringProgress;
                }
            }
            else if (t == BurnTask.EraseDiscOnly)
            {
                if (uiState == UIStateType.Progress)
                {
                    this.ProgressData.IsCancelEnabled = false;
                    this.ProgressData.Percent = 0;
                    this.ProgressData.Text = _AppController.GetStringResource("Burn_Progress_Erase");
                    this.ProgressData.AdditionalText = string.Format(_AppController.GetStringResource("Burn_Progress_Disc_Desp"), (string)(args[0]));
                    this.BurningUIState = UIStateType.Progress;
                }
                else if (uiState == UIStateType.Complete)
                {
                    this.CompleteData.ShowDone = true;
                    this.CompleteData.Text = _AppController.GetStringResource("Burn_Erase_Completed");
                    this.BurningUIState = UIStateType.Complete;
                }
                else if (uiState == UIStateType.ErrorAtStart)
                {
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    ErrorData.Text = (string)args[0];
                    this.BurningUIState = UIStateType.ErrorAtStart;
                }
                else if (uiState == UIStateType.ErrorDuringProgress)
                {
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    ErrorData.Text = (string)args[0];
                    ErrorData.AdvancedText = (string)args[1];
                    this.BurningUIState = UIStateType.ErrorDuringProgress;
                }
            }
            else if (t == BurnTask.EraseDisc)
            {
                if (uiState == UIStateType.Progress)
                {
                    this.ProgressData.IsCancelEnabled = false;
                    this.ProgressData.Percent = 0;
                    this.ProgressData.Text = _AppController.GetStringResource("Burn_Progress_Erase");
                    this.ProgressData.AdditionalText = string.Format(_AppController.GetStringResource("Burn_Progress_Disc_Desp"), (string)(args[0]));
                    this.BurningUIState = UIStateType.Progress;
                }
                else if (uiState == UIStateType.Cancel)
                {
                    this.CompleteData.ShowDone = true;
                    this.BurningUIState = UIStateType.Complete;
                    this.CompleteData.Text = _AppController.GetStringResource("Button_Cancelled");
                }
                else if (uiState == UIStateType.ErrorDuringProgress)
                {
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    ErrorData.Text = (string)args[0];
                    ErrorData.AdvancedText = (string)args[1];
                    this.BurningUIState = UIStateType.ErrorDuringProgress;
                }
            }
            else if (t == BurnTask.BurnDisc)
            {
                if (uiState == UIStateType.Progress)
                {
                    this.ProgressData.IsCancelEnabled = enableCancel.Value;
                    this.ProgressData.Percent = 0;
                    this.ProgressData.Text = _AppController.GetStringResource("Burn_Progress_Disc");
                    this.ProgressData.AdditionalText = string.Format(_AppController.GetStringResource("Burn_Progress_Disc_Desp"), (string)(args[0]));
                    this.BurningUIState = UIStateType.Progress;
                }
                else if (uiState == UIStateType.Complete)
                {
                    this.CompleteData.ShowDone = true;
                    this.CompleteData.Text = _AppController.GetStringResource("Burn_Complete_Disc");
                    this.BurningUIState = UIStateType.Complete;
                }
                else if (uiState == UIStateType.Cancel)
                {
                    this.CompleteData.ShowDone = true;
                    this.BurningUIState = UIStateType.Complete;
                    this.CompleteData.Text = _AppController.GetStringResource("Button_Cancelled");
                }
                else if (uiState == UIStateType.ErrorDuringProgress)
                {
                    ErrorData.Text = (string)args[0];
                    ErrorData.AdvancedText = (string)args[1];
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    this.BurningUIState = UIStateType.ErrorDuringProgress;
                }
            }
            else if (t == BurnTask.InitBurn)
            {
                if (uiState == UIStateType.Progress)
                {
                    this.ProgressData.IsCancelEnabled = enableCancel.Value;
                    this.ProgressData.Percent = 0;
                    this.ProgressData.Text = _AppController.GetStringResource("Burn_Init");
                    this.BurningUIState = UIStateType.Progress;
                }
                else if (uiState == UIStateType.ErrorAtStart)
                {
                    ErrorData.ErrorButtons = ErrorButtons.OkOnly;
                    ErrorData.Text = (string)args[0];
                    this.BurningUIState = UIStateType.ErrorAtStart;
                }
            }
            else if (t == BurnTask.Unknown)
            {
                this.OnBurningUIHidden();
            }
        }

        /// <summary>
        /// Returns to the Normal state. When the menu editor was replaced by a still picture, a
        /// one-second timer enables the view on its first tick. On the second tick, about two
        /// seconds in, it stops and restores the live editor. In every other case the view is
        /// enabled at once.
        /// </summary>
        public void OnBurningUIHidden()
        {
            this.BurningUIState = UIStateType.Normal;
            AdvancedDVDMakerViewModel AdvModel = this as AdvancedDVDMakerViewModel;
            if (AdvModel != null && !AdvModel.ShowMenuTreeView)
            {
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 1);
                bool viewEnabled = false;
                timer.Tick += (s, a) =>
                {
                    if (!viewEnabled)
                    {
                        viewEnabled = true;
                        this.EnableView = true;
                        return;
                    }
                    timer.Stop();
                    if (this.GetType() == typeof(AdvancedDVDMakerViewModel))
                        ShowFakePic(false, null, null);
                };
                timer.Start();
            }
            else
                this.EnableView = true;
        }
        #endregion

        /// <summary>
        /// Validates the project and sets up the burner before drive selection; an error at either
        /// step stops here with the error already shown.
        /// </summary>
        public void BurnDVDProject()
        {
            if (StartBurnTask(true))
                ProcessBurnButton(null, null);
        }

        /// <summary>
        /// Skips project validation; only the burner setup has to succeed before drive selection.
        /// </summary>
        public void EraseDisc()
        {
            if (StartBurnTask(false))
                ProcessEjectButton(null, null);
        }

        /// <summary>
        /// The chosen file is deleted before the project is validated, and a delete failure, such
        /// as a file in use, shows a message and aborts. File.Delete does not throw for a missing
        /// file. TargetType 2 sends output to ImagePath, and progress starts with cancel enabled.
        /// If StartBurn throws, the task goes back to Unknown and an InitBurn error is shown.
        /// </summary>
        public void SaveDiscImage()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Title = _AppController.GetStringResource("Save_As_Image_Title");
            dlg.FileName = _AppController.GetStringResource("Save_As_Image_Name");
            dlg.DefaultExt = _AppController.GetStringResource("Save_As_Image_Extensions");
            dlg.Filter = _AppController.GetStringResource("Save_As_Image_Filter_Desp") + "|" + _AppController.GetStringResource("Save_As_Image_Filter_Extensions");
            if (dlg.ShowDialog(_AppController.GetAppWnd()) != true)
                return;
            try
            {
                File.Delete(dlg.FileName);
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show(_AppController.GetStringResource("Save_As_Image_File_Used"));
                return;
            }
            if (!StartBurnTask(true))
                return;

            IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
            projData.TargetType = 2; //target image file
            projData.ImagePath = dlg.FileName;
            _BurnTask = BurnTask.BurnISO;
            ResetBurningUI(_BurnTask, UIStateType.Progress, new object[] { dlg.FileName }, true);
            try
            {
                Burner.GetInstance().StartBurn(0);
            }
            catch (Exception exp)
            {
                _BurnTask = BurnTask.Unknown;
                ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp((uint)exp.HResult) }, null);
            }
        }

        /// <summary>
        /// PrepareBurning must come first so that the flags are clear before any callback can fire.
        /// Validation runs only when asked. InitBurner then registers the progress, error, state
        /// and device event callbacks used by all later steps. It returns false only after putting
        /// the error on screen.
        /// </summary>
        private bool StartBurnTask(bool validateProject)
        {
            PrepareBurning();
            uint ret = validateProject ? ValidateProject() : 0;
            if (ret != 0)
            {
                ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp(ret) }, null);
                return false;
            }
            Burner.InitBurner(DVDProjectManager.Inst.ProjectDataObj, OnBurningProgress, OnBurningError, OnBurningStateChanged, onPlasmaEvent);
            return true;
        }

        /// <summary>
        /// The flag is set before Cancel so that progress callbacks stop updating and completion
        /// takes the cancel path, not the success path.
        /// </summary>
        public void CancelBurning()
        {
            _CancelByUser = true;
            Burner.GetInstance().Cancel();
            this.ProgressData.IsCancelEnabled = false;
        }
        private void ResetStatusFlag()
        {
            _HasError = false;
            _CancelByUser = false;
        }
        /// <summary>
        /// Called by the burner with the current step percent and the total percent. Updates are
        /// ignored once the UI shows Complete, during thumbnail grabbing, after a user cancel, and
        /// when the step percent is 99 or 100. The text and percent follow the total only while no
        /// error has occurred and the total is above 0. For example, step 50 with total 130 shows
        /// 100%. InitBurn and Unknown fall back to the ISO progress text.
        /// </summary>
        private void OnBurningProgress(DSBurnerStates state, int lPercent, int lTotalPercent)
        {
            if (this.BurningUIState == UIStateType.Complete || state == DSBurnerStates.BurnerState_GrabbingThumb)
                return;
            if (_CancelByUser || lPercent == 99 || lPercent == 100)
                return;
            if (lPercent > 100)
                lPercent = 100;
            string progressString = string.Format("{0}: {1}%. {2}Total progress: {3}%{4}Driver: {5} Disc: {6}", 
                state, lPercent, Environment.NewLine, lTotalPercent, Environment.NewLine,
                ((IDSProjectData)DVDProjectManager.Inst.ProjectDataObj).TargetDrive, ((IDSProjectData)DVDProjectManager.Inst.ProjectDataObj).DiscFormat);
            System.Diagnostics.Debug.WriteLine(progressString);
            if(!_HasError && lTotalPercent > 0)
            {
                if(lTotalPercent > 100)
                    lTotalPercent = 100;
                string resourceKey = "Burn_Progress_ISO";
                if(_BurnTask == BurnTask.BurnDisc)
                {
                    resourceKey = "Burn_Progress_Disc";
                }
                else if (_BurnTask == BurnTask.EraseDisc || _BurnTask == BurnTask.EraseDiscOnly)
                {
                    resourceKey = "Burn_Progress_Erase";
                }
                Application.Current.Dispatcher.Invoke(
                    () =>
                    {
                        this.ProgressData.Text = string.Format("{0} ( {1} )", _AppController.GetStringResource(resourceKey), state);
                    }
                );
                this.ProgressData.Percent = lTotalPercent;
            }
            try
            {
                // Reports the state back to the burner. Cancel stays available only when the user
                // has not cancelled and smart encoding is off, and a failure here disables it.
                Burner.GetInstance().QueryCancel((uint)(int)state);
                this.ProgressData.IsCancelEnabled = !_CancelByUser && !(Burner.GetInstance().IsSmartEncoding);
            }
            catch (Exception)
            {
                this.ProgressData.IsCancelEnabled = false;
            }

        }
        /// <summary>
        /// Invoke is synchronous, so the burner callback waits until the UI has been updated.
        /// </summary>
        private void DispatchOfResetBurningUI(BurnTask t, UIStateType uiState, object[] args, bool? enableCancel)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                this.ResetBurningUI(t, uiState, args, enableCancel);
            });
        }
        /// <summary>
        /// The description carries the name of the last state, and the reason carries the text for
        /// the error code plus the code itself. _HasError is set afterwards, so completion then
        /// takes the cleanup path and no success screen is shown.
        /// </summary>
        private void OnBurningError(DSBurnerStates lastState, uint dwErrorCode)
        {
            string msgDesp = string.Format(_AppController.GetStringResource("Burn_Error_Desp"), lastState.ToString("g"));
            string msgReason = string.Format(_AppController.GetStringResource("Burn_Error_Reason"), Cyrofen.MyDVDApp.Models.VideoCoreError.GetErrorDesp(dwErrorCode), dwErrorCode);
            this.DispatchOfResetBurningUI(this._BurnTask, UIStateType.ErrorDuringProgress, new object[] { msgDesp, msgReason }, null);
            System.Diagnostics.Debug.WriteLine(msgDesp + msgReason);
            _HasError = true;
        }
        /// <summary>
        /// On Completed with no error and no cancel, an erase that came before a burn chains
        /// straight into the burn. Erase-only shows completion and marks the disc ready. Disc and
        /// image burns show completion, and the task returns to Unknown. On cancel or error, the
        /// disc is marked ready and a partial image file is removed. Aborting without an error
        /// shows the cancelled screen, and for Blu-ray it also counts as a user cancel.
        /// </summary>
        private void OnBurningStateChanged(DSBurnerStates state, int lCount, int lTotal)
        {
            string stateString = string.Format("{0} changed.", state);
            System.Diagnostics.Debug.WriteLine(stateString);
            if (state == DSBurnerStates.BurnerState_Completed)
            {
                if (!_HasError && !_CancelByUser)
                {
                    if (_BurnTask == BurnTask.EraseDisc)
                    {
                        //when erase after disc, should continue to burn
                        _BurnTask = BurnTask.BurnDisc;
                        this.DispatchOfResetBurningUI(_BurnTask, UIStateType.Progress, new object[] { ((IDSProjectData)DVDProjectManager.Inst.ProjectDataObj).TargetDrive.Substring(0, 2) }, true);
                        Burner.GetInstance().StartBurn(0);
                    }
                    else
                    {
                        if (_BurnTask == BurnTask.EraseDiscOnly)
                        {
                            this.DispatchOfResetBurningUI(_BurnTask, UIStateType.Complete, null, null);
                            this.IsDiscReady = true;
                        }
                        else if (_BurnTask == BurnTask.BurnDisc)
                        {
                            if (_AppController.LastProjectType == MyDVDProjectType.BlurayProject)
                            {
                                this.DispatchOfResetBurningUI(_BurnTask, UIStateType.Complete, null, null);
                            }
                            else
                                this.DispatchOfResetBurningUI(_BurnTask, UIStateType.Complete, null, null);
                        }
                        else if (_BurnTask == BurnTask.BurnISO)
                        {
                            this.DispatchOfResetBurningUI(BurnTask.BurnISO, UIStateType.Complete, null, null);
                        }
                        _BurnTask = BurnTask.Unknown;
                    }
                }
                else if (_CancelByUser)
                {
                    this.IsDiscReady = true;
                    this._BurnTask = BurnTask.Unknown;
                    ClearBurnTask();
                }
                else if (_HasError)
                {
                    this.IsDiscReady = true;
                    this._BurnTask = BurnTask.Unknown;
                    ClearBurnTask();
                }
            }
            else if (state == DSBurnerStates.BurnerState_Aborting && !_HasError)
            {
                if(_AppController.LastProjectType == MyDVDProjectType.BlurayProject)
                    _CancelByUser = true;
                this.DispatchOfResetBurningUI(_BurnTask, UIStateType.Cancel, null, null);
            }
        }

        /// <summary>
        /// Only media arrival and removal are handled; they toggle IsDiscReady and so
        /// EnableBurning. All other stages are ignored.
        /// </summary>
        private void onPlasmaEvent(int lStage, int lParam1, int lParam2)
        {
            if (lStage == Burner.GEV_LVM_MEDIA_ARRIVED)
            {
                this.IsDiscReady = true;
            }
            else if (lStage == Burner.GEV_LVM_MEDIA_REMOVED)
            {
                this.IsDiscReady = false;
            }
        }

        /// <summary>
        /// Acts only when the target was an image file (TargetType 2). It deletes the file at
        /// ImagePath if it exists and ignores any delete failure.
        /// </summary>
        private void ClearBurnTask()
        {
            IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
            if (projData != null)
            {
                if (projData.TargetType == 2)
                {
                    if (!string.IsNullOrEmpty(projData.ImagePath))
                    {
                        if (File.Exists(projData.ImagePath))
                        {
                            try
                            {
                                File.Delete(projData.ImagePath);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
            }
        }
        #region ICmdExecutor Implementation
        /// <summary>
        /// Play motion is set before the modal preview opens, so the preview uses it.
        /// </summary>
        public void PreviewDVDProject(object projData, bool playMotion)
        {
            DVDProjectManager.Inst.SetPlayMotion(playMotion);
            _AppController.WindowService.ShowDialog("PreviewProject", new PreviewProjectWindowViewModel(_AppController));
        }
        public void ChangeDVDTheme(object projData, string themePath)
        {
            DVDProjectManager.Inst.ApplyThemeToProject(projData, themePath);
        }
        public void ChangeDVDButtonStyle(object projData, string stylePath)
        {
            DVDProjectManager.Inst.ApplyStyleToButton(projData, stylePath);
        }
        /// <summary>
        /// Gets the text editor agent from the menu editor control and sends it a format command
        /// setting font height 60 on the current text.
        /// </summary>
        public void EditDVDText()
        {
            object a = AxCDSMenuEditCtrl.GetTextEditorAgent();
            TextEditorAgentLib.IVCETextEditorAgent ts = a as TextEditorAgentLib.IVCETextEditorAgent;
            string fontTag = "f:<font fontHeight=60></font>";
            ts.EditorFormatCommand(fontTag);
        }
        #endregion
        #region interface IFrameNavigationService Implementation
        /// <summary>
        /// Does nothing here; derived view models override it.
        /// </summary>
        public virtual void PreviewDVDProject()
        { }
        #endregion
        /// <summary>
        /// Does nothing here; derived view models override it.
        /// </summary>
        public virtual void SwitchWorkView(bool inSilent, bool needRefreshMenuTree)
        {
        }

        /// <summary>
        /// Does nothing here; derived view models override it.
        /// </summary>
        public virtual void SetupNotifications(bool bAttach = true)
        {
        }

        private System.Windows.Media.ImageSource _FakePic;
        /// <summary>
        /// When shown, it limits the window to minimize only and captures the editor's window with
        /// the host's width-to-height ratio (for example 640/360 gives about 1.78). It then hides
        /// the host, either after 500 ms (running delayCallback with null arguments) or at once
        /// when delayShowIt is false or null. When not shown, it restores resizing and makes the
        /// host visible again.
        /// </summary>
        public void ShowFakePic(bool shown, bool? delayShowIt, EventHandler delayCallback = null)
        {
            if (shown)
            {
                _AppController.GetAppWnd().ResizeMode = System.Windows.ResizeMode.CanMinimize;
                this.FakePic = UtilityFunction.GrabWindowBitmapToSource(this.AxCDSMenuEditCtrl.Handle, this.MenuEditorHost.Width / this.MenuEditorHost.Height);
                if (delayShowIt == true)
                {
                    DispatcherTimer timer = new DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                    timer.Tick += (s, a) =>
                    {
                        timer.Stop();
                        MenuEditorHost.Visibility = System.Windows.Visibility.Hidden;
                        if(delayCallback != null)
                            delayCallback(null, null);
                    };
                    timer.Start();
                }
                else
                    this.MenuEditorHost.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                _AppController.GetAppWnd().ResizeMode = System.Windows.ResizeMode.CanResize;
                this.MenuEditorHost.Visibility = System.Windows.Visibility.Visible;
            }
        }
        #region Event Handler for Burn UI
        /// <summary>
        /// A false result from drive selection means no compatible drive, and drive 0 means the
        /// user dismissed the picker, whose UI is already reset. One second after a drive is
        /// chosen, the drive info is read and the task becomes EraseDiscOnly.
        /// </summary>
        void ProcessEjectButton(object s, EventArgs a)
        {
            if (_DelayTimer != null)
                _DelayTimer.Stop();
            byte drive = 0;
            try
            {
                bool hasMonitoredDriveGotInfo = SelectTargetDrive(out drive);
                if (!hasMonitoredDriveGotInfo)
                {
                    this.ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp(0xEE000003) }, null);
                    return;
                }
                if (drive == 0)
                    return;
            }
            catch (Exception exp)
            {
                uint ret = (uint)exp.HResult;
                this.ResetBurningUI(this._BurnTask, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp(ret) }, null);
                return;
            }
            _DelayTimer = new DispatcherTimer();
            _DelayTimer.Interval = new TimeSpan(0, 0, 1);
            _DelayTimer.Tick += (s1, a1) =>
            {
                _DelayTimer.Stop();
                DSDriveInfo dinfo;
                Burner.GetInstance().GetDriveInfo(drive, out dinfo);
                _BurnTask = BurnTask.EraseDiscOnly;
                // Erasing starts, with cancel disabled, for an erasable disc with used space or an
                // erasable disc whose media type is exactly 0x40000. Non-erasable used discs,
                // drives with no space reported (which are also ejected) and blank discs each get
                // their own error message.
                if ((dinfo.bIsErasable == 1 && dinfo.llUsedSpace > 0) || (dinfo.bIsErasable == 1 && dinfo.dwCurrentMediaType == 0x40000))//rewritable disc
                {
                    this.ProgressData.AdditionalText = string.Format("{0} {1}", _AppController.GetStringResource("Burn_Drive_Label"), drive);
                    ResetBurningUI(_BurnTask, UIStateType.Progress, new object[] { System.Text.Encoding.ASCII.GetString(new byte[] { drive }) }, false);
                    Burner.GetInstance().Erase(drive, 0);
                }
                else if(dinfo.bIsErasable == 0 && dinfo.llUsedSpace > 0)//let use re-insert disk
                {
                    ResetBurningUI(this._BurnTask, UIStateType.ErrorAtStart, new object[] { _AppController.GetStringResource("Burn_Drive_Not_Writable") }, null);
                }
                else if (dinfo.llUsedSpace == 0 && dinfo.llFreeSpace == 0)//let use re-insert disk
                {
                    ResetBurningUI(this._BurnTask, UIStateType.ErrorAtStart, new object[] { _AppController.GetStringResource("Burn_Drive_Empty") }, null);
                    Burner.GetInstance().Eject(drive);
                }
                else if (dinfo.llUsedSpace == 0 && dinfo.llFreeSpace > 0)//let use re-insert disk
                {
                    ResetBurningUI(this._BurnTask, UIStateType.ErrorAtStart, new object[] { _AppController.GetStringResource("Burn_Disc_Empty") }, null);
                }
            };
            _DelayTimer.Start();
        }
        /// <summary>
        /// Same drive selection rules as the eject handler. One second later InternalBurnProject
        /// runs. On success the burn progress is shown with cancel enabled. On the "erase first"
        /// code the user is asked to confirm. Any other code resets the task to Unknown and shows
        /// an InitBurn error.
        /// </summary>
        void ProcessBurnButton(object s, EventArgs a)
        {
            if (_DelayTimer != null)
                _DelayTimer.Stop();
            byte driverByte = 0;
            try
            {
                bool hasDSDriveInfo = SelectTargetDrive(out driverByte);
                if (!hasDSDriveInfo)
                {
                    this.ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp(0xEE000003) }, null);
                    return;
                }
                if (driverByte == 0)
                    return;
            }
            catch (Exception exp)
            {
                _BurnTask = BurnTask.Unknown;
                this.ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp((uint)exp.HResult) }, null);
                return;
            }

            _DelayTimer = new DispatcherTimer();
            _DelayTimer.Interval = new TimeSpan(0, 0, 1);
            _DelayTimer.Tick += (s1, a1) =>
            {
                _DelayTimer.Stop();
                uint ret = 0;
                ret = this.InternalBurnProject(driverByte);
                if (ret == 0)
                {
                    this._BurnTask = BurnTask.BurnDisc;
                    ResetBurningUI(this._BurnTask, UIStateType.Progress, new object[] { ((IDSProjectData)DVDProjectManager.Inst.ProjectDataObj).TargetDrive.Substring(0, 2) }, true);
                }
                else if (ret == 0xEE000001)
                {
                    IDSProjectData projData = DVDProjectManager.Inst.ProjectDataObj as IDSProjectData;
                    // Takes the drive letter byte again from the first character of TargetDrive,
                    // as set by InternalBurnProject.
                    byte realdriverByte = System.Text.Encoding.ASCII.GetBytes(projData.TargetDrive)[0];
                    MessageBoxResult result = System.Windows.MessageBox.Show(_AppController.GetStringResource("E_NEED_ERASE_DSIC"), "", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.Cancel)
                    {
                        this.ResetBurningUI(this._BurnTask, UIStateType.Normal, null, null);
                        Burner.GetInstance().Eject(realdriverByte);
                        return;
                    }
                    else if (result == MessageBoxResult.OK)
                    {
                        // On completion, OnBurningStateChanged moves EraseDisc on to BurnDisc and
                        // starts the burn, so the user confirms only once.
                        this._BurnTask = BurnTask.EraseDisc;
                        ResetBurningUI(this._BurnTask, UIStateType.Progress, new object[] { ((IDSProjectData)DVDProjectManager.Inst.ProjectDataObj).TargetDrive.Substring(0, 2) }, false);
                        Burner.GetInstance().Erase(realdriverByte, 0);
                    }
                }
                else
                {
                    this._BurnTask = BurnTask.Unknown;
                    ResetBurningUI(BurnTask.InitBurn, UIStateType.ErrorAtStart, new object[] { VideoCoreError.GetErrorDesp(ret) }, null);
                }
            };
            _DelayTimer.Start();

        }
        #endregion

        /// <summary>
        /// InitBurn only labels the start and setup errors shown before the burner runs. Unknown
        /// means no task is active, and ResetBurningUI then hides the overlay.
        /// </summary>
        private enum BurnTask
        {
            Unknown = 0,
            EraseDiscOnly = 1,
            EraseDisc = 2,
            BurnDisc = 3,
            BurnISO = 4,
            InitBurn = 5,
        }
    }
}
