/*
 * Main-window view model: its commands drive the DVDProjectManager instance to create, open, save,
 * preview, burn and validate disc projects, and import themes. Commands that start long work
 * disable the window and set busy text; the manager's completion events then re-enable it, update
 * the title and switch the work page. lastSavedPath, _IsAutoSaving and _ExitAfterSaveProject link
 * the manual save, the 30-second auto-save timer and exit-after-save. Window messages arrive
 * through WndProc, which can open a project or hand off a transfer file. Theme import extracts an
 * archive, checks it, rewrites paths inside its XML files and copies its assets into the user's
 * themes folder.
 */
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// Most commands are created lazily on first read of their property and then cached. Most act
    /// on whatever view model the controller reports for the current work page.
    /// </summary>
    public class AppWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// A theme named T is a folder T holding T.dmsd, T_chapm.png, T_mainm.png, T_thmbn.png,
        /// T_main.dmsm and T_chap.dmsm, built from these format strings; for T = "Ocean",
        /// string.Format("{0}_main.dmsm", "Ocean") gives "Ocean_main.dmsm".
        /// </summary>
        private const string MY_THEME_EXTENSION = "MyTheme";
        private const string CUSTOM_THEMES_FOLDER_NAME = "MyDVD Themes";
        private const string THEME_EXTENSION = ".dmsd";
        private const string THEME_CHAPM_PNG_FORMAT = "{0}_chapm.png";
        private const string THEME_MAINM_PNG_FORMAT = "{0}_mainm.png";
        private const string THEME_THMBN_PNG_FORMAT = "{0}_thmbn.png";
        private const string THEME_MAIN_BGD_FILE_FORMAT = "{0}_main.dmsm";
        private const string THEME_CHAP_BGD_FILE_FORMAT = "{0}_chap.dmsm";
        private const string BACKGROUND_FOLDER = "Background";

        /// <summary>
        /// ConvertDMSMFile leaves any fileName element that contains this text unchanged and
        /// rewrites every other non-empty one.
        /// </summary>
        private const string THEME_BGD_PLACEHOLDER_RELATIVE_PATH = @"$%CONTENT%\DVD\Mandatory\PlaceHolder.png";
        /// <summary>
        /// The name of the subfolder that ExportThemeFolder copies recursively, and that
        /// ConvertDMSDFile uses when it rewrites overlay source paths and masks.
        /// </summary>
        public const string CUSTOM_BUTTONS_STYLE_FOLDER = "Overlays";

        bool _IsSpinnerVisible = false;
        bool _IsViewContainerEnabled = false;
        bool _IsMenuBarEnabled = false;
        String _MessageText;
        String _AppTitleText;
        ViewMode _MainViewContentMode;
        double _BusyRingContainerOpacity;
        
        private object _FameContentView;
        bool _bEnableAutoSave;
        private DelegateCommand _AboutCommand;
        private DelegateCommand<MyDVDProjectType> _NewProjectCommand;
        private DelegateCommand _OpenProjectCommand;
        private DelegateCommand _SaveAsProjectCommand;
        /// <summary>
        /// The path the next plain Save writes to; when null or empty, SaveProject falls back to
        /// the Save As dialog. Opening, saving and OnAppWndLoaded set it, and the new-project
        /// command clears it.
        /// </summary>
        private string lastSavedPath;
        private DelegateCommand _SaveProjectCommand;

        private DelegateCommand _PreviewProjectCommand;
        private DelegateCommand _ProjectSettingCommand;
        private DelegateCommand _BurnProjectCommand;
        private DelegateCommand _ExipAppCommand;
        private DelegateCommand _EraseDiscCommand;
        private DelegateCommand _ValidateProjectCommand;
        private DelegateCommand _AddIntroVideocommand;
        private bool _CanAddIntroVideo;
        private DelegateCommand<string> _NewMyDVDProjectCommand;
        private ICommand _NewMyDVDProjectCommand1;
        private ICommand _HelpCommand;
        private bool _CanExecuteHelpCommand = true;
        private bool _CanNewMyDVDProjectCommand = false;
        private bool _ShowActivateBlurayCommand = false;
        private ICommand _ActivateBlurCommand;
        private ICommand _UpgradeCommand;
        private ICommand _RegisterCommand;
        private ICommand _SettingCommand;
        private ICommand _ImportThemeCommand;
        /// <summary>
        /// Set just before SaveProject by CanExitApplication; the save-completed handler in the
        /// constructor clears it and then exits the application.
        /// </summary>
        private bool _ExitAfterSaveProject = false;
        /// <summary>
        /// Resolves to the user's Personal (Documents) folder plus CUSTOM_THEMES_FOLDER_NAME;
        /// imported themes land in a subfolder of it named after the archive.
        /// </summary>
        private string _CustomThemesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), CUSTOM_THEMES_FOLDER_NAME);

        /// <summary>
        /// Controls a menu separator: it is shown when upgrade or register is allowed, or when the
        /// activate item will appear (not yet activated and configured to show).
        /// </summary>
        public bool ShowUpgradeAndRegisterMenuItemSepter
        {
            get
            {
                bool bShow = AllowUpgrade || AllowRegister;

                // show "Activate" menu item for CFA
                if (UtilityFunction.CFAIsBlurActivated() == false && UtilityFunction.ShowActivateBlurayMenuItem())
                {
                   bShow = true;
                }
                return bShow;
            }

        }

        public bool AllowUpgrade
        {
            get
            {
                // The configuration is read again on every get. The dictionary indexer throws
                // KeyNotFoundException if the result lacks the key.
                Dictionary<String, bool> uprProps = UtilityFunction.CheckUpgradeAndRegisterAllowedFromConfiguraionFile();
                return uprProps["upgrade-allowed"];
            }

        }

        public bool AllowRegister
        {
            get
            {
                Dictionary<String, bool> uprProps = UtilityFunction.CheckUpgradeAndRegisterAllowedFromConfiguraionFile();
                return uprProps["register-allowed"];
            }
        }

        /// <summary>
        /// The constructor subscribes to the manager's new, save and open completion events, so
        /// those handlers run whenever the manager raises them.
        /// </summary>
        public AppWindowViewModel(IApplicationController appController)
            : base(appController)
        {
            DVDProjectManager.Inst.NewProjectCompletedEvent += new DVDProjectManager.ProxyEventHandler(OnNewProjectCompleted);
            // A manual save disables the window in SaveProjectFile, so this handler restores it.
            // An auto-save never disabled it, so only the auto-saving flag is cleared, which lets
            // the timer save again.
            DVDProjectManager.Inst.SaveProjectCompletedEvent += (wParam, lParam) =>
            {
                if (!_IsAutoSaving)
                {
                    _AppController.EnableAppWnd(true, true, false);
                    _AppController.SetAppWindowBusyText("");
                }
                else
                {
                    _IsAutoSaving = false;
                }
                // Exit happens here, after the save has completed, not in CanExitApplication, so
                // the project is written before the application closes.
                if (_ExitAfterSaveProject)
                {
                    _ExitAfterSaveProject = false;
                    _AppController.ExitApplication();
                }
            };
            DVDProjectManager.Inst.OpenProjectCompletedEvent += new DVDProjectManager.ProxyEventHandler(OnOpenProjectCompleted);
            // The same 0.28 value is set again after each new or open completes.
            _BusyRingContainerOpacity = 0.28;

        }

        public bool IsSpinnerVisible
        {
            get { return this._IsSpinnerVisible; }
            set
            {
                this._IsSpinnerVisible = value;
                base.OnPropertyChanged("IsSpinnerVisible");
            }
        }
        public bool IsViewContainerEnabled
        {
            get { return this._IsViewContainerEnabled; }
            set
            {
                this._IsViewContainerEnabled = value;
                base.OnPropertyChanged("IsViewContainerEnabled");
            }
        }
        public bool IsMenuBarEnabled
        {
            get { return this._IsMenuBarEnabled; }
            set
            {
                this._IsMenuBarEnabled = value;
                base.OnPropertyChanged("IsMenuBarEnabled");
            }
        }

        public String MessageText
        {
            get { return _MessageText; }
            set { SetProperty(ref _MessageText, value, "MessageText"); }
        }
        public String AppTitleText
        {
            get { return _AppTitleText; }
            set { SetProperty(ref _AppTitleText, value, "AppTitleText"); }
        }
        public ViewMode MainViewContentMode
        {
            get { return this._MainViewContentMode; }
            set
            {
                SetProperty(ref _MainViewContentMode, value, "MainViewContentMode");
            }
        }
        public double BusyRingContainerOpacity
        {
            get { return this._BusyRingContainerOpacity; }
            set
            {
                SetProperty(ref _BusyRingContainerOpacity, value, "BusyRingContainerOpacity");
            }
        }
        /// <summary>
        /// Both completion handlers clear this content to null after a new or opened project is
        /// ready.
        /// </summary>
        public object FameContentView
        {
            get { return this._FameContentView; }
            set
            {
                SetProperty(ref _FameContentView, value, "FameContentView");
            }
        }
        /// <summary>
        /// Only a flag: it disables SaveProjectCommand, makes CanExitApplication save without
        /// asking, and makes NeedSaveProjectBeforeOpenOrNewProject save synchronously. It does not
        /// start or stop the timer.
        /// </summary>
        public bool EnableAutoSave
        {
            get { return this._bEnableAutoSave; }
            set
            {
                SetProperty(ref _bEnableAutoSave, value, "EnableAutoSave");
            }
        }
        public ICommand AboutCommand
        {
            get
            {
                return _AboutCommand ?? (_AboutCommand = new DelegateCommand(ShowAbout));
            }
        }
        private void ShowAbout()
        {
            AboutWindowViewModel aboutVM = new AboutWindowViewModel(_AppController);
            _AppController.WindowService.ShowDialog("About", aboutVM);
        }
        /// <summary>
        /// The parameter selects the project type. The command disables the window, closes the
        /// current project and starts an asynchronous create; OnNewProjectCompleted finishes the
        /// work.
        /// </summary>
        public ICommand NewProjectCommand
        {
            get
            {
                if (_NewProjectCommand == null)
                    _NewProjectCommand = new DelegateCommand<MyDVDProjectType>((projectType) =>
                    {
                        this._AppController.EnableAppWnd(false, false, true);
                        this._AppController.SetAppWindowBusyText(this._AppController.GetStringResource("Creating_Project_Label"));
                        DVDProjectManager.Inst.CloseProject();
                        // The three calls differ only in the type they pass; any value other than
                        // AVCHD or Bluray creates a DVD project. All three use the default theme,
                        // and a theme path built from the application root and the default aspect
                        // flag.
                        if (projectType == MyDVDProjectType.AVCHDProject)
                            DVDProjectManager.Inst.NewProjectAsync(MyDVDProjectType.AVCHDProject, UtilityFunction.CominbeDVDThemePathFromAppRoot(this._AppController.AppRootPath, this._AppController.DefaultProjectAspectIs16x9), this._AppController.DefaultProjectTheme, this._AppController.DefaultProjectAspectIs16x9);
                        else if (projectType == MyDVDProjectType.BlurayProject)
                            DVDProjectManager.Inst.NewProjectAsync(MyDVDProjectType.BlurayProject, UtilityFunction.CominbeDVDThemePathFromAppRoot(this._AppController.AppRootPath, this._AppController.DefaultProjectAspectIs16x9), this._AppController.DefaultProjectTheme, this._AppController.DefaultProjectAspectIs16x9);
                        else
                            DVDProjectManager.Inst.NewProjectAsync(MyDVDProjectType.DVDProject, UtilityFunction.CominbeDVDThemePathFromAppRoot(this._AppController.AppRootPath, this._AppController.DefaultProjectAspectIs16x9), this._AppController.DefaultProjectTheme, this._AppController.DefaultProjectAspectIs16x9);

                        this._AppController.LastProjectType = projectType;
                        // Cleared here; the delayed save in OnNewProjectCompleted sets it again to
                        // the new project's file name.
                        lastSavedPath = string.Empty;
                    });
                return _NewProjectCommand;
            }
        }
        /// <summary>
        /// Opens a .mydvd file chosen in a dialog, or the file name a window message left in
        /// TransferCommandLineProjectFileName, and starts an asynchronous open;
        /// OnOpenProjectCompleted finishes it.
        /// </summary>
        public ICommand OpenProjectCommand
        {
            get
            {
                if (this._OpenProjectCommand == null)
                    this._OpenProjectCommand = new DelegateCommand(() =>
                    {
                        // Yes saves first through SaveProject, which may show its own Save As
                        // dialog; No goes on to the open and drops the changes.
                        if (DVDProjectManager.Inst.IsProjectChanged)
                        {
                            MessageBoxResult result = MessageBox.Show(_AppController.GetStringResource("Project_AskForSave"),
                                                              "",
                                                              MessageBoxButton.YesNo);

                            if (result == MessageBoxResult.Yes)
                                SaveProject();
                        }


                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.Multiselect = false;
                        dlg.Filter = _AppController.GetStringResource("Project_File_Filter_Desp") + "|*.mydvd";
                        dlg.Title = _AppController.GetStringResource("Project_Open");
                        dlg.CheckFileExists = true;

                        //Keep the last file name

                        string oldFileName = string.Empty;
                        // The current work page's file name sets the dialog's starting folder. It
                        // is also kept in oldFileName, so choosing the same file again does
                        // nothing.
                        DVDMakerViewModelBase dvdVM = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                        if (dvdVM != null)
                        {
                            string dlgPath = Path.GetDirectoryName(dvdVM.ProjectFileName);
                            if (!string.IsNullOrEmpty(dlgPath))
                            {
                                dlg.InitialDirectory = dlgPath;
                            }
                            else
                            {
                                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                            }
                            oldFileName = dvdVM.ProjectFileName;
                        }
                        else
                        {
                            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        }



                        string newFileName = string.Empty;
                        // A pending transfer name skips the dialog and is consumed: it is cleared
                        // at once, so the next Open shows the dialog again.
                        if (string.IsNullOrEmpty(TransferCommandLineProjectFileName))
                        {
                            if (dlg.ShowDialog(this._AppController.GetAppWnd()) == true)
                            {
                                if (dlg.FileName != null)
                                {
                                    newFileName = dlg.FileName;
                                }
                            }
                        }
                        else //Open the the project file by the command line project file name
                        {
                            newFileName = TransferCommandLineProjectFileName;
                            TransferCommandLineProjectFileName = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(newFileName))
                        {
                            // The same file is not reopened, and the window is left enabled
                            // because nothing has been disabled yet.
                            if (newFileName == oldFileName) // open same project again
                            {
                                return;
                            }

                            // Order matters: disable the window, close the old project, reset the
                            // MagicDVD page's draggable movie control, then start the open. The
                            // completion handler relies on the old project already being closed.
                            this._AppController.EnableAppWnd(false, false, true);
                            this._AppController.SetAppWindowBusyText(this._AppController.GetStringResource("Opening_Project_Label"));
                            DVDProjectManager.Inst.CloseProject();

                            MagicDVDMakerViewModel magicViewModel = this._AppController.ViewManager.GetViewModel(ViewMode.MagicDVD) as MagicDVDMakerViewModel;
                            if (magicViewModel != null)
                            {
                                magicViewModel.DraggableMovieCtrlVM.Reset();
                            }

                            DVDProjectManager.Inst.OpenProjectAsync(newFileName);
                            // The path is recorded as soon as the open starts, not when it
                            // completes, so a Save right after opening writes back to this file.
                            this.lastSavedPath = newFileName;
                            _AppController.LastOpenedOrSavedProject = lastSavedPath;
                            // The result is dereferenced directly, so the current work page's view
                            // model must be a DVDMakerViewModelBase here.
                            dvdVM = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                            dvdVM.ProjectFileName = lastSavedPath;
                        }
                    });
                return this._OpenProjectCommand;
            }
        }
        /// <summary>
        /// Runs when the manager finishes creating a project. It re-enables the window, gives the
        /// project a file name if it has none, updates the title and the intro-video flag, and
        /// saves the project one second later.
        /// </summary>
        private void OnNewProjectCompleted(IntPtr wParam, IntPtr lParam)
        {
            // Runs the view model's command-line action only when a transfer and an action are
            // both present; the delayed tick below calls it after the first save.
            System.Action<DVDMakerViewModelBase> addTransferTitleAction = new System.Action<DVDMakerViewModelBase>(vm =>
            {
                if (vm.TransferVideoFromCommandLine != null)
                {
                    if (vm.AppLoadedForCommandLineAction != null)
                    {
                        vm.AppLoadedForCommandLineAction();
                    }
                }
            });

            this._AppController.NotifyProjectChanged();
            this._AppController.EnableAppWnd(true, true, false);
            this.BusyRingContainerOpacity = 0.28;

            if (this.FameContentView != null)
            {
                this.FameContentView = null;
            }

            // A new project with no file name gets the default full name that
            // ProjectNameWindowViewModel supplies, so the delayed save always has a path.
            DVDMakerViewModelBase dvdVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
            if (string.IsNullOrEmpty(dvdVM.ProjectFileName))
            {
                ProjectNameWindowViewModel projectNameVM = new ProjectNameWindowViewModel(_AppController);
                dvdVM.ProjectFileName = projectNameVM.NewProjectFileFullName;
            }

            _AppController.SetAppWindowTitleText(System.IO.Path.GetFileNameWithoutExtension(dvdVM.ProjectFileName));

            // The intro-video command is disabled for AVCHD projects and enabled for every other
            // type.
            CanAddIntroVideo = (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject) ? false : true;
            // When a transfer is pending and the MagicDVD page is showing, the work view is
            // switched with SwitchWorkView(false, true).
            if (dvdVM.TransferVideoFromCommandLine != null && _AppController.CurrentWorkPageView == ViewMode.MagicDVD)
            {
                dvdVM.SwitchWorkView(false, true);
            }

            // Must not call DVDProjectManager.Inst.SaveProject(newFileNameFullPath) right here, otherwise it might cause menu position&size mistmatch
            DispatcherTimer delayTimer = new DispatcherTimer();
            // One second later the work page view model is looked up again, so it reflects the
            // page current at that time, after any switch above. It is saved to its file name, and
            // only then is the pending transfer action run.
            delayTimer.Interval = new TimeSpan(0, 0, 1);
            delayTimer.Tick += (s,a)=>{ 
                delayTimer.Stop();
                dvdVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                SaveProjectFile(dvdVM.ProjectFileName);
                addTransferTitleAction(dvdVM);
            };
            delayTimer.Start();
        }
        /// <summary>
        /// Runs after an asynchronous open. In order it handles: a transfer asking for a different
        /// disc type, project types the configuration does not allow, a project with no root menu,
        /// a mismatch between Magic and Advanced view, and finally the notifications and title.
        /// </summary>
        private void OnOpenProjectCompleted(IntPtr wParam, IntPtr lParam)
        {
            bool allowed = true;
            string msgType = "";
            MyDVDProjectType projType = DVDProjectManager.Inst.ProjectType;

            DVDMakerViewModelBase dvdVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
            if (dvdVM != null && dvdVM.TransferVideoFromCommandLine != null)
            {
                // Example: if the transfer's disc format maps to Bluray and the opened project is
                // a DVD project, the transfer is marked new and a Bluray project is created
                // instead. The method returns here, and OnNewProjectCompleted re-enables the
                // window.
                MyDVDProjectType type = dvdVM.GetDiscTypeFromTransferString((dvdVM.TransferVideoFromCommandLine as TitleTransfer).Project.DiscFormat);
                if (type != projType)
                {
                    (dvdVM.TransferVideoFromCommandLine as TitleTransfer).Project.IsNew = "true";
                    this.NewProjectCommand.Execute(type);
                    return;
                }
            }



            // A Bluray project needs the "bd-project" configuration entry and BDProjectEnabled()
            // to both be true. AVCHD and DVD projects check only their own configuration entry,
            // and any other type stays allowed.
            if (projType == MyDVDProjectType.BlurayProject)
            {
                if (UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile()["bd-project"] == false)
                {
                    allowed = false;
                    msgType = "BD";
                }
                else
                {
                    if (!UtilityFunction.BDProjectEnabled())
                    {
                        allowed = false;
                        msgType = "BD";
                    }
                }
            }
            else if (projType == MyDVDProjectType.AVCHDProject)
            {
                if (UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile()["avchd-project"] == false)
                {
                    allowed = false;
                    msgType = "AVCHD";
                }
            }
            else if (projType == MyDVDProjectType.DVDProject)
            {
                if (UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile()["dvd-project"] == false)
                {
                    allowed = false;
                    msgType = "DVD";
                }
            }

            // For a disallowed type, the type text ("BD", "AVCHD" or "DVD") is formatted into the
            // message. The project is closed, the transfer dropped and the file name cleared.
            if (!allowed)
            {
                string msgTitle = _AppController.GetStringResource("AppTitle");
                string type = string.Format(_AppController.GetStringResource("Not_Allowed_Project_Type_message"), msgType);
                System.Windows.MessageBox.Show(type, msgTitle,
                MessageBoxButton.OK, MessageBoxImage.Asterisk);

                DVDProjectManager.Inst.CloseProject();
                if (dvdVM.TransferVideoFromCommandLine != null)
                {
                    dvdVM.TransferVideoFromCommandLine = null;
                }
                dvdVM.ProjectFileName = string.Empty;
                // NewMyDVDProjectCommand is assigned from outside this class. It runs again as
                // long as the current view model's ProjectFileName stays empty, so it must be set
                // before an open can complete.
                while (string.IsNullOrEmpty(dvdVM.ProjectFileName))
                {
                    this.NewMyDVDProjectCommand.Execute(null);
                }
                return;

            }


            // No root menu means the project cannot be used. Yes starts a new project of the
            // controller's last project type; No exits the application.
            object obj = DVDProjectManager.Inst.GetRootMenu();
            if (obj == null)
            {
                string msg = _AppController.GetStringResource("OpenProject_InvalidProject_Title");
                if (System.Windows.MessageBox.Show(msg, _AppController.GetStringResource("AppTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    this.NewProjectCommand.Execute(_AppController.LastProjectType);
                }
                else
                {
                    _AppController.ExitApplication();
                }
                return;
            }
            bool bMagicProject = DVDProjectManager.Inst.IsMagicProject();
            this.BusyRingContainerOpacity = 0.28;
            if (this.FameContentView != null)
            {
                this.FameContentView = null;
            }
            DVDMakerViewModelBase workpageVM = null;
            if (dvdVM.TransferVideoFromCommandLine == null)
            {

                // Without a transfer, a Magic project opened while the Advanced page shows, or the
                // reverse, switches the work view. The second argument is true for a non-Magic
                // project, so a Magic project opened on the Advanced page calls
                // SwitchWorkView(true, false).
                if ((bMagicProject && _AppController.CurrentWorkPageView == ViewMode.AdvancedDVDMaker)
                    || (!bMagicProject && _AppController.CurrentWorkPageView == ViewMode.MagicDVD))
                {
                    workpageVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                    workpageVM.SwitchWorkView(true, !bMagicProject);
                }
            }
            else
            {
                // With a transfer of the same disc type, the work view is switched unless the
                // Advanced page is already current. A differing type drops the transfer.
                if (DVDProjectManager.Inst.ProjectType == dvdVM.GetDiscTypeFromTransferString((dvdVM.TransferVideoFromCommandLine as TitleTransfer).Project.DiscFormat))
                {
                    if (!(_AppController.CurrentWorkPageView == ViewMode.AdvancedDVDMaker))
                    {
                        workpageVM = dvdVM;
                        workpageVM.SwitchWorkView(true, !bMagicProject);
                    }
                }
                else
                {
                    dvdVM.TransferVideoFromCommandLine = null;
                }
            }
            // The current work page's view is made visible if it is a UIElement that is not
            // already visible.
            object ctrlObj = _AppController.ViewManager.GetView(_AppController.CurrentWorkPageView);

            UIElement workPageView = ctrlObj as UIElement;
            if (workPageView != null)
            {
                if (workPageView.Visibility != Visibility.Visible)
                {
                    workPageView.Visibility = Visibility.Visible;
                }
            }
            // After a view switch, the titles-changed and project-reloaded notifications wait two
            // seconds; without a switch they run at once. Both paths raise titles-changed first.
            if (workpageVM != null)
            {
                DispatcherTimer delayTimer = new DispatcherTimer();
                delayTimer.Interval = new TimeSpan(0, 0, 2);
                delayTimer.Tick += (s, a) =>
                    {
                        delayTimer.Stop();
                        DVDProjectManager.Inst.NotifyTitlesChanged();
                        _AppController.NotifyProjectReloaded();
                    };
                delayTimer.Start();
            }
            else
            {
                DVDProjectManager.Inst.NotifyTitlesChanged();
                _AppController.NotifyProjectReloaded();
            }


            // The title is the project file name without folder or extension, e.g.
            // "D:\Discs\Trip.mydvd" gives "Trip".
            DVDMakerViewModelBase vm = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
            _AppController.SetAppWindowTitleText(System.IO.Path.GetFileNameWithoutExtension(vm.ProjectFileName));
            CanAddIntroVideo = (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject) ? false : true;
        }
        public ICommand SaveAsProjectCommand
        {
            get
            {
                if (_SaveAsProjectCommand == null)
                    _SaveAsProjectCommand = new DelegateCommand(SaveAsProject);
                return _SaveAsProjectCommand;
            }
        }
        /// <summary>
        /// Shared by plain save, Save As and the delayed save after a new project. It disables the
        /// window before saving; the save-completed handler re-enables it. The path is recorded for
        /// the next plain Save, and the title is updated.
        /// </summary>
        private void SaveProjectFile(string filePath)
        {
            this._AppController.EnableAppWnd(false, false, true);
            this._AppController.SetAppWindowBusyText(this._AppController.GetStringResource("Saving_Project_Label"));
            DVDProjectManager.Inst.SaveProject(filePath);
            this.lastSavedPath = filePath;
            _AppController.LastOpenedOrSavedProject = lastSavedPath;
            _AppController.SetAppWindowTitleText(System.IO.Path.GetFileNameWithoutExtension(filePath));
        }
        /// <summary>
        /// Shows the Save As dialog seeded from lastSavedPath or, if that is empty, from the
        /// default project name resource; on OK it saves through SaveProjectFile.
        /// </summary>
        private void SaveAsProject()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = _AppController.GetStringResource("Project_File_Filter_Desp") + "|*.MyDVD";
            dlg.DefaultExt = "mydvd";

            // Example: lastSavedPath "D:\Discs\Trip.mydvd" opens the dialog in "D:\Discs" with
            // file name "Trip.mydvd". The default name has no folder, so the dialog opens in the
            // Personal folder.
            if (!string.IsNullOrEmpty(lastSavedPath))
            {
                dlg.FileName = lastSavedPath;
            }
            else
            {
                dlg.FileName = this._AppController.GetStringResource("Project_Default_Name");
            }


            //Keep the last file name
            string dlgPath = Path.GetDirectoryName(dlg.FileName);
            if (!string.IsNullOrEmpty(dlgPath))
            {
                dlg.InitialDirectory = dlgPath;
            }
            else
            {
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            }


            // The folder is kept in InitialDirectory, so FileName is reduced to its bare name
            // before the dialog is shown.
            dlg.FileName = Path.GetFileName(dlg.FileName);
            if (dlg.ShowDialog(this._AppController.GetAppWnd()) == true)
            {

                // Cancelling the dialog saves nothing and leaves lastSavedPath unchanged.
                if (!string.IsNullOrEmpty(dlg.FileName))
                {
                    this.SaveProjectFile(dlg.FileName);
                    DVDMakerViewModelBase dvdVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                    dvdVM.ProjectFileName = dlg.FileName;
                }
            }
        }
        /// <summary>
        /// While auto-save is enabled the manual Save command cannot run; the timer does the
        /// saving.
        /// </summary>
        public ICommand SaveProjectCommand
        {
            get
            {
                if (this._SaveProjectCommand == null)
                    this._SaveProjectCommand = new Commands.DelegateCommand(SaveProject, () =>
                    {
                        return !EnableAutoSave;
                    });
                return this._SaveProjectCommand;
            }
        }
        /// <summary>
        /// Only a non-empty recorded path skips the dialog; a null or empty path always goes to
        /// Save As.
        /// </summary>
        private void SaveProject()
        {
            if (this.lastSavedPath != null && this.lastSavedPath.Length > 0)
                this.SaveProjectFile(this.lastSavedPath);
            else
                this.SaveAsProject();
        }
        /// <summary>
        /// Previews the manager's current project data through the current work page view model,
        /// which must be a DVDMakerViewModelBase.
        /// </summary>
        public ICommand PreviewProjectCommand
        {
            get
            {
                if (this._PreviewProjectCommand == null)
                    this._PreviewProjectCommand = new Commands.DelegateCommand(() =>
                    {
                        (this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase).PreviewDVDProject(DVDProjectManager.Inst.ProjectDataObj, true);
                    });
                return this._PreviewProjectCommand;
            }
        }
        /// <summary>
        /// Auto-save is paused while the settings dialog is open and started again afterwards, even
        /// if the dialog throws. Exceptions are only written to the console.
        /// </summary>
        public ICommand ProjectSettingCommand
        {
            get
            {
                if (this._ProjectSettingCommand == null)
                    this._ProjectSettingCommand = new Commands.DelegateCommand(() =>
                    {
                        bool? bSaveChanged = false;//default value

                        try
                        {
                          
                            _AppController.PauseAutoSave();
                            bSaveChanged = this._AppController.WindowService.ShowDialog("ProjectSetting", new ProjectSettingWindowViewModel(_AppController));
                           

                        }
                        catch (Exception exp)
                        {
                            System.Console.WriteLine(exp);
                        }
                        _AppController.StartAutoSave();
                        // Only a true dialog result marks the project changed. On the Advanced
                        // page the menu tree is also reloaded, MenuObj is reset to the root menu
                        // and the editor control shows the root menu.
                        if (bSaveChanged == true)
                        {
                            DVDProjectManager.Inst.SetProjectChanged();

                            if (this._AppController.CurrentWorkPageView == ViewMode.AdvancedDVDMaker)
                            {
                                AdvancedDVDMakerViewModel advanDVDVM = this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as AdvancedDVDMakerViewModel;

                                advanDVDVM.ReloadDVDMenuTree();
                                DVDProjectManager.Inst.MenuObj = DVDProjectManager.Inst.GetRootMenu();
                                advanDVDVM.AxCDSMenuEditCtrl.ViewMenu(DVDProjectManager.Inst.GetRootMenuIDInProject());
                            }
                        }
                      
                       
                    });

                return this._ProjectSettingCommand;
            }
        }
        
        /// <summary>
        /// Burning runs on the current work page view model. CanExecute reads that view model's
        /// EnableBurning on each query, so the view model must be a DVDMakerViewModelBase whenever
        /// the command is queried.
        /// </summary>
        public ICommand BurnProjectCommand
        {
            get
            {
                if (this._BurnProjectCommand == null)
                    this._BurnProjectCommand = new Commands.DelegateCommand(() =>
                    {
                        var dvdVM = this._AppController.ViewManager.GetViewModel(this._AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                        dvdVM.BurnDVDProject();
                    }, () => (this._AppController.ViewManager.GetViewModel(this._AppController.CurrentWorkPageView) as DVDMakerViewModelBase).EnableBurning);
                return this._BurnProjectCommand;
            }
        }
        public ICommand ExitAppCommand
        {
            get
            {
                if (this._ExipAppCommand == null)
                    this._ExipAppCommand = new Commands.DelegateCommand(() =>
                    {
                        _AppController.ExitApplication();
                    });
                return this._ExipAppCommand;
            }
        }
        public ICommand EraseDiscCommand
        {
            get
            {
                if (this._EraseDiscCommand == null)
                    this._EraseDiscCommand = new Commands.DelegateCommand(() =>
                    {
                        // Erasing is delegated to the current work page view model; this command
                        // has no CanExecute condition.
                        var dvdVM = this._AppController.ViewManager.GetViewModel(this._AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                        dvdVM.EraseDisc();
                    });
                return this._EraseDiscCommand;
            }
        }
        public ICommand ValidateProjectCommand
        {
            get
            {
                if (this._ValidateProjectCommand == null)
                    this._ValidateProjectCommand = new Commands.DelegateCommand(() =>
                    {
                        // The window stays disabled while ValidateProject runs on the calling
                        // thread and is re-enabled when the call returns.
                        this._AppController.EnableAppWnd(false, false, true);
                        DVDProjectManager.Inst.ValidateProject(DVDProjectManager.Inst.ProjectDataObj);
                        this._AppController.EnableAppWnd(true, true, false);
                    });
                return this._ValidateProjectCommand;
            }
        }
        public ICommand AddIntroVideoCommand
        {
            get
            {
                if (this._AddIntroVideocommand == null)
                    this._AddIntroVideocommand = new Commands.DelegateCommand(() =>
                    {
                        // The view's "AddingIntroMovieCommand" resource is executed with the view
                        // as its target. A view that is not a FrameworkElement, or a resource that
                        // is not a RoutedCommand, does nothing; FindResource throws if the key is
                        // not found at all.
                        FrameworkElement ctrl = this._AppController.ViewManager.GetView(this._AppController.CurrentWorkPageView) as FrameworkElement;
                        if (ctrl != null)
                        {
                            RoutedCommand addIntroMovieCommand = ctrl.FindResource("AddingIntroMovieCommand") as RoutedCommand;
                            if (addIntroMovieCommand != null)
                            {
                                addIntroMovieCommand.Execute(null, ctrl);
                            }
                        }

                    });
                return this._AddIntroVideocommand;
            }
        }
        public bool CanAddIntroVideo
        {
            get
            {
                return this._CanAddIntroVideo;
            }
            set
            {
                this._CanAddIntroVideo = value;
                base.OnPropertyChanged("CanAddIntroVideo");
            }
        }
        /// <summary>
        /// The getter and setter use only the ICommand field. The command is assigned from outside
        /// this class, and OnOpenProjectCompleted runs it when it has to start a new project.
        /// </summary>
        public ICommand NewMyDVDProjectCommand
        {
            get
            {
                return this._NewMyDVDProjectCommand1;
            }

            set
            {
                this._NewMyDVDProjectCommand1 = value;
            }
        }
        public bool CanNewMyDVDProjectCommand
        {
            get
            {
                return this._CanNewMyDVDProjectCommand;
            }
            set
            {
                this._CanNewMyDVDProjectCommand = value;
                base.OnPropertyChanged("CanNewMyDVDProjectCommand");
            }
        }

        /// <summary>
        /// Assigned from outside this class; the getter returns null until the setter has run.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return _HelpCommand;
            }
            set
            {
                _HelpCommand = value;
            }
        }
        
        public bool CanExecuteHelpCommand
        {
            get
            {
                return _CanExecuteHelpCommand;
            }
            set
            {
                SetProperty(ref _CanExecuteHelpCommand, value, "CanExecuteHelpCommand");
            }
        }

       
        public bool ShowActivateBlurayCommand
        {
            get
            {
                return this._ShowActivateBlurayCommand;
            }
            set
            {
                SetProperty(ref _ShowActivateBlurayCommand, value, "ShowActivateBlurayCommand");
            }
        }

        public ICommand ActivateBlurCommand
        {
            get
            {
                if (_ActivateBlurCommand == null)
                    _ActivateBlurCommand = new DelegateCommand(() =>
                    {
                        // Activation is attempted only when not already activated, using the main
                        // window's handle as owner. Only a true result hides the activate menu
                        // item. Exceptions are swallowed and leave the item as it was.
                        bool result = UtilityFunction.CFAIsBlurActivated();

                        if (result == false)
                        {
                            try
                            {
                                IntPtr hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
                                bool SuccessToActivate = UtilityFunction.ActivateBlurForProduct(hWnd, _AppController.GetStringResource("AppTitle"));
                                if (SuccessToActivate == true)
                                {
                                    this.ShowActivateBlurayCommand = false;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    });
                return _ActivateBlurCommand;
            }
        }

        public ICommand UpgradeCommand
        {
            get
            {
                if (_UpgradeCommand == null)
                    _UpgradeCommand = new DelegateCommand(() =>
                    {
                        UtilityFunction.Upgrade(UtilityFunction.GetAppWndHWnd(), _AppController.AppRootPath);
                    },()=>{ 
                        // CanExecute rereads the configuration file on each query, so editing it
                        // changes the menu state without a restart. The register command below
                        // works the same way with its own key.
                        Dictionary<String, bool> uprProps = UtilityFunction.CheckUpgradeAndRegisterAllowedFromConfiguraionFile();
                        bool bAllowed = uprProps["upgrade-allowed"];
                        return bAllowed;
                    });
                return this._UpgradeCommand;
            }
        }
        public ICommand RegisterCommand
        {
            get
            {
                if (_RegisterCommand == null)
                    _RegisterCommand = new DelegateCommand(() =>
                    {
                        UtilityFunction.Register(UtilityFunction.GetAppWndHWnd(),_AppController.AppRootPath);
                    }, () =>
                    {
                        Dictionary<String, bool> uprProps = UtilityFunction.CheckUpgradeAndRegisterAllowedFromConfiguraionFile();
                        bool bAllowed = uprProps["register-allowed"];
                        return bAllowed;
                    });
                return this._RegisterCommand;
            }
        }

        public ICommand SettingCommand
        {
            get
            {
                if (_SettingCommand == null)
                    _SettingCommand = new DelegateCommand(() =>
                    {
                        this._AppController.WindowService.ShowDialog("Setting", new SettingWindowViewModel(_AppController));
                    });
                return this._SettingCommand;
            }
        }
        public ICommand ImportThemeCommand
        {
            get
            {
                if (_ImportThemeCommand == null)
                    _ImportThemeCommand = new DelegateCommand(() =>
                    {
                        // The dialog filters on the theme extension. The chosen file's extension
                        // is then compared to it ignoring case, so "Ocean.MYTHEME" is accepted.
                        OpenFileDialog dlg = new OpenFileDialog();
                        dlg.Filter = this._AppController.GetStringResource("Theme_File_Filter_Desp") + "|*." + MY_THEME_EXTENSION;
                        dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        dlg.Multiselect = false;
                        if (dlg.ShowDialog(Application.Current.MainWindow) == true)
                        {
                            string sourceTheme = dlg.FileName;
                            string fileExtension = Path.GetExtension(sourceTheme);
                            if (String.Compare(Path.GetExtension(sourceTheme), "."+MY_THEME_EXTENSION, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                this._AppController.EnableAppWnd(false, false, true);
                                this._AppController.SetAppWindowBusyText(this._AppController.GetStringResource("Tip_Importing_Theme"));

                                // Extraction and copying run on a separate STA thread so the UI
                                // thread stays responsive while the window is disabled.
                                System.Threading.Thread threadToUpdateDVD = null;
                                System.Threading.ThreadStart proc = new System.Threading.ThreadStart(() =>
                                    {
                                        string importedThemePath = ImportTheme(dlg);
                                        // Back on the UI thread, the imported theme path is added
                                        // and the window re-enabled. On failure ImportTheme
                                        // returns an empty string, and that empty string is what
                                        // AddNewTheme receives.
                                        Application.Current.Dispatcher.Invoke(new Action(() =>
                                        {
                                            ThemeContainer.AddNewTheme(importedThemePath);
                                            _AppController.EnableAppWnd(true, true, false);
                                        }));
                                    });
                                threadToUpdateDVD = new System.Threading.Thread(proc);
                                threadToUpdateDVD.SetApartmentState(System.Threading.ApartmentState.STA);
                                threadToUpdateDVD.Start();
                            }
                        }
                    });

                return this._ImportThemeCommand;
            }
        }
        /// <summary>
        /// Returns the path of the installed theme file, or an empty string on failure. For
        /// "Ocean.MyTheme" it extracts to the temp folder's "Ocean", installs into the themes
        /// folder's "Ocean", and returns that folder's "Ocean.dmsd".
        /// </summary>
        private string ImportTheme(OpenFileDialog dlg)
        {
            //Extract zip file to temp folder
            String tempExtractPath = Path.Combine(System.IO.Path.GetTempPath(), Path.GetFileNameWithoutExtension(dlg.SafeFileName));
            // A failed extraction returns an empty string without a message.
            if (!UtilityFunction.ExtractZipToDirectory(dlg.FileName, tempExtractPath))
                return string.Empty;
            string themeFolder = Path.Combine(_CustomThemesFolder,Path.GetFileNameWithoutExtension(dlg.SafeFileName));
            // An existing theme with the same name is replaced: read-only attributes are removed
            // and the folder deleted. If the delete fails, an import-failure message is shown and
            // the import stops.
            if (Directory.Exists(themeFolder)) 
            {
                UtilityFunction.RemoveDirectoryReadonly(themeFolder);
                try
                {
                    Directory.Delete(themeFolder, recursive: true);
                }
                catch (Exception)
                {
                    MessageBox.Show(_AppController.GetStringResource("Tip_Import_Theme_Failure"));
                    return string.Empty;
                }


            }

            // The temporary extraction folder is deleted whether the export succeeded or not,
            // before the result is checked.
            bool exported = ExportThemeFolder(tempExtractPath, _CustomThemesFolder, Path.GetFileNameWithoutExtension(dlg.SafeFileName));
            UtilityFunction.RemoveDirectoryReadonly(tempExtractPath);
            Directory.Delete(tempExtractPath, true);
            if (!exported)
            {
                MessageBox.Show(_AppController.GetStringResource("Tip_Import_Theme_Failure"));
                return string.Empty;
            }
            return Path.Combine(_CustomThemesFolder,Path.GetFileNameWithoutExtension(dlg.SafeFileName),Path.GetFileNameWithoutExtension(dlg.SafeFileName) + THEME_EXTENSION);

        }

        /// <summary>
        /// Requires all six theme files named after the folder. The name comes from
        /// GetFileNameWithoutExtension, so a folder named "Ocean.v2" is checked for "Ocean.dmsd"
        /// and the other files named "Ocean".
        /// </summary>
        private static bool ValidateThemeDirectory(string themeFolder)
        {

            string themeName = Path.GetFileNameWithoutExtension(themeFolder);
            if (!File.Exists(Path.Combine(themeFolder, themeName + THEME_EXTENSION))) return false;
            if (!File.Exists(Path.Combine(themeFolder, string.Format(THEME_CHAPM_PNG_FORMAT, themeName)))) return false;

            if (!File.Exists(Path.Combine(themeFolder, string.Format(THEME_MAINM_PNG_FORMAT, themeName)))) return false;
            if (!File.Exists(Path.Combine(themeFolder, string.Format(THEME_THMBN_PNG_FORMAT, themeName)))) return false;
            if (!File.Exists(Path.Combine(themeFolder, string.Format(THEME_MAIN_BGD_FILE_FORMAT, themeName)))) return false;
            if (!File.Exists(Path.Combine(themeFolder, string.Format(THEME_CHAP_BGD_FILE_FORMAT, themeName)))) return false;


            return true;
        }

        /// <summary>
        /// Rewrites asset paths in a theme's .dmsd XML so they point into newFolder\themeName, then
        /// writes the result to targetDmsdFile. Returns false for an empty argument, a missing
        /// source file or a failed save.
        /// </summary>
        public static bool ConvertDMSDFile(string sourceDmsdFile, string targetDmsdFile, string themeName, string newFolder)
        {
            if (String.IsNullOrEmpty(sourceDmsdFile) || String.IsNullOrEmpty(targetDmsdFile))
                return false;

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external resources the XML refers to. Only
            // FileNotFoundException is caught, so other load errors, such as malformed XML or a
            // missing directory, propagate to the caller.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            try
            {
                doc.Load(sourceDmsdFile);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            //background attribute in menu
            foreach (XmlElement elem in doc.GetElementsByTagName("Menu"))
            {
                // A background containing "_main.dmsm" becomes
                // newFolder\themeName\themeName_main.dmsm, and one containing "_chap.dmsm" becomes
                // the chap file. Any other background, including none, is set to an empty string.
                string attri = elem.GetAttribute("background");
                string newThemeBkg = string.Empty;
                if (attri.Contains(string.Format(THEME_MAIN_BGD_FILE_FORMAT, "")))
                    newThemeBkg = Path.Combine(newFolder, themeName, string.Format(THEME_MAIN_BGD_FILE_FORMAT, themeName));
                else if (attri.Contains(string.Format(THEME_CHAP_BGD_FILE_FORMAT, "")))
                    newThemeBkg = Path.Combine(newFolder, themeName, string.Format(THEME_CHAP_BGD_FILE_FORMAT, themeName));

                elem.SetAttribute("background", newThemeBkg);


                //audio attribute in menu
                string audioAttri = elem.GetAttribute("audio");
                // A non-empty audio path keeps only its file name, moved under the theme's
                // Background folder: "X\song.wav" becomes newFolder\themeName\Background\song.wav.
                if (!string.IsNullOrEmpty(audioAttri))
                {
                    string newThemeAudioAttri = Path.Combine(newFolder, themeName, BACKGROUND_FOLDER,Path.GetFileName(audioAttri));
                    elem.SetAttribute("audio", newThemeAudioAttri);
                }
            }


            //alpha mask for overlay
            foreach (XmlElement elem in doc.GetElementsByTagName("Overlay"))
            {
                string alphaMaskAttr = elem.GetAttribute("alphaMask");
                // Paths that contain %CONTENT% are left unchanged. Any other alpha mask is moved
                // under the theme's Mask folder by file name.
                if (!string.IsNullOrEmpty(alphaMaskAttr) && !alphaMaskAttr.Contains("%CONTENT%"))
                {

                    string alphaMaskFileName = Path.GetFileName(alphaMaskAttr);
                    string newAlphaMaskPath = Path.Combine(newFolder, themeName, "Mask", alphaMaskFileName);
                    elem.SetAttribute("alphaMask", newAlphaMaskPath);
                }


                // A non-custom overlay source is moved under the theme's overlay folder by file
                // name.
                string sourceAttr = elem.GetAttribute("source");
                if (!string.IsNullOrEmpty(sourceAttr) && !sourceAttr.Contains("%CONTENT%"))
                {

                    string sourcePath = Path.Combine(newFolder, themeName, CUSTOM_BUTTONS_STYLE_FOLDER, Path.GetFileName(sourceAttr));
                    elem.SetAttribute("source", sourcePath);
                }

                // This reads the alphaMask value just rewritten above, but tests the folder of the
                // original value. Example: original "X\Overlays\b_mask.png" first becomes
                // ...\Mask\b_mask.png, then, because its parent folder is "Overlays" (any case),
                // ends as ...\Overlays\b_mask.png.
                string maskAttr = elem.GetAttribute("alphaMask");
                if (!string.IsNullOrEmpty(maskAttr) && !maskAttr.Contains("%CONTENT%")
                    && !string.IsNullOrEmpty(alphaMaskAttr) && String.Compare(Path.GetFileName(Path.GetDirectoryName(alphaMaskAttr)), CUSTOM_BUTTONS_STYLE_FOLDER, StringComparison.OrdinalIgnoreCase) == 0)
                {

                    string maskPath = Path.Combine(newFolder, themeName, CUSTOM_BUTTONS_STYLE_FOLDER, Path.GetFileName(maskAttr));
                    elem.SetAttribute("alphaMask", maskPath);
                }
            }

            
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            // The writer is closed on both the success and the failure path, so the target file is
            // released either way.
            var writer = System.Xml.XmlWriter.Create(targetDmsdFile, settings);
            try
            {
                doc.Save(writer);
            }
            catch (Exception)
            {
                writer.Close();
                return false;
            }

            writer.Close();
            return true;


        }

        public static bool ConvertDMSMFile(string sourceDmsmFile, string targetDmsmFile, string themeName, string newFolder)
        {
            if (String.IsNullOrEmpty(sourceDmsmFile) || String.IsNullOrEmpty(targetDmsmFile))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            try
            {
                doc.Load(sourceDmsmFile);
            }
            catch (FileNotFoundException)
            {
                return false;
            }

            foreach (XmlElement elem in doc.GetElementsByTagName("fileName"))
            {
                // Placeholder entries are kept so they still resolve to the application's own
                // content; the value is replaced through InnerXml, so it is parsed as markup.
                if (elem.InnerXml.Length > 0 && !elem.InnerXml.Contains(THEME_BGD_PLACEHOLDER_RELATIVE_PATH))
                {
                    string newBkgPath = Path.Combine(newFolder, themeName, BACKGROUND_FOLDER,Path.GetFileName(elem.InnerXml));
                    elem.InnerXml = newBkgPath;
                }
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            var writer = System.Xml.XmlWriter.Create(targetDmsmFile, settings);
            try
            {
                doc.Save(writer);
            }
            catch (Exception)
            {
                writer.Close();
                return false;
            }

            writer.Close();
            return true;


        }

        /// <summary>
        /// Builds targetThemesFolder\targetThemeName from a validated source folder, renaming files
        /// from the source theme name to the target name. Any failing step returns false and leaves
        /// the files already copied in place.
        /// </summary>
        public static bool ExportThemeFolder(string soureThemeFolder, string targetThemesFolder, string targetThemeName)
        {
            if (!ValidateThemeDirectory(soureThemeFolder)) return false;
            string newThemeFolder = Path.Combine(targetThemesFolder, targetThemeName);
            string sourceThemeName = Path.GetFileNameWithoutExtension(soureThemeFolder);
            // Any existing target folder is removed and recreated empty, so no files from an
            // earlier theme of the same name remain.
            if (Directory.Exists(newThemeFolder))
            {
                UtilityFunction.RemoveDirectoryReadonly(newThemeFolder);
                Directory.Delete(newThemeFolder, true);
            }
            Directory.CreateDirectory(newThemeFolder);



            //Copy file in theme folder
            //dmsd
            if (!ConvertDMSDFile(Path.Combine(soureThemeFolder, sourceThemeName + THEME_EXTENSION), Path.Combine(newThemeFolder, targetThemeName + THEME_EXTENSION), targetThemeName, targetThemesFolder))
            {
                return false;
            }

            // The Mask and overlay subfolders are optional. When present they are copied
            // recursively, and a failed copy stops the export.
            if (Directory.Exists(Path.Combine(soureThemeFolder, "Mask")))
            {
                if (!UtilityFunction.DirectoryCopy(Path.Combine(soureThemeFolder, "Mask"), Path.Combine(newThemeFolder, "Mask"), true))
                {
                    return false;
                }
            }

            if (Directory.Exists(Path.Combine(soureThemeFolder, CUSTOM_BUTTONS_STYLE_FOLDER)))
            {
                if (!UtilityFunction.DirectoryCopy(Path.Combine(soureThemeFolder, CUSTOM_BUTTONS_STYLE_FOLDER), Path.Combine(newThemeFolder, CUSTOM_BUTTONS_STYLE_FOLDER), true))
                {
                    return false;
                }
            }


            // Each PNG is copied under the target name, e.g. source "Ocean_chapm.png" to target
            // "Sea_chapm.png". File.Copy without overwrite cannot collide, because the folder was
            // just recreated.
            try
            {
                File.Copy(Path.Combine(soureThemeFolder, string.Format(THEME_CHAPM_PNG_FORMAT, sourceThemeName)), Path.Combine(newThemeFolder, string.Format(THEME_CHAPM_PNG_FORMAT, targetThemeName)));
            }
            catch (Exception)
            {
                return false;
            }

            //mainM.png
            try
            {
                File.Copy(Path.Combine(soureThemeFolder, string.Format(THEME_MAINM_PNG_FORMAT, sourceThemeName)), Path.Combine(newThemeFolder, string.Format(THEME_MAINM_PNG_FORMAT, targetThemeName)));
            }
            catch (Exception)
            {
                return false;
            }

            //thumb.png
            try
            {
                File.Copy(Path.Combine(soureThemeFolder, string.Format(THEME_THMBN_PNG_FORMAT, sourceThemeName)), Path.Combine(newThemeFolder, string.Format(THEME_THMBN_PNG_FORMAT, targetThemeName)));
            }
            catch (Exception)
            {
                return false;
            }

            //main.dmsm
            if(!ConvertDMSMFile(Path.Combine(soureThemeFolder, string.Format(THEME_MAIN_BGD_FILE_FORMAT, sourceThemeName)), Path.Combine(newThemeFolder, string.Format(THEME_MAIN_BGD_FILE_FORMAT, targetThemeName)), targetThemeName, targetThemesFolder))
            {
                // Both .dmsm files are required and converted in order, main first and then chap.
                return false;
            }
            //chap.dmsm
            if(!ConvertDMSMFile(Path.Combine(soureThemeFolder, string.Format(THEME_CHAP_BGD_FILE_FORMAT, sourceThemeName)), Path.Combine(newThemeFolder, string.Format(THEME_CHAP_BGD_FILE_FORMAT, targetThemeName)), targetThemeName, targetThemesFolder))
                return false;

            string bkgFolder = Path.Combine(soureThemeFolder, BACKGROUND_FOLDER);
            if (Directory.Exists(bkgFolder))
            {
                string destDirName = Path.Combine(newThemeFolder, BACKGROUND_FOLDER);
                // The Background folder is copied without recursion, and its result is ignored, so
                // a failed background copy still returns true.
                UtilityFunction.DirectoryCopy(bkgFolder, destDirName, false);
            }
            return true;
        }
        /// <summary>
        /// Returns true only when the window may close now. If a save is needed it returns false,
        /// and the application exits later from the save-completed handler.
        /// </summary>
        public bool CanExitApplication()
        {
            // Check whether to save project
            if (DVDProjectManager.Inst.IsProjectChanged)
            {
                // With auto-save on, changes are saved without asking; otherwise the user chooses,
                // and No exits without saving.
                bool needToSave = EnableAutoSave;
                if (!needToSave)
                {
                    MessageBoxResult result = MessageBox.Show(_AppController.GetStringResource("Save_Confirm"),
                                                                    "",
                                                                    MessageBoxButton.YesNo);
                    needToSave =  result == MessageBoxResult.Yes;
                }
                if (needToSave)
                {
                    // The auto-save timer is stopped so no new auto-save starts. If one is already
                    // running, a one-second poll waits for its completion handler to clear
                    // _IsAutoSaving before the final save begins.
                    StopAutoSave();
                    //don't call saveproject before the autosaving have completed
                    if (_IsAutoSaving)
                    {
                        //save the project after the autosaving is completed
                        DispatcherTimer timer = new DispatcherTimer();
                        timer.Interval = new TimeSpan(0, 0, 1);
                        timer.Tick += (s, a) =>
                        {
                            if (!_IsAutoSaving)
                            {
                                timer.Stop();
                                _ExitAfterSaveProject = true;
                                SaveProject();
                            }
                        };
                        timer.Start();
                    }
                    else
                    {
                        _ExitAfterSaveProject = true;
                        SaveProject();
                    }
                    return false;
                }

            }
            // Reached when nothing changed or the user declined to save; the controller is
            // notified and makes the final decision.
            _AppController.NotifyExitingApplication();
            return _AppController.CanExitApplication();
        }
        /// <summary>
        /// These members pass power and suspend state straight through to the controller.
        /// </summary>
        public bool IsBlockingSleep
        {
            get
            {
                return _AppController.IsBlockingSleep;
            }
        }
        public void OnSuspending()
        {
            _AppController.OnSuspending();
        }
        public void OnOperationSystemResumed()
        {
            _AppController.OnOperationSystemResumed();
        }
        public bool IsScreenSaverAllowed
        {
            get
            {
                return _AppController.IsScreenSaverAllowed;
            }
        }
        public void OnAppWndLoaded()
        {
            // The manager gets its window handle first. Then the last work page's project file
            // becomes lastSavedPath, so a plain Save after start-up writes back to it without a
            // dialog.
            DVDProjectManager.Inst.SetProxyHWND();
            DVDMakerViewModelBase vm = _AppController.ViewManager.GetViewModel(_AppController.LastWorkPageView) as DVDMakerViewModelBase;
             if (vm != null && !String.IsNullOrEmpty(vm.ProjectFileName))
             {
                this.lastSavedPath = vm.ProjectFileName;
                _AppController.LastOpenedOrSavedProject = lastSavedPath;
            }

            this._AppController.NotifyAppWndLoaded();
        }

        public void WndProc(UInt32 msg, IntPtr wParam, IntPtr lParam)
        {
            switch (msg)
            {
                // Message 0x04AA is forwarded to the controller as a menu editor mouse event with
                // its parameters unchanged.
                case 0x04AA:
                    _AppController.NotifyDVDMenuEditorMouseEvent(wParam, lParam);
                    break;
                case 0x004A: // WM_COPYDATA
                    {
                        // A file handoff that arrives while the application is busy is dropped,
                        // not queued.
                        if (_AppController.IsAppBusyNow())
                        {
                            break;
                        }
                        Win32Constants.COPYDATASTRUCT cds;
                        cds = (Win32Constants.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(Win32Constants.COPYDATASTRUCT));
                        // lpData is read as the file name. The extension test uses IndexOf, so any
                        // extension that contains ".MyDVD" in any case counts as a project file.
                        string filename = cds.lpData;
                        string extension = Path.GetExtension(filename);
                        if (extension.IndexOf(".MyDVD", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            TransferCommandLineProjectFileName = filename;
                            OpenProjectCommand.Execute(null);
                        }
                        else if (extension.IndexOf(".xml", StringComparison.OrdinalIgnoreCase) >= 0)
                        {
                            // ParseTransferNode also stores the transfer on the current work page
                            // view model, which the steps below read back as tf.
                            object obj = ParseTransferNode(filename);
                            if (obj != null)
                            {
                                DVDMakerViewModelBase dvdVM = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                                TitleTransfer tf = dvdVM.TransferVideoFromCommandLine as TitleTransfer;
                                MyDVDProjectType type = dvdVM.GetDiscTypeFromTransferString(tf.Project.DiscFormat);
                                // A transfer that asks for a new project starts one of the
                                // transfer's disc type. Otherwise an existing project it names is
                                // opened, but only if that file exists and differs from the
                                // current one.
                                if (tf.TransferToNewProject())
                                {
                                    this.NewProjectCommand.Execute(type);
                                }
                                else
                                {
                                    string transferProjectName = tf.ComposeFullProjectFileName();
                                    if (!String.IsNullOrEmpty(transferProjectName)
                                        && (transferProjectName != dvdVM.ProjectFileName)
                                        && File.Exists(transferProjectName))
                                    {
                                        TransferCommandLineProjectFileName = transferProjectName;
                                        OpenProjectCommand.Execute(null);
                                    }
                                    else
                                    {
                                        // Otherwise the title goes into the current project:
                                        // MagicDVD switches to the other work view. A matching
                                        // disc type makes sure the Advanced menu tree is visible;
                                        // a different type marks the transfer new and creates a
                                        // project of that type.
                                        if (_AppController.CurrentWorkPageView == ViewMode.MagicDVD)
                                        {
                                            dvdVM.SwitchWorkView(false, true);
                                        }
                                        if (DVDProjectManager.Inst.ProjectType == type)
                                        {
                                            AdvancedDVDMakerViewModel advDVDVM = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as AdvancedDVDMakerViewModel;
                                            if ((advDVDVM != null) && (advDVDVM.ShowMenuTreeView == false))
                                            {
                                                UserControl advDVD = _AppController.ViewManager.GetView(_AppController.CurrentWorkPageView) as UserControl;
                                                if (advDVD != null)
                                                {
                                                    // TryFindResource returns null when the resource is
                                                    // missing, so the toggle is skipped and nothing
                                                    // throws.
                                                    RoutedCommand toggleCommand = (advDVD.TryFindResource("ToggleShowmenuTreeCommand") as RoutedCommand);
                                                    if (toggleCommand != null)
                                                    {
                                                        toggleCommand.Execute(null, advDVD);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            tf.Project.IsNew = "true";
                                            this.NewProjectCommand.Execute(type);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Every other message goes to the manager's proxy handler.
                default:
                    DVDProjectManager.Inst.HandleProxyEvent(msg, wParam, lParam);
                    break;

            }

        }


        /// <summary>
        /// Set by the timer before an auto-save and cleared by the save-completed handler.
        /// CanExitApplication and the timer tick both check it so two saves never overlap.
        /// </summary>
        private bool _IsAutoSaving = false;//if the project is autosaving ,don't open/new project
        /// <summary>
        /// While true the timer keeps ticking but skips saving; StartAutoSave clears it.
        /// </summary>
        private bool _PauseAutoSave = false;

        /// <summary>
        /// A one-shot hand-off: WndProc sets it, and OpenProjectCommand uses it in place of the
        /// dialog and clears it.
        /// </summary>
        private string TransferCommandLineProjectFileName { get; set; }

        /// <summary>
        /// Saves directly to the given path. Unlike SaveProjectFile it does not disable the window
        /// or change lastSavedPath or the title.
        /// </summary>
        public void AutoSaveProject(string path)
        {
           
            DVDProjectManager.Inst.SaveProject(path);

        }

        /// <summary>
        /// Created once, on the first StartAutoSave that finds a loaded project, and then reused.
        /// </summary>
        private DispatcherTimer _AutoSaveTimer;


        public void StopAutoSave()
        {
            if (_AutoSaveTimer != null)
                _AutoSaveTimer.Stop();
           
        }
        /// <summary>
        /// Has no effect before the timer exists; afterwards it only sets the flag, and the timer
        /// keeps running.
        /// </summary>
        public void PauseAutoSave()
        {
            if (_AutoSaveTimer != null)
            {
                if (!_PauseAutoSave)
                    _PauseAutoSave = true;
            }
        }

        /// <summary>
        /// Does nothing while no project data is loaded. The timer and its handler are created only
        /// once, so repeated calls never add a second handler; each call starts the timer and
        /// clears the pause flag.
        /// </summary>
        public void StartAutoSave()
        {
            if (DVDProjectManager.Inst.ProjectDataObj == null)
                return;
            if (_AutoSaveTimer == null)
            {
                _AutoSaveTimer = new DispatcherTimer();
                _AutoSaveTimer.Interval = new TimeSpan(0, 0, 30);
                _AutoSaveTimer.Tick += (s, a) =>
                {
                    // A tick saves only when no auto-save is running, the project has changed and
                    // saving is not paused. The path is the current work page's file name.
                    if (!_IsAutoSaving && DVDProjectManager.Inst.IsProjectChanged && !_PauseAutoSave)
                    {
                        string path = (this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase).ProjectFileName;
                                _IsAutoSaving = true;
                                AutoSaveProject(path);
                        
                        
                    }

                };
            }
            _AutoSaveTimer.Start();
            if (_PauseAutoSave)
                _PauseAutoSave = false;



        }


        /// <summary>
        /// Returns true after saving synchronously when auto-save is on; false tells the caller
        /// nothing was saved.
        /// </summary>
        public bool NeedSaveProjectBeforeOpenOrNewProject()
        {
            bool result = false;
            // The auto-save timer is stopped and given 50 ms to let a save in progress finish
            // before the synchronous save. The timer is not started again here.
            if (this.EnableAutoSave)
            {
                System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Wait;

                if (_bEnableAutoSave)
                {
                    this.StopAutoSave();
                    //wait the autosaving thread completes
                    //in case that the main thread and auto save thread save the project at the same time
                    System.Threading.Thread.Sleep(50);
                }
                string path = (this._AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase).ProjectFileName;
                DVDProjectManager.Inst.SaveProjecSync(path);
                result = true;
                 System.Windows.Application.Current.MainWindow.Cursor = System.Windows.Input.Cursors.Arrow;

            }
            return result;
        }
        public void NotifyDeviceChanged(bool bDeviceArrived, char driveLetter)
        {
            _AppController.NotifyDeviceChangedEvent(bDeviceArrived, driveLetter);
        }

        /// <summary>
        /// Parse the transfer info, and store the TitleTransfer instance in the current work page view model
        /// </summary>
        /// <param name="transferFile">the xml filename of transfer</param>
        /// <returns>TitleTransfer instance</returns>
        public object ParseTransferNode(string transferFile, bool bSetResultToVM = true)
        {
            // Returns the deserialized TitleTransfer, or null if the file disappears or
            // deserialization yields null.
            object obj = null;

            // The loop runs while this is true and clears it after one successful open. File.Open
            // with only a mode asks for read-write access and no sharing, so it fails while
            // another process still holds the file.
            bool fileReady = true;

            //The transfer file may still be being written by the sending program; retry every second until it can be opened
            while (fileReady)
            {
                try
                {
                    using (FileStream fs = System.IO.File.Open(transferFile, FileMode.Open)) { fileReady = false; }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Error of reading transfer file : " + ex.Message);
                    // A missing file ends the wait with null. Any other open error sleeps one
                    // second and retries on the calling thread, which blocks the UI when WndProc
                    // calls this.
                    if (!File.Exists(transferFile))
                        return null;
                    System.Threading.Thread.Sleep(1000);
                }
            }

            TitleTransfer transfer = TransferPackageHelper.Deserialization<TitleTransfer>(transferFile);
            if (transfer != null)
            {
                // When bSetResultToVM is false, the transfer is only returned and no view model
                // changes.
                if (bSetResultToVM)
                {
                    DVDMakerViewModelBase dvdVM = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                    dvdVM.TransferVideoFromCommandLine = transfer;
                }
            }
            obj = transfer;
            return obj;
        }
    }
}
