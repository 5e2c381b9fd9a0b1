/*
 * The program's entry: lets one instance run (a second start hands its command-line file to the
 * running one by WM_COPYDATA and quits), reads the command line, shows the splash and, when asked
 * for, the startup window, then opens the app window on the last used work page. It is the
 * IApplicationController the views and view models reach through Application.Current.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Views;
using AppResources = Cyrofen.MyDVDApp.Properties.Resources;
using AppSettings = Cyrofen.MyDVDApp.Properties.Settings;

namespace Cyrofen.MyDVDApp
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, IApplicationController
    {
        /// <summary>
        /// The standard Win32 WM_COPYDATA message number, used only to pass the command-line path
        /// to the instance already running.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;

        /// <summary>
        /// SendMessage blocks until the receiving window has handled the message, so the data in
        /// the struct stays valid for the whole exchange.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref Win32Constants.COPYDATASTRUCT lParam);

        private SingleInstance _SingleInstance;
        private AppWindow _AppWnd;
        private AppWindowViewModel _AppWndVM;
        private IWindowService _WindowService;
        private IViewManager _ViewManager;
        private ViewMode _CurrentWorkPageView;

        #region Start

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Only the first argument is used; with no arguments it is an empty string, so the
            // extension and existence checks below all come out false.
            string commandLineFile = e.Args.Length > 0 ? e.Args[0] : string.Empty;

            _SingleInstance = new SingleInstance();
            if (!_SingleInstance.IsSingleInstance)
            {
                // The path is sent only when a running window was found and there is a file to
                // hand over; otherwise the second instance just quits.
                IntPtr hwndRunning = _SingleInstance.ActivateRunningInstance();
                if (hwndRunning != IntPtr.Zero && !string.IsNullOrEmpty(commandLineFile))
                {
                    Win32Constants.COPYDATASTRUCT cds = new Win32Constants.COPYDATASTRUCT();
                    cds.lpData = commandLineFile;
                    // Byte count of the UTF-16 text plus its terminating null: a 10-character path
                    // gives (10 + 1) * 2 = 22 bytes.
                    cds.cbData = (commandLineFile.Length + 1) * 2;
                    SendMessage(hwndRunning, WM_COPYDATA, IntPtr.Zero, ref cds);
                }
                // Shutdown does not stop this method, so the return keeps the second instance from
                // building any windows.
                Shutdown();
                return;
            }

            // A saved Blu-ray choice falls back to DVD, and is written back to the setting, when
            // Blu-ray projects are not enabled.
            if (LastProjectType == MyDVDProjectType.BlurayProject && !UtilityFunction.BDProjectEnabled())
                LastProjectType = MyDVDProjectType.DVDProject;

            string extension = Path.GetExtension(commandLineFile);
            bool isProjectFile = string.Equals(extension, ".MyDVD", StringComparison.OrdinalIgnoreCase) && File.Exists(commandLineFile);
            bool isTransferFile = string.Equals(extension, ".xml", StringComparison.OrdinalIgnoreCase) && File.Exists(commandLineFile);
            // A folder never matches the file checks, since File.Exists is false for a directory,
            // so the folder case is handled separately.
            bool isProjectFolder = !string.IsNullOrEmpty(commandLineFile) && Directory.Exists(commandLineFile);

            // The splash stays open through the startup dialog, so closing that dialog never
            // leaves the app with no open window.
            SplashWindow splash = new SplashWindow(new SplashWindowViewModel(this));
            splash.Show();

            string startUpProjectFile = string.Empty;
            string newProjectFile = string.Empty;
            // The startup dialog is skipped when a project or transfer file was given; a folder
            // argument does not skip it. If it is cancelled, both names stay empty.
            if (ShowProjectSelectionPage && !isProjectFile && !isTransferFile)
            {
                StartUpWindowViewModel startUpVM = new StartUpWindowViewModel(this);
                startUpVM.IsMagicProject = LastWorkPageView == ViewMode.MagicDVD;
                if (new StartUpWindow(startUpVM).ShowDialog() == true)
                {
                    if (!string.IsNullOrEmpty(startUpVM.OpenProjectFromProjectFileName))
                    {
                        startUpProjectFile = startUpVM.OpenProjectFromProjectFileName;
                    }
                    else
                    {
                        // LastWorkPageView is written here before it is read again below, so the
                        // dialog's Magic or Advanced choice decides which page opens.
                        LastWorkPageView = startUpVM.IsMagicProject ? ViewMode.MagicDVD : ViewMode.AdvancedDVDMaker;
                        newProjectFile = startUpVM.SubWndVM.NewProjectFileFullName;
                    }
                }
            }

            _WindowService = new WindowService(this);
            _ViewManager = new ViewManager(this);
            _CurrentWorkPageView = LastWorkPageView;
            _AppWndVM = new AppWindowViewModel(this);
            _AppWndVM.MainViewContentMode = _CurrentWorkPageView;
            // These handlers are added after _AppWndVM exists, since StartAutoSave uses it; they
            // are never removed.
            DVDProjectManager.Inst.NewProjectCompletedEvent += (wParam, lParam) => StartAutoSave();
            DVDProjectManager.Inst.OpenProjectCompletedEvent += (wParam, lParam) => StartAutoSave();

            // Both work-page modes are expected to map to a DVDMakerViewModelBase; the as cast
            // gives null for any other view model.
            DVDMakerViewModelBase pageVM = _ViewManager.GetViewModel(_CurrentWorkPageView) as DVDMakerViewModelBase;
            // Order of precedence: a command-line project file, then a transfer file, then the
            // project picked in the startup dialog, then a new project name, which is empty if the
            // dialog was skipped or cancelled.
            if (isProjectFile)
            {
                pageVM.ProjectFileName = commandLineFile;
                pageVM.IsOpenProjectFromCommandLine = true;
            }
            else if (isTransferFile)
            {
                _AppWndVM.ParseTransferNode(commandLineFile);
                pageVM.IsOpenProjectFromCommandLine = true;
            }
            else if (!string.IsNullOrEmpty(startUpProjectFile))
            {
                pageVM.ProjectFileName = startUpProjectFile;
                pageVM.IsOpenProjectFromCommandLine = true;
            }
            else
            {
                pageVM.ProjectFileName = newProjectFile;
            }
            // A folder argument is passed on in addition to whichever project name was chosen
            // above.
            if (isProjectFolder)
            {
                pageVM.ProjectFolderFromCommandLine = commandLineFile;
            }

            _AppWnd = new AppWindow(_AppWndVM);
            // WPF makes the first window created, the splash, the MainWindow; the app window
            // replaces it before the splash closes.
            MainWindow = _AppWnd;
            _AppWnd.Show();
            splash.Close();
        }

        #endregion

        #region Exit

        public event EventHandler AppExiting;
        public event QueryAppCanCloseEventHandler QueryAppCanClose;

        public void NotifyExitingApplication()
        {
            AppExiting?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// One args object goes to every handler in turn, so the last value of Cancel decides; with
        /// no subscribers the answer is true.
        /// </summary>
        public bool CanExitApplication()
        {
            QueryAppCanCloseEventArgs args = new QueryAppCanCloseEventArgs();
            QueryAppCanClose?.Invoke(args);
            return !args.Cancel;
        }

        public void ExitApplication()
        {
            _AppWnd.Close();
        }

        #endregion

        #region Power and session

        public event EventHandler Suspending;
        public event EventHandler OperationSystemResumed;

        /// <summary>
        /// Handlers go straight onto the static SystemEvents.SessionSwitch, which holds them until
        /// they are removed through this event.
        /// </summary>
        public event SessionSwitchEventHandler SessionSwitch
        {
            add { SystemEvents.SessionSwitch += value; }
            remove { SystemEvents.SessionSwitch -= value; }
        }

        public void OnSuspending()
        {
            Suspending?.Invoke(this, EventArgs.Empty);
        }

        public void OnOperationSystemResumed()
        {
            OperationSystemResumed?.Invoke(this, EventArgs.Empty);
        }

        public bool IsBlockingSleep { get; set; }

        /// <summary>
        /// Always the inverse of IsBlockingSleep.
        /// </summary>
        public bool IsScreenSaverAllowed
        {
            get { return !IsBlockingSleep; }
        }

        /// <summary>
        /// Exits only when asked to and only inside a remote session; otherwise it does nothing.
        /// </summary>
        public void RemoteDesktopPrompt(bool exit)
        {
            if (exit && SystemParameters.IsRemoteSession)
                ExitApplication();
        }

        #endregion

        #region Help menu

        // The program holds no address for technical support or feedback.
        public void ShowTechSupport()
        {
        }

        public void ShowFeedback()
        {
        }

        /// <summary>
        /// Both calls pass the app window handle and the program's base directory.
        /// </summary>
        public void CheckForUpdates()
        {
            UtilityFunction.Upgrade(UtilityFunction.GetAppWndHWnd(), AppRootPath);
        }

        public void RegisterApplication()
        {
            UtilityFunction.Register(UtilityFunction.GetAppWndHWnd(), AppRootPath);
        }

        #endregion

        #region Settings

        public bool DefaultProjectAspectIs16x9
        {
            // Only the exact string "16x9" reads as true; any other stored value reads as 4:3.
            get { return AppSettings.Default.DefaultProjectAspect == "16x9"; }
            set { AppSettings.Default.DefaultProjectAspect = value ? "16x9" : "4x3"; }
        }

        public string DefaultProjectTheme
        {
            get { return AppSettings.Default.DefaultProjectTheme; }
            set { AppSettings.Default.DefaultProjectTheme = value; }
        }

        public bool ShowProjectSelectionPage
        {
            get { return AppSettings.Default.ShowProjectSelectionPage; }
            set { AppSettings.Default.ShowProjectSelectionPage = value; }
        }

        public MyDVDProjectType LastProjectType
        {
            // The stored int is cast without a range check, so a number outside the enum comes
            // back as an undefined MyDVDProjectType.
            get { return (MyDVDProjectType)AppSettings.Default.LastProjectType; }
            set { AppSettings.Default.LastProjectType = (int)value; }
        }

        // AppWindow writes "magic" or "advanced"; the default is "Magic".
        public ViewMode LastWorkPageView
        {
            // Any value other than "advanced", in any case and including empty, reads as MagicDVD.
            get { return string.Equals(AppSettings.Default.LastWorkPageView, "advanced", StringComparison.OrdinalIgnoreCase) ? ViewMode.AdvancedDVDMaker : ViewMode.MagicDVD; }
            set { AppSettings.Default.LastWorkPageView = value == ViewMode.MagicDVD ? "magic" : "advanced"; }
        }

        /// <summary>
        /// The in-memory page, changed by SwitchView; unlike LastWorkPageView it is not stored in
        /// settings.
        /// </summary>
        public ViewMode CurrentWorkPageView
        {
            get { return _CurrentWorkPageView; }
        }

        public string LastOpenedOrSavedProject
        {
            get { return AppSettings.Default.LastOpenedOrSavedProject; }
            set { AppSettings.Default.LastOpenedOrSavedProject = value; }
        }

        /// <summary>
        /// The indexer throws for a name that is not a defined setting; like the setters above it
        /// changes only the in-memory settings, and nothing in this class calls Save.
        /// </summary>
        public void PutSetting(string name, object value)
        {
            AppSettings.Default[name] = value;
        }

        public object GetSetting(string name)
        {
            return AppSettings.Default[name];
        }

        #endregion

        #region Services

        public string AppRootPath
        {
            // The base directory path ends with a directory separator.
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public IWindowService WindowService
        {
            get { return _WindowService; }
        }

        public IViewManager ViewManager
        {
            get { return _ViewManager; }
        }

        public string GetStringResource(string name)
        {
            // Returns null when no resource has that name.
            return AppResources.ResourceManager.GetString(name, AppResources.Culture);
        }

        public Window GetAppWnd()
        {
            return _AppWnd;
        }

        #endregion

        #region Project and window events

        public event EventHandler OnDVDProjectChanged;
        public event ProjectEventHandler OnProjectReloaded;
        public event ProjectEventHandler OnProjectClosed;
        public event DVDMenuEditorMouseEventHandler DVDMenuEditorMouseEvent;
        public event DVDMenuTreeSelectedNodeChangedHandler OnDVDMenuTreeSelectedNodeChanged;
        public event EventHandler AppWndLoadedEvent;
        public event EventHandler<USBDiskChangedEventArgs> DeviceChangedEvent;

        public void NotifyProjectChanged()
        {
            // Each Notify method raises its event only if someone has subscribed; with none it
            // does nothing.
            OnDVDProjectChanged?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyProjectReloaded()
        {
            OnProjectReloaded?.Invoke();
        }

        public void NotifyProjectClosed()
        {
            OnProjectClosed?.Invoke();
        }

        public void NotifyDVDMenuEditorMouseEvent(IntPtr wParam, IntPtr lParam)
        {
            DVDMenuEditorMouseEvent?.Invoke(wParam, lParam);
        }

        public void NotifyDVDMenuTreeSelectedNodeChangedHandler(Models.UEDVDMenuTreeItemData selectedNode, Models.UEDVDMenuTreeItemData newTitleNode,
            Models.UEDVDMenuTreeItemData oldTitleNode, Models.UEDVDMenuTreeItemData newChapterMenuNode, bool isChapterMenuNode)
        {
            OnDVDMenuTreeSelectedNodeChanged?.Invoke(selectedNode, newTitleNode, oldTitleNode, newChapterMenuNode, isChapterMenuNode);
        }

        public void NotifyAppWndLoaded()
        {
            AppWndLoadedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void NotifyDeviceChangedEvent(bool bDeviceArrived, char driveLetter)
        {
            // A new args object is built for each call.
            USBDiskChangedEventArgs args = new USBDiskChangedEventArgs();
            args.USBDiskArrived = bDeviceArrived;
            args.USBDiskDriveLetter = driveLetter;
            DeviceChangedEvent?.Invoke(this, args);
        }

        #endregion

        #region App window

        /// <summary>
        /// Changes the view model's page and the in-memory field, but not the stored
        /// LastWorkPageView.
        /// </summary>
        public void SwitchView(ViewMode mode)
        {
            _CurrentWorkPageView = mode;
            _AppWndVM.MainViewContentMode = mode;
        }

        public void EnableAppWnd(bool enableViewContainer, bool enableMenuBar, bool displayAnimation)
        {
            _AppWndVM.IsViewContainerEnabled = enableViewContainer;
            _AppWndVM.IsMenuBarEnabled = enableMenuBar;
            _AppWndVM.IsSpinnerVisible = displayAnimation;
        }

        public bool IsAppBusyNow()
        {
            // Busy means the spinner is shown, so the displayAnimation flag passed to EnableAppWnd
            // also sets this answer.
            return _AppWndVM.IsSpinnerVisible;
        }

        /// <summary>
        /// The default empty string clears the message.
        /// </summary>
        public void SetAppWindowBusyText(string strMessageText = "")
        {
            _AppWndVM.MessageText = strMessageText;
        }

        public void SetAppWindowTitleText(string strTitleText = "")
        {
            _AppWndVM.AppTitleText = strTitleText;
        }

        // Starts or resumes the app window view model's timer, only while Auto Save is ticked; called
        // when a new or opened project completes and when a dialog that paused it closes.
        public void StartAutoSave()
        {
            // Does nothing while Auto Save is off, whereas PauseAutoSave always forwards.
            if (_AppWndVM.EnableAutoSave)
                _AppWndVM.StartAutoSave();
        }

        public void PauseAutoSave()
        {
            _AppWndVM.PauseAutoSave();
        }

        #endregion
    }
}
