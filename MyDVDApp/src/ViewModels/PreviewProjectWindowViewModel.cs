/*
 * Runs a live preview of the current project in a hosted preview control, plus the playback and
 * menu-navigation buttons that drive it. SetPreviewAxControl creates the control once, embeds it
 * in the given WindowsFormsHost, initializes it with the app window handle and the project data,
 * then starts the preview. A DispatcherTimer polls the control until it stops reporting that it is
 * starting, then reveals the host and hides the spinner. The commands are created lazily and
 * forward straight to _PrevCtrl, so SetPreviewAxControl must have run before any of them executes.
 * IsWindowClosed is the flag the polling loop checks to stop once the window is gone.
 */
using AxDVDPreview;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within PreviewProjectWindow.
    /// </summary>
    public class PreviewProjectWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The previewer used to preview the project.
        /// </summary>
        private AxCDSPrevCtrl _PrevCtrl;

        /// <summary>
        /// The timer to check the status of project previewer..
        /// </summary>
        private DispatcherTimer _Timer;

        #endregion

        #region Properties

        /// <summary>
        /// Starts true so the spinner shows from the first binding until the polling timer sees the
        /// preview has finished starting.
        /// </summary>
        private bool _IsSpinnerVisible = true;

        /// <summary>
        /// Set by the window when it closes; the polling tick reads it to stop the timer without
        /// touching the host or spinner.
        /// </summary>
        private bool _IsWindowClosed = false;

        /// <summary>
        /// Dark text when the intro button is usable and DarkGray when it is not, so it follows
        /// EnableIntroBtn and must be re-raised whenever that is.
        /// </summary>
        public System.Windows.Media.Brush IntroBtnForeground
        {
            get { return this.EnableIntroBtn ? new SolidColorBrush(System.Windows.Media.Color.FromRgb(67, 67, 67)) : Brushes.DarkGray; }
        }

        /// <summary>
        /// True only for a DVD project whose preview control reports an intro; AVCHD, Blu-ray and
        /// any other project type always give false.
        /// </summary>
        public bool EnableIntroBtn
        {
            get
            {
                if((DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject) ||
                    (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.BlurayProject))
                { return false; }
                else if(DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject)
                {
                    // Before the control exists, isIntro stays false, so the button reads as
                    // disabled until SetPreviewAxControl has run and re-raised this property.
                    bool isIntro = false;
                    if(_PrevCtrl != null)
                    { _PrevCtrl.IsIntro(out isIntro); }
                    return isIntro;
                }
                else
                { return false; }
            }
        }

        /// <summary>
        /// Indicate the spinner is visible or not.
        /// </summary>
        public bool IsSpinnerVisible
        {
            get
            {
                return _IsSpinnerVisible;
            }
            set
            {
                _IsSpinnerVisible = value;
                base.OnPropertyChanged("IsSpinnerVisible");
            }
        }

        /// <summary>
        /// Indicate window was closed or not.
        /// </summary>
        public bool IsWindowClosed
        {
            get
            {
                return _IsWindowClosed;
            }
            set
            {
                _IsWindowClosed = value;
                base.OnPropertyChanged("IsWindowClosed");
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public PreviewProjectWindowViewModel(IApplicationController appController) : base(appController)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates the control only on the first call and reuses it after that, but every call
        /// restarts the preview and starts a new polling timer.
        /// </summary>
        public void SetPreviewAxControl(WindowsFormsHost previewAxHost)
        {
            if (_PrevCtrl == null)
            {
                _PrevCtrl = new AxCDSPrevCtrl();
                // The host must own the control before CreateControl runs, so the control's window
                // is created inside the host.
                previewAxHost.Child = _PrevCtrl; // The System.Windows.Forms.Control this host is hosting. A Windows Form can serve as a base for a custom user control.
                _PrevCtrl.CreateControl();
                // Initialize receives the application window's native handle, converted to a
                // 32-bit integer, together with the shared project data object.
                WindowInteropHelper interopHelper = new WindowInteropHelper(_AppController.GetAppWnd());
                _PrevCtrl.Initialize(interopHelper.Handle.ToInt32(), DVDProjectManager.Inst.ProjectDataObj, null, null, null);
            }
            // Shown again on each call, because StartPreview below begins a new start-up that the
            // timer waits on.
            this.IsSpinnerVisible = true;
            _PrevCtrl.StartPreview();
            _Timer = new DispatcherTimer();
            // The TimeSpan(long) constructor takes ticks, so this interval is 100 ticks, i.e. 10
            // microseconds.
            _Timer.Interval = new TimeSpan(100);
            // Each tick asks the control whether it is still starting; the first time it answers
            // false, the host becomes visible, the spinner hides and polling stops.
            _Timer.Tick += (sender, e) =>
            {
                // Stops polling after the window has closed, so the closed host and spinner are
                // never touched.
                if(this.IsWindowClosed)
                { _Timer.Stop(); return; }
                bool _IsStartingPreview = true;
                _PrevCtrl.IsStartingPreview(out _IsStartingPreview);
                if(!_IsStartingPreview)
                {
                    previewAxHost.Visibility = Visibility.Visible;
                    this.IsSpinnerVisible = false;
                    _Timer.Stop();
                }
            };
            _Timer.Start();

            // These two depend on _PrevCtrl, which may only now exist, so bindings read during
            // window load are refreshed here.
            base.OnPropertyChanged("EnableIntroBtn");
            base.OnPropertyChanged("IntroBtnForeground");
        }

        /// <summary>
        /// Escape closes the dialog registered under the name PreviewProject through the window
        /// service.
        /// </summary>
        public void OnKeyUp(Key k)
        {
            if (k == Key.Escape)
            {
                _AppController.WindowService.CloseDialog("PreviewProject");
            }
        }
        #endregion

        #region Commands

        #region NavUpCommand
        private DelegateCommand _NavUpCommand;
        public ICommand NavUpCommand
        {
            get
            {
                if (_NavUpCommand == null)
                {
                    // Any exception the control throws is caught and dropped, so it never reaches
                    // the command's caller; the other three arrow commands do the same.
                    _NavUpCommand = new DelegateCommand(() =>
                    {
                        try
                        {
                            _PrevCtrl.OnUpArrow();
                        }
                        catch (Exception doNotCare) { }
                    });
                }
                return _NavUpCommand;
            }
        }
        #endregion

        #region NavDownCommand
        private DelegateCommand _NavDownCommand;
        public ICommand NavDownCommand
        {
            get
            {
                if (_NavDownCommand == null)
                {
                    _NavDownCommand = new DelegateCommand(() =>
                    {
                        try
                        {
                            _PrevCtrl.OnDownArrow();
                        }
                        catch (Exception doNotCare) { }
                    });
                }
                return _NavDownCommand;
            }
        }
        #endregion

        #region NavLeftCommand
        private DelegateCommand _NavLeftCommand;
        public ICommand NavLeftCommand
        {
            get
            {
                if (_NavLeftCommand == null)
                {
                    _NavLeftCommand = new DelegateCommand(() =>
                    {
                        try
                        {
                            _PrevCtrl.OnLeftArrow();
                        }
                        catch (Exception doNotCare) { }
                    });
                }
                return _NavLeftCommand;
            }
        }
        #endregion

        #region NavRightCommand
        private DelegateCommand _NavRightCommand;
        public ICommand NavRightCommand
        {
            get
            {
                if (_NavRightCommand == null)
                {
                    _NavRightCommand = new DelegateCommand(() =>
                    {
                        try
                        {
                            _PrevCtrl.OnRightArrow();
                        }
                        catch (Exception doNotCare) { }
                    });
                }
                return _NavRightCommand;
            }
        }
        #endregion

        #region ActivateCommand
        private DelegateCommand _NavActivateCommand;
        public ICommand NavActivateCommand
        {
            get
            {
                if (_NavActivateCommand == null)
                {
                    // Sends Enter to the preview, selecting the current menu button; unlike the
                    // arrow commands, exceptions here propagate to the caller.
                    _NavActivateCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.OnEnter();
                    });
                }
                return _NavActivateCommand;
            }
        }
        #endregion

        #region NavStopCommand
        private DelegateCommand _NavStopCommand;
        public ICommand NavStopCommand
        {
            get
            {
                if (_NavStopCommand == null)
                {
                    _NavStopCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.OnStopButton();
                    });
                }
                return _NavStopCommand;
            }
        }
        #endregion

        #region NavPlayCommand
        private DelegateCommand _NavPlayCommand;
        public ICommand NavPlayCommand
        {
            get
            {
                if (_NavPlayCommand == null)
                {
                    // Play and pause share one button: the control is asked whether it is playing,
                    // and a playing preview is paused while a paused or stopped one is played.
                    _NavPlayCommand = new DelegateCommand(() =>
                    {
                        bool isPlaying = false;
                        _PrevCtrl.IsPlaying(ref isPlaying);
                        if (isPlaying)
                        { _PrevCtrl.OnPauseButton(); }
                        else
                        { _PrevCtrl.OnPlayButton(); }
                    });
                }
                return _NavPlayCommand;
            }
        }
        #endregion

        #region NavRewindCommand
        private DelegateCommand _NavRewindCommand;
        public ICommand NavRewindCommand
        {
            get
            {
                if (_NavRewindCommand == null)
                {
                    _NavRewindCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.OnRewindButton();
                    });
                }
                return _NavRewindCommand;
            }
        }
        #endregion

        #region NavFastForwardCommand
        private DelegateCommand _NavFastForwardCommand;
        public ICommand NavFastForwardCommand
        {
            get
            {
                if (_NavFastForwardCommand == null)
                {
                    _NavFastForwardCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.OnFastForwardButton();
                    });
                }
                return _NavFastForwardCommand;
            }
        }
        #endregion

        #region NavPreviousCommand
        private DelegateCommand _NavPreviousCommand;
        public ICommand NavPreviousCommand
        {
            get
            {
                if (_NavPreviousCommand == null)
                {
                    // Chapter stepping is left to the control; this command and the next only
                    // forward the request.
                    _NavPreviousCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.PreviousChapter();
                    });
                }
                return _NavPreviousCommand;
            }
        }
        #endregion

        #region NavNextCommand
        private DelegateCommand _NavNextCommand;
        public ICommand NavNextCommand
        {
            get
            {
                if (_NavNextCommand == null)
                {
                    _NavNextCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.NextChapter();
                    });
                }
                return _NavNextCommand;
            }
        }
        #endregion

        #region NavGoMainMenuCommand
        private DelegateCommand _NavGoMainMenuCommand;
        public ICommand NavGoMainMenuCommand
        {
            get
            {
                if (_NavGoMainMenuCommand == null)
                {
                    _NavGoMainMenuCommand = new DelegateCommand(() =>
                    {
                        // Returns the preview to the disc menu through the control's menu-button
                        // handler.
                        _PrevCtrl.OnMenuButton();
                    });
                }
                return _NavGoMainMenuCommand;
            }
        }
        #endregion

        #region NavIntroCommand
        private DelegateCommand _NavIntroCommand; 
        public ICommand NavIntroCommand
        {
            get
            {
                if (_NavIntroCommand == null)
                {
                    // Restarts playback from the first-play item, which is the intro that
                    // EnableIntroBtn checks for.
                    _NavIntroCommand = new DelegateCommand(() =>
                    {
                        _PrevCtrl.StartFirstPlay();
                    });
                }
                return _NavIntroCommand;
            }
        }
        #endregion

        #endregion


    }
}
