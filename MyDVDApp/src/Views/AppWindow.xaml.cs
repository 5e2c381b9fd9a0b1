/*
 * Hosts the main application window. The constructor builds the view-model's new-project and help
 * commands and loads the auto-save setting. It also decides whether the Blu-ray activation command
 * is shown and subscribes to the closing, closed and source-initialized events. Once the native
 * window exists, a message hook handles screen saver, power and volume-change messages and passes
 * every other message to the view-model. Routed command handlers repeat the new-project flow and
 * forward an intro-video request to the current work page. Two converters map a busy flag to
 * overlay opacity and a ViewMode to the view kept by the view manager.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;

using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.UserControls;

namespace Cyrofen.MyDVDApp.Views
{
	// AppWindow view-model initialization is done in this code-behind instead of in MVVM way
	// because Title property of the window is also used for Alt+Tab thumbnail and message boxes.
	// Instead of to be data bound to view-model, a stable property of Title in the code-behind is desirable.
	public partial class AppWindow : Window
	{
		/// <summary>
		/// The view-model is also the DataContext, and every handler and the message hook read it.
		/// </summary>
		private readonly AppWindowViewModel _VM;
		#region constructor
		public AppWindow(AppWindowViewModel vm)
		{
			// set dataContext
			DataContext = this._VM = vm;

			//no need to check whether to new in the different window
			this._VM.CanNewMyDVDProjectCommand = true;

			//init View Model
			this._VM.NewMyDVDProjectCommand = new DelegateCommand<string>(p =>
			{
				// The parameter "fromAdvanced" skips the save prompt and hides the start-up
				// dialog's close button. Any other value, including null, takes the normal path.
				bool isfromAdvanced = false;
				if ((p != null) && p == "fromAdvanced")
				{
					isfromAdvanced = true;
				}

				// The user is asked to save only when the project has changes and
				// NeedSaveProjectBeforeOpenOrNewProject returned false. Yes runs
				// SaveProjectCommand before the start-up dialog opens, and No goes on without
				// saving.
				if (DVDProjectManager.Inst.IsProjectChanged && !isfromAdvanced)
				{
					if (!this._VM.NeedSaveProjectBeforeOpenOrNewProject())
					{
						if (MessageBoxResult.Yes == MessageBox.Show((Application.Current as IApplicationController).GetStringResource("Project_AskForSave"), "", MessageBoxButton.YesNo))
							_VM.SaveProjectCommand.Execute(null);
					}
				}

				StartUpWindowViewModel Svm = new StartUpWindowViewModel(Application.Current as IApplicationController);
				Svm.ShowOpenProjectEntries = false;
				StartUpWindow StartUpContent = new StartUpWindow(Svm);
				if (isfromAdvanced)
				{
					Svm.HideCloseButton = true;
				}

				// ShowDialog returns a nullable bool, so false or null leaves the current project
				// as it is. On true, the file name and command-line flag are set on the current
				// work page's view-model before NewProjectCommand runs with the chosen project
				// type.
				if (StartUpContent.ShowDialog() == true)
				{
					App _app = Application.Current as App;
					DVDMakerViewModelBase _curVM = _app.ViewManager.GetViewModel(_app.CurrentWorkPageView) as DVDMakerViewModelBase;
					_curVM.ProjectFileName = Svm.SubWndVM.NewProjectFileFullName;
					_curVM.IsOpenProjectFromCommandLine = false;
					_VM.NewProjectCommand.Execute(Svm.MyDVDProjectType);
				}
			});

			this._VM.HelpCommand = new DelegateCommand(() =>
				{
					// The help PDF is looked up in the application root and opened through its
					// shell association. A missing file does nothing, and a failure to start shows
					// the exception message under the application title.
					string pdfPath = Path.Combine((Application.Current as App).AppRootPath, "MyDVD.pdf");
                    if(File.Exists(pdfPath))
                    {
                        try
                        {
                            Process.Start(new ProcessStartInfo(pdfPath) { UseShellExecute = true });
                        }
                        catch (Exception e)
                        {
                            string appTitle = (Application.Current as App).GetStringResource("AppTitle");
                            MessageBox.Show(e.Message, appTitle, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                    }
                });

			this.InitializeComponent();
            // The brand icon replaces the window icon only when one is provided.
            if (UECustBrandResource.Instance.WindowIconImageSource != null)
            {
                this.Icon = UECustBrandResource.Instance.WindowIconImageSource;
            }

			this.Closing += AppWindow_Closing;
			this.Closed +=new EventHandler(AppWindow_Closed);
			// A message hook needs the window handle, which exists only from SourceInitialized on.
			this.SourceInitialized += new EventHandler(AppWindow_SourceInitialized);

			// The stored value is assigned before subscribing to PropertyChanged, so loading it
			// does not start or pause auto-save through the handler.
			_VM.EnableAutoSave = Properties.Settings.Default.EnableAutoSave;
			_VM.PropertyChanged += _VM_PropertyChanged;

            // The activation command is shown only when five checks all pass: Blu-ray authoring is
            // not always enabled, the menu item is enabled, the activate module is present,
            // "bd-project" is allowed, and Blu-ray is not yet activated. Each check runs only if
            // the ones before it passed.
            bool showActivateBlurayCommand = !UtilityFunction.EnableBlurayAuthoringAlways();
            if (showActivateBlurayCommand) 
            {
                showActivateBlurayCommand &= UtilityFunction.ShowActivateBlurayMenuItem();
            }
            if (showActivateBlurayCommand)
            {
                showActivateBlurayCommand &= UtilityFunction.CFAHasActivateModule();                
            }
            // bd-project will be visible only if it is allowed
            if (showActivateBlurayCommand) 
            {
               // If "bd-project" is missing from the configuration, FirstOrDefault yields a
               // default pair whose Value is false, which hides the command.
               showActivateBlurayCommand &= UtilityFunction.CheckAllowedProjectTypesFromConfiguraionFile().FirstOrDefault(p => p.Key == "bd-project").Value;
            }
            if (showActivateBlurayCommand)
            {
                showActivateBlurayCommand &= !UtilityFunction.CFAIsBlurActivated();
            }
            _VM.ShowActivateBlurayCommand = showActivateBlurayCommand;
		}
		#endregion

		void _VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// The toggle is written into the settings, which are saved when the window closes.
			// Auto-save is started or paused at once.
			if (e.PropertyName == "EnableAutoSave")
			{
				Properties.Settings.Default.EnableAutoSave = _VM.EnableAutoSave;
				if (Properties.Settings.Default.EnableAutoSave)
					(Application.Current as IApplicationController).StartAutoSave();
				else
					(Application.Current as IApplicationController).PauseAutoSave();
			}
		}

		void AppWindow_Closed(object sender, EventArgs e)
		{
			// Any mode other than MagicDVD is stored as "advanced".
			Properties.Settings.Default.LastWorkPageView = _VM.MainViewContentMode == ViewMode.MagicDVD ? "magic" : "advanced";
			Properties.Settings.Default.Save();
            UtilityFunction.Destory_ICPU1();
            // Kill ends the process immediately, so the settings save and the cleanup call must
            // come before it.
            Process.GetCurrentProcess().Kill();
        }

		void AppWindow_Closing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled whenever the view-model reports that the application cannot
			// exit yet.
			e.Cancel = !_VM.CanExitApplication();
		}
		void AppWindow_SourceInitialized(object sender, EventArgs e)
        {
			WindowInteropHelper wih = new WindowInteropHelper(this);
			HwndSource src = HwndSource.FromHwnd(wih.Handle);
			src.AddHook(new HwndSourceHook(WndProc));
		}

		/// <summary>
		/// handled set to true stops WPF from processing the message further, and rValue becomes
		/// the message result.
		/// </summary>
		private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			const uint WM_POWERBROADCAST = 0x0218;
			const uint WM_SYSCOMMAND = 0x0112;
            const uint WM_DEVICECHANGE = 0x0219;

			int rValue = 0;
			handled = false;
			switch ((uint)msg)
			{
				case WM_SYSCOMMAND:
					// The low four bits of a system command are masked off before comparing.
					// Monitor power-off and screen saver requests are swallowed while the
					// view-model does not allow them.
					int command = wParam.ToInt32() & 0xfff0;
                    if ((command == Win32Constants.SC_MONITORPOWER || command == Win32Constants.SC_SCREENSAVE) && !_VM.IsScreenSaverAllowed)
					{
						handled = true;
					}
					break;
				case WM_POWERBROADCAST:
					int param = wParam.ToInt32();
					// A suspend query is denied while the view-model blocks sleep. Actual suspend
					// and resume notify the view-model and return 1.
					if (param == Win32Constants.PBT_APMQUERYSUSPEND)
					{
						if (_VM.IsBlockingSleep)
						{
							handled = true;
							rValue = Win32Constants.BROADCAST_QUERY_DENY;	// deny
						}
					}
					else if (param == Win32Constants.PBT_APMSUSPEND) // 4
					{
						_VM.OnSuspending();
						handled = true;
						rValue = 1;
					}
					else if (param == Win32Constants.PBT_APMRESUMESUSPEND) // 18
					{
						_VM.OnOperationSystemResumed();
						handled = true;
						rValue = 1;
					}
					break;
                case WM_DEVICECHANGE:
                    // check for disc insert or removal
                    if (((int)wParam == Win32Constants.DBT_DEVICEARRIVAL) || ((int)wParam == Win32Constants.DBT_DEVICEREMOVECOMPLETE))
                    {
                        // The common header is read first to learn the device type, and only
                        // volume broadcasts are read again as the larger volume structure.
                        Win32Constants.DEV_BROADCAST_HDR broadcastInfo = (Win32Constants.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(Win32Constants.DEV_BROADCAST_HDR));
                        if (broadcastInfo.dbch_DeviceType == Win32Constants.DBT_DEVTYP_VOLUME)
                        {
                            Win32Constants.DEV_BROADCAST_VOLUME volumeInfo = (Win32Constants.DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(lParam, typeof(Win32Constants.DEV_BROADCAST_VOLUME));
                            // Only broadcasts with no flags set are reported to the view-model.
                            if (volumeInfo.dbch_Flags == 0)
                            {
                                // Get the drive letter.
                                UInt32 mask = volumeInfo.dbch_Unitmask;
                                Byte driveFlag = Convert.ToByte('A');

                                // Bit 0 of the unit mask stands for drive A, and the loop stops at
                                // the lowest set bit. For example, a mask of 0x10 shifts four
                                // times, so driveFlag reaches 'E'. Any higher set bits are
                                // ignored.
                                for (int j = 0; j < 26; ++j)
                                {
                                    if ((mask & 0x1) == 0x1)
                                    {
                                        break;
                                    }
                                    mask >>= 1;
                                    driveFlag++;
                                }

                                char driveLetter = Convert.ToChar(driveFlag);
                                _VM.NotifyDeviceChanged((int)wParam == Win32Constants.DBT_DEVICEARRIVAL, driveLetter);
                            }
                        }
                    }

                    break;
				default:
					// All other messages go to the view-model, and handled stays false so WPF
					// processes them as well.
					_VM.WndProc((uint)msg, wParam, lParam);
					break;
			}
			return new IntPtr(rValue);
		}

		void OnAppWndLoaded(object sender, RoutedEventArgs e)
		{
			_VM.OnAppWndLoaded();
		}

		private void CanExecute_ApplicationCommands_New(object sender, CanExecuteRoutedEventArgs e)
		{
			// The routed New command is always available.
			e.CanExecute = true;
		}

		private void Execute_ApplicationCommands_New(object sender, ExecutedRoutedEventArgs e)
		{
			// These steps repeat NewMyDVDProjectCommand for the routed New command. Keep both in
			// step when changing either.
			bool isfromAdvanced = false;
			if ((e.Parameter != null) && ((string)e.Parameter == "fromAdvanced"))
			{
				isfromAdvanced = true;
			}
			
			if (DVDProjectManager.Inst.IsProjectChanged && !isfromAdvanced)
			{
				if (!this._VM.NeedSaveProjectBeforeOpenOrNewProject())
				{
					if (MessageBoxResult.Yes == MessageBox.Show((Application.Current as IApplicationController).GetStringResource("Project_AskForSave"), "", MessageBoxButton.YesNo))
						_VM.SaveProjectCommand.Execute(null);
				}
			}

			StartUpWindowViewModel Svm = new StartUpWindowViewModel(Application.Current as IApplicationController);
			Svm.ShowOpenProjectEntries = false;
			StartUpWindow StartUpContent = new StartUpWindow(Svm);
			if (isfromAdvanced)
			{
				Svm.HideCloseButton = true;
			}

			if (StartUpContent.ShowDialog() == true)
			{
				App _app = Application.Current as App;
				DVDMakerViewModelBase _curVM = _app.ViewManager.GetViewModel(_app.CurrentWorkPageView) as DVDMakerViewModelBase;
				_curVM.ProjectFileName = Svm.SubWndVM.NewProjectFileFullName;
				_curVM.IsOpenProjectFromCommandLine = false;
				_VM.NewProjectCommand.Execute(Svm.MyDVDProjectType);
			}
		}

		private void CanExecute_addIntroVideoCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			// Adding an intro video is disabled for AVCHD projects.
			bool isRBProject = (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject);
			e.CanExecute = !isRBProject;
		}

		private void Execute_addIntroVideoCommand(object sender, ExecutedRoutedEventArgs e)
		{
			App app = Application.Current as App;
			// The intro command is looked up as a resource of the current work page view and
			// executed with that view as its target.
			FrameworkElement view = app.ViewManager.GetView(app.CurrentWorkPageView) as FrameworkElement;
			if(view != null)
			{
				RoutedCommand AddingIntroMovieCommand = view.FindResource("AddingIntroMovieCommand") as RoutedCommand;
				if(AddingIntroMovieCommand != null)
				{
					AddingIntroMovieCommand.Execute(null, view);
				}
			}
		}
	}

	[ValueConversion(typeof(bool), typeof(double))]
	public sealed class ShowAppWindowPanelWithOpacityConverter : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// A busy state gives the overlay 0.28 opacity, and an idle state leaves it fully
			// transparent.
			bool isBusy = (bool)value;
			if (isBusy)
				return 0.28;
			else
				return 0.0;
		}
		public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			// The converter is one-way only.
			throw new System.NotSupportedException();
		}
	}

	[ValueConversion(typeof(ViewMode), typeof(Object))]
	public sealed class ViewModeToViewConverter : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
		{
			ViewMode viewMode = (ViewMode)value;
			IApplicationController app = Application.Current as IApplicationController;
			// The view manager supplies the view object shown for the given mode.
			Object v = app.ViewManager.GetView(viewMode);
			return v;
		}
		public Object ConvertBack(object value, Type targetType, Object parameter, CultureInfo culture)
		{
			FrameworkElement fe = value as FrameworkElement;
			if (fe != null)
			{
				// The mode is recovered from the type of the element's DataContext. Anything else
				// returns DoNothing, which leaves the bound source unchanged.
				if (fe.DataContext is AdvancedDVDMakerViewModel)
				{
					return ViewMode.AdvancedDVDMaker;
				}
				if (fe.DataContext is MagicDVDMakerViewModel)
				{
					return ViewMode.MagicDVD;
				}
			}
			return System.Windows.Data.Binding.DoNothing;
		}

	}
}
