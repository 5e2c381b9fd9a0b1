/*
 * WPF code-behind for a disc-authoring view that connects its view model to the child controls it
 * hosts: the progress panel, the theme selector, the disc space indicator and the media browser.
 * The constructor shares the view model's progress, completion and error data with the panel and
 * hooks up device, overflow, leave-confirmation and command-line callbacks. Picking a project type
 * rebuilds the menu style choices. A menu style change sets the project aspect ratio, reloads the
 * matching theme list and tries to keep the previously chosen theme. Routed command handlers move
 * the burning UI state back to Normal or Complete, and text box handlers manage the disc volume
 * label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Properties;
using Cyrofen.MyDVDApp.UserControls;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.ViewModels;
using Microsoft.Win32;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for MagicDVDMakerView.xaml
    /// </summary>
    public partial class MagicDVDMakerView : UserControl
    {
        readonly MagicDVDMakerViewModel _VM;

        public MagicDVDMakerView(MagicDVDMakerViewModel vm)
        {
            // The DataContext is assigned before InitializeComponent so bindings created while the
            // XAML loads already see the view model.
            this.DataContext = _VM = vm;
            InitializeComponent();
            InitProjectTypeCollection();

            this.ProgressPanel.ProgressData = _VM.ProgressData;
            this.ProgressPanel.CompleteData = _VM.CompleteData;
            this.ProgressPanel.ErrorData = _VM.ErrorData;
            // Pointing each panel data object at this view sends commands raised from the progress
            // panel to this view, where the handlers below change the burning state.
            this.ProgressPanel.CompleteData.CommandTarget = this;
            this.ProgressPanel.ProgressData.CommandTarget = this;
            this.ProgressPanel.ErrorData.CommandTarget = this;

            // This needs InitializeComponent to have run already, because the theme control and
            // its DataContext are created from the XAML.
            _VM.ThemeSelectionCtrlVM = (ThemeSelectionControlViewModel)this.ThemeSelectionCtrl.DataContext;

            _VM.ThemeSelectionCtrlVM.UEMenuStyleChanged += new Action<UEMenuStyle>(ThemeSelectionCtrlVM_UEMenuStyleChanged);

            _VM.DiscSpaceIndicatorCtrlVM = new DiscSpaceIndicatorControlViewModel(Application.Current as IApplicationController);
            // The indicator reports whether the project exceeds the disc, and that flag is copied
            // straight into IsDiscOverflow.
            _VM.DiscSpaceIndicatorCtrlVM.ProjectSizeChanged += (bool overflowSize) =>
            {
                _VM.IsDiscOverflow = overflowSize;
            };

            // Items dragged from the media browser land in the movie list control.
            this.mediaSelector.MediaBrowser.Mgr.DragDropTarget = this.DraggableMovieCtrl.MovieItems;

            (Application.Current as App).DeviceChangedEvent +=
                new EventHandler<USBDiskChangedEventArgs>(MagicDVDMakerView_DeviceChangedEvent);

            // Returns true only when the warning dialog closes with a true result; a false or null
            // result returns false.
            _VM.BeforeSwitchWorkViewDelegate += () =>
            {
                WarnWindow window = new WarnWindow()
                {
                    Owner = Application.Current.MainWindow
                };
                window.UESetMessageText(Properties.Resources.Leaving_Magic_Label);
                bool? result = window.ShowDialog();
                if (result.HasValue && result.Value)
                {
                    return true;
                }

                return false;
            };
            
            // The default folder is changed only when a project folder was passed on the command
            // line.
            _VM.SetAppLoadedForCommandLineAction(() =>
            {
                if (!string.IsNullOrEmpty(_VM.ProjectFolderFromCommandLine))
                {
                    this.mediaSelector.MediaBrowser.SetDefaultFolder(_VM.ProjectFolderFromCommandLine);
                }
            });
            
            // DVD projects get a 10-character volume label limit, but only when the installed app
            // locale ID is 1031 or 1041.
            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject 
                && (UtilityFunction.GetInstalledAppLocalID() == 1031 || UtilityFunction.GetInstalledAppLocalID() == 1041))
            {
                this.DiscVolumeLabel.MaxLength = 10;
            }
        }
        
        /// <summary>
        /// Passes the drive letter and whether the disk arrived or left to the media browser, so it
        /// can refresh its device list.
        /// </summary>
        void MagicDVDMakerView_DeviceChangedEvent(object sender, USBDiskChangedEventArgs e)
        {
            this.mediaSelector.MediaBrowser.USBDiskArrivedOrRemoved(e.USBDiskDriveLetter, e.USBDiskArrived);
        }

        /// <summary>
        /// 动态加载theme
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            // Themes are loaded only once, while the list is still null, using the current
            // project's 16:9 flag to pick the theme set.
            if (((ThemeSelectionControlViewModel)ThemeSelectionCtrl.DataContext).ThemeList == null)
            {
                var vm = (ThemeSelectionControlViewModel)ThemeSelectionCtrl.DataContext;
                vm.ThemeList = await ThemeContainer.GetAllThemesAsync(
                        (Application.Current as IApplicationController).AppRootPath,
                        this._VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"),
                        DVDProjectManager.Inst.Is16x9Project);
            }
        }

        /// <summary>
        /// Builds the project type choices as pairs of a localized label and its enum value, in the
        /// order DVD, AVCHD, Blu-ray.
        /// </summary>
        void InitProjectTypeCollection()
        {
            ObservableCollection<KeyValuePair<string, MyDVDProjectType>> list = new ObservableCollection<KeyValuePair<string, MyDVDProjectType>>();
            list.Add(new KeyValuePair<string, MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_DVD, MyDVDProjectType.DVDProject));
            list.Add(new KeyValuePair<string, MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_AVCHD, MyDVDProjectType.AVCHDProject));
            list.Add(new KeyValuePair<string, MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_Bluray, MyDVDProjectType.BlurayProject));
            this._VM.ProjectTypeList = list;
        }

        async void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Runs only when exactly one item was selected. A deselect-only change adds nothing
            // and is ignored.
            if (e.AddedItems.Count == 1)
            {
                MyDVDProjectType type = ((KeyValuePair<string, MyDVDProjectType>)e.AddedItems[0]).Value;
                ThemeSelectionControlViewModel vm = (ThemeSelectionControlViewModel)this.ThemeSelectionCtrl.DataContext;
                // A DVD offers two menu styles and defaults to 16:9. AVCHD and Blu-ray offer only
                // the HD style, which is selected at once.
                if (type == MyDVDProjectType.DVDProject)
                {
                    ObservableCollection<KeyValuePair<string, UEMenuStyle>> list = new ObservableCollection<KeyValuePair<string, UEMenuStyle>>();
                    list.Add(new KeyValuePair<string, UEMenuStyle>(Cyrofen.MyDVDApp.Properties.Resources.MenuStyle_DVD_16x9_Label, UEMenuStyle.DVD16x9));
                    list.Add(new KeyValuePair<string, UEMenuStyle>(Cyrofen.MyDVDApp.Properties.Resources.MenuStyle_DVD_4x3_Label, UEMenuStyle.DVD4x3));
                    vm.MenuStyleList = list;
                    vm.SelectedMenutStyleValue = UEMenuStyle.DVD16x9;
                }
                else if (type == MyDVDProjectType.AVCHDProject || type == MyDVDProjectType.BlurayProject)
                {
                    ObservableCollection<KeyValuePair<string, UEMenuStyle>> list = new ObservableCollection<KeyValuePair<string, UEMenuStyle>>();
                    list.Add(new KeyValuePair<string, UEMenuStyle>(Cyrofen.MyDVDApp.Properties.Resources.MenuStyle_BD_Label, UEMenuStyle.HD));
                    vm.MenuStyleList = list;
                    vm.SelectedMenutStyleValue = UEMenuStyle.HD;
                }
            }
        }

        async void ThemeSelectionCtrlVM_UEMenuStyleChanged(UEMenuStyle obj)
        {
            // The old selection is captured before the theme list is replaced, so that it can be
            // matched by key name in the new list.
            UEDVDThemeItem oldSelectedTheme = this._VM.ThemeSelectionCtrlVM.SelectedThemeItem;
            // Each style sets the project aspect ratio before loading themes. DVD 16:9 and HD both
            // use 16:9, and HD loads from the HD theme set.
            if (obj == UEMenuStyle.DVD16x9)
            {
                DVDProjectManager.Inst.ProjectAspectRatio = MyDVDAspectRatio.aspectratio_16x9;
                var vm = this._VM.ThemeSelectionCtrlVM;
                vm.ThemeList = await ThemeContainer.GetAllThemesAsync(
                        (Application.Current as IApplicationController).AppRootPath,
                        this._VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"),
                        true);
            }
            else if (obj == UEMenuStyle.DVD4x3)
            {
                DVDProjectManager.Inst.ProjectAspectRatio = MyDVDAspectRatio.aspectratio_4x3;
                var vm = this._VM.ThemeSelectionCtrlVM;
                vm.ThemeList = await ThemeContainer.GetAllThemesAsync(
                         (Application.Current as IApplicationController).AppRootPath,
                         this._VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"),
                         false);
            }
            else if (obj == UEMenuStyle.HD)
            {
                DVDProjectManager.Inst.ProjectAspectRatio = MyDVDAspectRatio.aspectratio_16x9;
                var vm = this._VM.ThemeSelectionCtrlVM;
                vm.ThemeList = await ThemeContainer.GetHDThemesAsync(
                                     (Application.Current as IApplicationController).AppRootPath,
                                     this._VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"),
                                     true);
            }

            // When nothing was selected before, the selection is left as it is.
            if (oldSelectedTheme != null)
            {
                // The second argument is false only for the 4:3 style, which matches the 16:9 flag
                // used when loading the list above.
                UEDVDThemeItem newSelectedtheme = ThemeContainer.FindThemeByThemeKeyName(oldSelectedTheme.ThemeKeyName, obj != UEMenuStyle.DVD4x3);
                if (newSelectedtheme == null)
                {
                    // Falls back to the default theme from settings, keyed by its file name
                    // without extension (for example "Themes\Classic.xml" gives "Classic"). If
                    // that also fails, the selection becomes null.
                    string defaultThemeKeyName = Path.GetFileNameWithoutExtension(Settings.Default.DefaultProjectTheme);
                    newSelectedtheme = ThemeContainer.FindThemeByThemeKeyName(defaultThemeKeyName, obj != UEMenuStyle.DVD4x3);
                }

                _VM.ThemeSelectionCtrlVM.SelectedThemeItem = newSelectedtheme;
            }
        }

        #region commands
        /// <summary>
        /// Marks the command handled so it does not route any further.
        /// </summary>
        void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Cancelling moves to the Complete state rather than Normal, so the panel shows its
        /// completion view after the burn stops.
        /// </summary>
        void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.CancelBurning();
            this._VM.BurningUIState = UIStateType.Complete;
        }

        /// <summary>
        /// Besides resetting the state, this re-enables the view. The error OK handler does the
        /// same.
        /// </summary>
        void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
            this._VM.EnableView = true;
        }

        void cmdBindingDiscLabeler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingContinue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
        }

        void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this._VM.BurningUIState = UIStateType.Normal;
            this._VM.EnableView = true;
        }

        /// <summary>
        /// The intro movie command can always run.
        /// </summary>
        void CanExecute_AddingIntroMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        void Execute_AddingIntroMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            var fileDlg = new OpenFileDialog();
            // The filter is built from two localized labels. The user can pick one video file
            // only, so FileName holds the whole selection.
            fileDlg.Filter = UtilityFunction.FileTypeOf_GetVideoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"),
                                                                                               (Application.Current as IApplicationController).GetStringResource("All_Video_File_Label"));
            fileDlg.FilterIndex = 12;
            fileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            fileDlg.Multiselect = false;
            bool? rcFileDlg = fileDlg.ShowDialog(Application.Current.MainWindow);
            // The intro video is added only when the dialog returns true. Cancel or close leaves
            // the project unchanged.
            if (rcFileDlg.HasValue && rcFileDlg.Value)
            {
                string selectedFile = fileDlg.FileName;
                DVDProjectManager.Inst.AddIntroVideo(selectedFile);
            }
        }
        #endregion
        
        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox tb = sender as TextBox;

            if (tb != null)
            {
                // Any edit resets the label text to black.
                tb.Foreground = new SolidColorBrush(Colors.Black);
            }

            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject)
            {
                // Encoding.Unicode is little-endian UTF-16, so each character takes two bytes, and
                // the odd-indexed byte is the character's high byte.
                byte[] strBytes = Encoding.Unicode.GetBytes(tb.Text);
                // Leaves early when the text is empty.
                if (strBytes.Length != tb.Text.Length * 2 || strBytes.Length == 0 || tb.Text.Length == 0)
                    return;
                int totalLen = 0;
                // Counts a character with a nonzero high byte as 2 and any other as 1, and stops
                // once the count passes 10. For "AB日" that gives 1 + 1 + 2 = 4.
                for (int i = 0; i < tb.Text.Length; i++)
                {
                    if (strBytes[i * 2 + 1] > 0)
                        totalLen += 2;
                    else
                        totalLen++;

                    if (totalLen > 10)
                    {
                        break;
                    }
                }
            }
        }

        private void TextBox_GotFocus_1(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb != null)
            {
                // If the view model still holds the default title for this project type, the box
                // is cleared on focus so the user types a fresh label.
                string DVDDefaultTitle = GetDiscVolumeDefaultText();
                if (DVDDefaultTitle == this._VM.DiscVolumeName)
                {
                    tb.Text = string.Empty;
                    e.Handled = true;
                }
            }
        }

        private void TextBox_LostFocus_1(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Picks the localized default title for the current project type. Any other type returns
        /// an empty string.
        /// </summary>
        private string GetDiscVolumeDefaultText()
        {
            string rStr = string.Empty;
            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.DVDProject:
                    rStr = Cyrofen.MyDVDApp.Properties.Resources.Default_DVD_Title;
                    break;
                case MyDVDProjectType.AVCHDProject:
                    rStr = Cyrofen.MyDVDApp.Properties.Resources.Default_AVCHD_Title;
                    break;
                case MyDVDProjectType.BlurayProject:
                    rStr = Cyrofen.MyDVDApp.Properties.Resources.Default_BD_Title;
                    break;
                default:
                    break;
            }
            return rStr;
        }
    }
}
