/*
 * Code-behind for the advanced disc-authoring screen. It connects the view model, the burn
 * progress panel, the disc-space indicator, the media browser and the DVD menu tree, then handles
 * the screen's routed commands. Most of the file edits the menu tree. Each edit first changes the
 * project through DVDProjectManager.Inst, then rebuilds the matching UEDVDMenuTreeItemData nodes,
 * so the tree and the project stay in step. Empty "title/menu" placeholder nodes (HasBeenSetData
 * false) stand for free button slots on a menu. Most edits are wrapped in EnableAppWnd(false,
 * false, true) and EnableAppWnd(true, true, false) calls. After an edit, a node's SubMenus is
 * replaced with a fresh copy so the bound tree redraws that level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;

using Cyrofen.MyDVDApp.UserControls;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Cyrofen.MyDVDApp.UserControls.UEMediaExp;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Advanced DVD Maker View
    /// </summary>
    public partial class AdvancedDVDMakerView : UserControl
    {
        // Private Members
        private readonly AdvancedDVDMakerViewModel _VM;
        // Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vm"></param>
        public AdvancedDVDMakerView(AdvancedDVDMakerViewModel vm)
        {
            // The data context and _VM are set before InitializeComponent so the XAML bindings
            // resolve against the view model as soon as they are created. _VM must also be set
            // before the next call, which writes to it.
            this.DataContext = _VM = vm;
            InitializeComponent();
            
            // Calls the command handler directly, with no sender or arguments, so the screen opens
            // in theme mode: the theme toggle is checked, the media toggle is cleared and the
            // media selector is hidden.
            Execute_ToggleThemeCommand(null,null);

            // The progress panel shares the view model's progress, completion and error data
            // objects, so the panel shows whatever state the view model writes into them.
            ProgressPanel.ProgressData = _VM.ProgressData;
            ProgressPanel.CompleteData = _VM.CompleteData;
            ProgressPanel.ErrorData = _VM.ErrorData;

            // With this view as CommandTarget, commands raised from the panel's buttons reach this
            // view's command bindings, such as the cmdBinding*_Executed handlers further down.
            ProgressPanel.CompleteData.CommandTarget = this;
            ProgressPanel.ProgressData.CommandTarget = this;
            ProgressPanel.ErrorData.CommandTarget = this;

            // The disc-space indicator gets the running application as its IApplicationController.
            // Its ProjectSizeChanged notice is copied straight into _VM.IsDiscOverflow.
            _VM.DiscSpaceIndicatorCtrlVM = new DiscSpaceIndicatorControlViewModel(Application.Current as IApplicationController);
            _VM.DiscSpaceIndicatorCtrlVM.ProjectSizeChanged += (overflowSize) => {
                _VM.IsDiscOverflow = overflowSize;
            };

            // The media browser starts on movie files, which matches the movie toggle state.
            this.mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Movie;

            // The as-cast yields null when the selector's DataContext is some other type, and the
            // null check below then leaves the panel background as it is.
            MediaSelectionControlViewModel mediaSelectionControlViewModel = ((mediaSelector.DataContext as MediaSelectionControlViewModel));

            if (mediaSelectionControlViewModel != null)
            {
                mediaSelectionControlViewModel.ShowInformationPanelBackGround = Visibility.Hidden;
            }

            // A project folder passed on the command line becomes the browser's starting folder
            // once, and is then cleared. As a result, the app-loaded action further down applies a
            // folder only if one is set after this constructor runs.
            if (string.IsNullOrEmpty(_VM.ProjectFolderFromCommandLine)==false)
            {
                this.mediaSelector.MediaBrowser.SetDefaultFolder(_VM.ProjectFolderFromCommandLine);
                _VM.ProjectFolderFromCommandLine = string.Empty;
            }
            
            // Drags that start in the media browser target the menu tree. They arrive there with
            // the "UEMediaFormat" data format that CanAcceptDragItemOnDVDMenuTree and
            // DoAcceptDragitemOnDVDMenutree look for.
            this.mediaSelector.MediaBrowser.Mgr.DragDropTarget = this.menuTree;

            (Application.Current as App).DeviceChangedEvent += new EventHandler<Cyrofen.MyDVDApp.Interfaces.USBDiskChangedEventArgs>(AdvancedDVDMakerView_DeviceChangedEvent);
            
            // The tree calls these delegates instead of editing itself: a Verify/Can delegate
            // decides whether a drag, drop or delete is allowed, and the matching Action delegate
            // then changes both the project and the tree.
            menuTree.VerifyDragItemDelegate = new Func<UEDVDMenuTreeItemData, object, bool>(CanAcceptDragItemOnDVDMenuTree);
            menuTree.ActionOnDragItemDelegate = new Action<UEDVDMenuTreeItemData, object>(DoAcceptDragitemOnDVDMenutree);

            menuTree.VerifyDeleteItemDelegate = new Func<UEDVDMenuTreeItemData, bool>(CanDeleteItemDelegate);
            menuTree.ActionOnDeleteItemDelegate = new Action<UEDVDMenuTreeItemData>(DoOnDeleteItemDelegate);
            menuTree.ActionOnAddSubNodeItemDelegate = new Action<UEDVDMenuTreeItemData,UEDVDMenuTreeNodeType>(DoActionOnAddSubItemDelegate);
            menuTree.ActionOnRemoveNodeItemDelegate = new Action<UEDVDMenuTreeItemData>(DoActionOnRemoveNodeItemDelegate);
            menuTree.ActionOnRenameNodeItemDelegate = new Action<UEDVDMenuTreeItemData>(DoActionOnRenameNodeItemDelegate);

            menuTree.VerifyCanDragItemDelegate = new Func<UEDVDMenuTreeItemData, bool>(CanDragItemOnDVDMenuTree);

            menuTree.ActionOnEditNodeItemDelegate = new Action<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType>(DoActionOnEditNodeItemDelegate);
            // A double-click toggles between the tree and the menu editor. A single click can
            // finish a pending command-line video transfer.
            menuTree.DVDMenuTreeItemDoubleClicked += new EventHandler<UEDVDMenuTreeItemData>(menuTree_DVDMenuTreeItemDoubleClicked);

            menuTree.DVDMenuTreeItemClicked += new EventHandler<UEDVDMenuTreeItemData>(menuTree_DVDMenuTreeItemClicked);

            // Switching out of the advanced editor screen through the toolbox
            // Determine if any unsaved changes
            _VM.BeforeSwitchWorkViewDelegate += () =>
            {
                // The warning dialog is owned by the main window so it stays in front of it while
                // shown modally.
                WarnWindow ww = new WarnWindow();
                ww.Owner = Application.Current.MainWindow;
                string resString = Cyrofen.MyDVDApp.Properties.Resources.Leaving_Advanced_With_AutoSave_On_Label;

                // Picks the message variant by the main window's auto-save setting: the auto-save
                // text is the default and is swapped for the plain one when auto-save is off.
                Window mw = (Application.Current as App).GetAppWnd();
                Debug.Assert(mw != null);
                if (!(mw.DataContext as AppWindowViewModel).EnableAutoSave)
                {
                    resString = Cyrofen.MyDVDApp.Properties.Resources.Leaving_Advanced_Label;
                }
               
                ww.UESetMessageText(resString);

                bool? bRes = ww.ShowDialog();
                // Only an explicit true result returns true. A false result, or a null result from
                // a dialog closed without one, returns false.
                if (bRes == true && bRes != null)
                {
                    return true;
                }

                return false;
            };

            // Hands the ActiveX menu editor host to the view model. OnViewLoaded hands it over
            // again when the view loads.
            _VM.SetDVDMenuEditor(this.menuEditorAxHost);

            // Runs once the application has loaded with command-line input. If the pending
            // transfer targets a new project, it is cleared and added under the root menu with its
            // chapter points, and the view is disabled until the add finishes. A transfer into an
            // existing project stays pending until the user clicks a target node, which
            // menuTree_DVDMenuTreeItemClicked handles.
            _VM.SetAppLoadedForCommandLineAction(async () => 
            {
                if (string.IsNullOrEmpty(_VM.ProjectFolderFromCommandLine) == false)
                {
                    this.mediaSelector.MediaBrowser.SetDefaultFolder(_VM.ProjectFolderFromCommandLine);
                }

                if(_VM.TransferVideoFromCommandLine!=null)
                {
                    TitleTransfer title = _VM.TransferVideoFromCommandLine as TitleTransfer;
                    if (title.TransferToNewProject())
                    {
                        _VM.TransferVideoFromCommandLine = null;
                        _VM.EnableView = false;

                        UEDVDMenuTreeItemData rootMenuNode = this._VM.GetRootNode();
                        await this.AddTransferTitleWithChapterPoints(rootMenuNode, title);
                        this._VM.EnableView = true;
                    }
                }
            });

            // The 10-character limit applies only to DVD projects in the two locales the trailing
            // comment names. Other project types and locales keep whatever limit the text box
            // already has.
            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.dvd
                && (Utility.UtilityFunction.GetInstalledAppLocalID() == 1031 || Utility.UtilityFunction.GetInstalledAppLocalID() == 1041))// Only need to restrict the title in 'de-DE' and ja-jp, other languages no need.
                this.DiscVolumeLabel.MaxLength = 10;
        }

        // Event Handler
        private void AdvancedDVDMakerView_DeviceChangedEvent(object sender, USBDiskChangedEventArgs e)
        {
            // Passes the drive letter and the arrived-or-removed flag on to the media browser so
            // it can update its drive list.
            this.mediaSelector.MediaBrowser.USBDiskArrivedOrRemoved(e.USBDiskDriveLetter, e.USBDiskArrived);
        }

        /// <summary>
        /// The double-clicked node goes along as the command parameter.
        /// Execute_ToggleShowmenuTreeCommand reads e.Parameter as the node to refocus when it hides
        /// the tree.
        /// </summary>
        private void menuTree_DVDMenuTreeItemDoubleClicked(object sender, UEDVDMenuTreeItemData e)
        {
            ICommand command = FindResource("ToggleShowmenuTreeCommand") as ICommand;
            if (command != null)
            {
                command.Execute(e);
            }
        }
        
        /// <summary>
        /// Completes a pending transfer into the current project. The click must be on a submenu,
        /// the main menu or an empty placeholder, and the transfer must not be marked for a new
        /// project. The pending value is cleared before the await so a second click cannot add the
        /// same video twice.
        /// </summary>
        private async void menuTree_DVDMenuTreeItemClicked(object sender, UEDVDMenuTreeItemData e)
        {
            if(_VM.TransferVideoFromCommandLine!=null)
            {
                if(e.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu || e.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu || !e.HasBeenSetData)
                {
                    TitleTransfer title = _VM.TransferVideoFromCommandLine as TitleTransfer;
                    if (!title.TransferToNewProject())
                    {
                        _VM.TransferVideoFromCommandLine = null;
                        UEDVDMenuTreeItemData menuNode = e;
                        await this.AddTransferTitleWithChapterPoints(menuNode, title);
                    }
                }
            }
        }
        /// <summary>
        /// Runs each time the view loads. The theme list is fetched only while it is still null, so
        /// later loads reuse it.
        /// </summary>
        private async void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            // Use no blocking UI interface to fetch the thumbnails.
            _VM.SetDVDMenuEditor(this.menuEditorAxHost);

            _VM.refThemeCtrl = this.themeCtrl;
            
            if (_VM.ThemeList==null)
            {
                // Themes are looked up under the application root and the localized custom-themes
                // folder name. The project's 16:9 flag is passed along with them.
                _VM.ThemeList = await Cyrofen.MyDVDApp.Utility.General.ThemeContainer.GetAllThemesAsync(
                    (Application.Current as IApplicationController).AppRootPath, 
                    _VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"),
                    DVDProjectManager.Inst.Is16x9Project);
            }
        }

        /// <summary>
        /// Fills the project-type choice with localized labels paired to their enum values, in the
        /// order DVD, AVCHD, Blu-ray. This list replaces any earlier list on the view model.
        /// </summary>
        private void InitProjectTypeCollection()
        {
            ObservableCollection<KeyValuePair<string, MyDVDProjectType>> projCollection = new ObservableCollection<KeyValuePair<string, MyDVDProjectType>>();
            projCollection.Add(new KeyValuePair<string,MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_DVD, MyDVDProjectType.dvd));
            projCollection.Add(new KeyValuePair<string, MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_AVCHD, MyDVDProjectType.avchd));
            projCollection.Add(new KeyValuePair<string, MyDVDProjectType>(Cyrofen.MyDVDApp.Properties.Resources.Label_Of_Bluray, MyDVDProjectType.blueray));

            this._VM.ProjectTypeList = projCollection;
        }

        private void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count == 1)
            {
                MyDVDProjectType type = ((KeyValuePair<string, MyDVDProjectType>)(e.AddedItems[0])).Value;
            }
        }

        #region ScrollViewerPreviewMouseWheel
        /// <summary>
        /// One wheel event moves by one fixed step, whatever the size of e.Delta. On the zoom
        /// slider a step is 0.05 of slider value. On the menu tree it is one ScrollViewer line, and
        /// holding Shift alone turns the wheel into horizontal scrolling.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel_1(object sender, MouseWheelEventArgs e)
        {
            if (sender is Slider)
            {
                // An event already handled by an inner element is left alone, so a single notch
                // does not zoom twice.
                if (!e.Handled)
                {
                    if (e.Delta > 0)
                    {
                        // Slider coerces Value into its Minimum–Maximum range, so repeated steps
                        // stop at the ends.
                        zoomSlider.Value += 0.05;
                    }
                    else
                    {
                        zoomSlider.Value -= 0.05;
                    }
                    e.Handled = true;
                }
            }
            else if (sender is UEDVDMenuTreeCtrl)
            {
                // Scrolling works only when the tree control's direct logical parent is a
                // ScrollViewer. Otherwise the event is left unhandled and passes on.
                ScrollViewer sv = (sender as UserControl).Parent as ScrollViewer;
                if (sv != null)
                {
                    if (e.Delta > 0)
                    {
                        // The check is for equality, so Shift combined with Ctrl or Alt scrolls
                        // vertically.
                        if (Keyboard.Modifiers == ModifierKeys.Shift)
                        {
                            sv.LineLeft();
                        }
                        else
                        {
                            sv.LineUp();
                        }
                    }
                    else
                    {
                        if (Keyboard.Modifiers == ModifierKeys.Shift)
                        {
                            sv.LineRight();
                        }
                        else
                        {
                            sv.LineDown();
                        }
                    }
                    e.Handled = true;
                }
            }
        }
        #endregion

        #region Volume Panel
        /// <summary>
        /// Picks one of four icon sets from the volume value after the popup closes. 0 gives
        /// volumeicon0, values below 25 give volumeicon1, values below 50 give volumeicon2, and
        /// everything else gives volumeicon3. For example, 30 fails the first two tests and passes
        /// "&lt; 50", so it gets volumeicon2.
        /// </summary>
        private void volumePanel_Closed(object sender, EventArgs e)
        {
            string target = string.Empty;
            if (_VM.DVDVolume == 0)
            {
                target = "volumeicon0";
            }
            else if (_VM.DVDVolume < 25)
            {
                target = "volumeicon1";
            }
            else if (_VM.DVDVolume < 50)
            {
                target = "volumeicon2";
            }
            else
            {
                target = "volumeicon3";
            }

            // The two images are named parts of the button's template. If either is not found, the
            // button keeps its old icons.
            Image imgNormal = showVolumeBtn.Template.FindName("imgov_n", showVolumeBtn) as Image;
            Image imgCheck = showVolumeBtn.Template.FindName("imgov_c", showVolumeBtn) as Image;

            if (imgNormal != null && imgCheck != null)
            {
                // The normal-state image uses a relative URI and the checked-state image a pack
                // URI. Both name files in the application's /Assets/bts folder with _n and _c
                // suffixes.
                BitmapImage bitmapImage = new BitmapImage(new Uri(String.Format("/Assets/bts/{0}_n.png", target), UriKind.RelativeOrAbsolute));
                if (bitmapImage != null)
                {
                    imgNormal.Source = bitmapImage;
                }
                BitmapImage bitmapImageCheck = new BitmapImage(new Uri(String.Format("pack://application:,,,/Assets/bts/{0}_c.png", target)));
                if (bitmapImageCheck != null)
                {
                    imgCheck.Source = bitmapImageCheck;
                }

                // Re-applies the button template after the image sources change.
                showVolumeBtn.ApplyTemplate();
            }
        }
        #endregion

        /// <summary>
        /// Acts as placeholder text: if the stored volume name still equals the default title for
        /// the project type, the box is emptied when it gets focus. The test reads the view model's
        /// DiscVolumeName, not the box's current text.
        /// </summary>
        private void TextBox_GotFocus_1(object sender, RoutedEventArgs e)
        {
            TextBox tbVolume = sender as TextBox;
            if (tbVolume != null)
            {
                string volumeName = _VM.DiscVolumeName;
                string defaultText = this.GetDiscVolumeDefaultText();
                if (volumeName == defaultText)
                {
                    tbVolume.Text = string.Empty;
                    e.Handled = true;
                }
            }
        }

        private void TextBox_LostFocus_1(object sender, RoutedEventArgs e)
        {
            TextBox tbVolume = sender as TextBox;
            if (tbVolume != null)
            {
                string volumeName = _VM.DiscVolumeName;
                string defaultText = this.GetDiscVolumeDefaultText();
            }
        }

        /// <summary>
        /// Each edit resets the text color to black. For DVD projects it then measures the label's
        /// byte width, counting characters from their UTF-16 bytes.
        /// </summary>
        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox tbVolume = sender as TextBox;
            if (tbVolume != null)
            {
                tbVolume.Foreground = new SolidColorBrush(Colors.Black);
            }

            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.dvd)
            {
                // Encoding.Unicode is UTF-16 little-endian, so each char gives two bytes and the
                // length test normally fails only for empty text.
                byte[] textBytes = Encoding.Unicode.GetBytes(tbVolume.Text);
                if (textBytes.Length != tbVolume.Text.Length * 2 || textBytes.Length == 0 || tbVolume.Text.Length == 0)
                    return;

                // Byte i*2+1 is the high byte of character i. Characters below U+0100 count as 1
                // and all others as 2, and the loop stops once the count passes 10. For example,
                // "ABCDEFGHIJK" reaches 11 at its eleventh letter, and six CJK characters reach 12
                // at the sixth.
                int byteCount = 0;
                for (int i = 0; i < tbVolume.Text.Length; i++)
                {
                    if (textBytes[i * 2 + 1] > 0)
                        byteCount += 2;
                    else
                        byteCount++;

                    if (byteCount > 10)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the localized default disc title for the current project type, or an empty
        /// string for any other type.
        /// </summary>
        private string GetDiscVolumeDefaultText()
        {
            string defaultText = string.Empty;
            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.dvd:
                    defaultText = Cyrofen.MyDVDApp.Properties.Resources.Default_DVD_Title;
                    break;
                case MyDVDProjectType.avchd:
                    defaultText = Cyrofen.MyDVDApp.Properties.Resources.Default_AVCHD_Title;
                    break;
                case MyDVDProjectType.blueray:
                    defaultText = Cyrofen.MyDVDApp.Properties.Resources.Default_BD_Title;
                    break;
            }
            return defaultText;
        }
        #region Command support method

        // Command support methods
        #region ZoomSlider
        private void CanExecute_zoomOutCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Zoom, theme, media, movie, photo, music and tree toggles are always enabled. Only
            // the add-movie, background-motion and chapter commands compute their state.
            e.CanExecute = true;
        }

        private void Execute_zoomOutCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same 0.05 step as the mouse wheel on the slider.
            zoomSlider.Value -= 0.05;
        }
        #endregion
        #region ZoomInSilder
        private void CanExecute_zoomInCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_zoomInCommand(object sender, ExecutedRoutedEventArgs e)
        {
            zoomSlider.Value += 0.05;
        }
        #endregion

        #region Canvas Tool bar buttons

        private void CanExecute_ToggleThemeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Theme and media modes exclude each other: one toggle is checked, the other cleared, and
        /// the media selector is shown only in media mode.
        /// </summary>
        private void Execute_ToggleThemeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.ThemeToggleButtonChecked = true;
            _VM.MediaToggleButtonChecked = false;
            _VM.ShowMediaSelector = false;
        }

        private void CanExecute_ToggleMediaCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToggleMediaCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.ThemeToggleButtonChecked = false;
            _VM.MediaToggleButtonChecked = true;
            _VM.ShowMediaSelector = true;
        }
        private void CanExecute_ToggleMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The movie, photo and music toggles work like radio buttons. The browser's file type is
        /// assigned only when it actually changes, so re-pressing the active toggle does not reset
        /// the browser.
        /// </summary>
        private void Execute_ToggleMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.MovieToggleButtonChecked = true;
            _VM.PhotoToggleButtonChecked = false;
            _VM.MusicToggleButtonChecked = false;

            if (this.mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Movie)
            {
                this.mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Movie;
            }
        }

        private void CanExecute_TogglePhotoCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Photo mode shows image files in the browser.
        /// </summary>
        private void Execute_TogglePhotoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.MovieToggleButtonChecked = false;
            _VM.PhotoToggleButtonChecked = true;
            _VM.MusicToggleButtonChecked = false;

            if (this.mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Image)
            {
                this.mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Image;
            }

        }

        private void CanExecute_ToggleMusicCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Music mode shows audio files in the browser.
        /// </summary>
        private void Execute_ToggleMusicCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.MovieToggleButtonChecked = false;
            _VM.PhotoToggleButtonChecked = false;
            _VM.MusicToggleButtonChecked = true;

            if (this.mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Audio)
            {
                this.mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Audio;
            }
        }

        #endregion // End of Canvas Tool bar buttons

        #region DVDMenu Editor Controls
        private void CanExecute_ToggleShowmenuTreeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Hiding the tree returns the user to the menu editor. The editor is refocused on a menu
        /// chosen from a node: the command parameter, else the selected node, else the root.
        /// Showing the tree stops any dynamic motion preview and sets the editor's isEditMode to 0.
        /// </summary>
        private void Execute_ToggleShowmenuTreeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.ShowMenuTreeView = !_VM.ShowMenuTreeView;
            if (_VM.ShowMenuTreeView == false)
            {
                // Re-focus the DVD Menu Editor.
                object refocusMenuObj = null;

                UEDVDMenuTreeItemData refocusNode = e.Parameter as UEDVDMenuTreeItemData;

                // Determine the re-focus node: if null: root node; otherwise depends on the last selected node.
                // if the last selected node is the movie node; re-focus to the paren menu.
                // if the last selected node is the item/link node; re-focus the to relative link/dest menu.
                // if the last selected node is the menu node; re-focus to it self.

                if (refocusNode == null)
                {
                    refocusNode = _VM.SelectedMenuTreeNode;
                    if (refocusNode == null)
                    {
                        refocusNode = _VM.GetRootNode();
                    }
                }
                
                if (refocusNode != null)
                {
                    // A title or menu item is not a menu itself, so the editor shows its parent
                    // menu. A DSMenuNodeData of 0 means the node has no project object and gives
                    // no menu.
                    if (refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu ||
                        refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuItem)
                    {
                        UEDVDMenuTreeItemData parentNode = refocusNode.ParentNode;
                        if (parentNode != null)
                        {
                            if (parentNode.DSMenuNodeData != 0)
                                refocusMenuObj = DVDProjectManager.Inst.GetMenuFromMenuButton(parentNode.DSMenuNodeData);
                        }
                    }
                    else if (refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu ||
                        refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu ||
                        refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu ||
                        refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterSubMenu ||
                        refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                    {
                        // Any menu-like node, from main menu to limited-set menu, is opened
                        // directly by its own project data.
                        if (refocusNode.DSMenuNodeData != 0)
                            refocusMenuObj = DVDProjectManager.Inst.GetMenuFromMenuButton(refocusNode.DSMenuNodeData);
                    }
                    else if (refocusNode.DSMenuNodeType == UEDVDMenuTreeNodeType.None && refocusNode.HasBeenSetData==false)
                    {
                        // An empty placeholder opens the menu that owns the slot.
                        UEDVDMenuTreeItemData parentNode = refocusNode.ParentNode;
                        if (parentNode != null)
                        {
                            if (parentNode.DSMenuNodeData != 0)
                            {
                                refocusMenuObj = DVDProjectManager.Inst.GetMenuFromMenuButton(parentNode.DSMenuNodeData);
                            }
                        }
                    }
                    
                    if (refocusMenuObj == null)
                    {
                        // Always focus to the root menu
                        refocusMenuObj = DVDProjectManager.Inst.GetRootMenu();
                    }

                    // The editor is refreshed only for a menu with a non-zero ID. If even the root
                    // menu gives none, the editor keeps its current page and edit mode.
                    if (refocusMenuObj != null && DVDProjectManager.Inst.GetMenuIDFromMenu(refocusMenuObj) != 0)
                    {
                        _VM.RefreshDVDMenuEditor(DVDProjectManager.Inst.GetMenuIDFromMenu(refocusMenuObj));
                        // isEditMode is set to 1 while the editor is shown, and set back to 0
                        // below when the tree is shown again.
                        _VM.AxCDSMenuEditCtrl.isEditMode = 1;
                    }
                }
            }
            else
            {
                if (_VM.MakeDynamicMotion)
                {
                    _VM.MakeDynamicMotion = false;
                }
                _VM.AxCDSMenuEditCtrl.isEditMode = 0;
            }
        }

        private void CanExecute_AddingMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while a tree node is selected. The command parameter is not considered
            // here, although Execute_AddingMovieCommand prefers it.
            e.CanExecute = (_VM.SelectedMenuTreeNode == null) ? false : true;
        }

        /// <summary>
        /// Adds one video file as a title. The target node comes from a UEDVDMenuTreeItemData
        /// parameter, else from the current selection.
        /// </summary>
        private void Execute_AddingMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData menuNode = _VM.SelectedMenuTreeNode;
            if (e.Parameter != null && e.Parameter is UEDVDMenuTreeItemData)
            {
                menuNode = e.Parameter as UEDVDMenuTreeItemData;
            }

            if (menuNode != null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = Utility.UtilityFunction.FileTypeOf_GetVideoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"), (Application.Current as IApplicationController).GetStringResource("All_Video_File_Label"));
                ofd.FilterIndex = 12;
                ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                ofd.Multiselect = false;
                // Only a true dialog result continues, so Cancel or closing the dialog adds
                // nothing.
                bool? bRet = ofd.ShowDialog(Application.Current.MainWindow);
                if (bRet == true)
                {
                    string path = ofd.FileName;
                    // Video can not be assigned to the "title-item" node, but can be directly assigned to the "title-menu" node.
                    if (menuNode.HasBeenSetData)
                    {
                        // A title node that already holds a video cannot hold another title, so
                        // the title goes to the title's parent menu instead.
                        if (menuNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                        {
                            menuNode = menuNode.ParentNode;
                        }
                    }

                    if (menuNode != null)
                    {
                        try
                        {
                            // AddTitleToMenu resolves placeholders and overflow itself, and
                            // returns the new node or null.
                            AddTitleToMenu(menuNode, path);
                        }
                        catch (UETitlesReachLimitedException rex)
                        {
                            // AddTitleToMenu disables the app window first. When it throws at the
                            // title limit, its own re-enable call is skipped, so this handler
                            // shows the message and re-enables the window.
                            string resString = _VM.GetStringResourceFromApplicationController("AppTitle");
                            MessageBox.Show(rex.Message, resString, MessageBoxButton.OK, MessageBoxImage.Error);
                            (Application.Current as App).EnableAppWnd(true, true, false);
                        }
                    }
                }
            }
        }

        private void CanExecute_AddingSubmenuCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Same target resolution as adding a movie, but the new entry is a submenu with its own
        /// placeholder slots. A title-limit exception is not caught here.
        /// </summary>
        private void Execute_AddingSubmenuCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData menuNode = _VM.SelectedMenuTreeNode;
            if (e.Parameter != null && e.Parameter is UEDVDMenuTreeItemData)
            {
                menuNode = e.Parameter as UEDVDMenuTreeItemData;
            }
            if (menuNode != null)
            {
                // Video can not be assigned to the "title-item" node, but can be directly assigned to the "title-menu" node.
                if (menuNode.HasBeenSetData)
                {
                    if (menuNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                    {
                        menuNode = menuNode.ParentNode;
                    }
                }

                if (menuNode != null)
                {
                    AddSubMenuToMenu(menuNode);
                }
            }
        }

        private void CanExecute_AddingIntroMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Makes the chosen video the disc's intro and mirrors that change in the tree.
        /// </summary>
        private void Execute_AddingIntroMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Utility.UtilityFunction.FileTypeOf_GetVideoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"), (Application.Current as IApplicationController).GetStringResource("All_Video_File_Label"));
            ofd.FilterIndex = 12;
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            ofd.Multiselect = false;
            bool? bRet = ofd.ShowDialog(Application.Current.MainWindow);
            if (bRet == true)
            {
                string path = ofd.FileName;

                // The project is updated before the tree, so the node thumbnail below can be read
                // from the path the project now uses.
                DVDProjectManager.Inst.AddIntroVideo(path);

                UEDVDMenuTreeItemData introNode = _VM.GetIntroNode();
                if (introNode == null)
                {
                    // When no intro node exists yet, one is created with no parent. The current
                    // root menu becomes its only child, and it replaces everything in the
                    // top-level collection, so the intro sits above the main menu.
                    introNode = new UEDVDMenuTreeItemData(null, (Application.Current as App).GetStringResource("Intro_Video_Label"));
                    introNode.SubMenus.Add(_VM.GetRootNode());
                    introNode.DSMenuNodeType = UEDVDMenuTreeNodeType.IntroMenu;
                    _VM.DVDMenuTreeRootNode.Clear();
                    _VM.DVDMenuTreeRootNode.Add(introNode);
                }

                // The thumbnail is refreshed whether the intro node is new or reused, so picking
                // another intro video updates the picture.
                introNode.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(path);
            }
        }

        private void CanExecute_ChangeBkAudioCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Sets background audio for the current menu from a single file picked in the Music
        /// folder. Debug.WriteLine emits output only in builds with DEBUG defined.
        /// </summary>
        private void Execute_ChangeBkAudioCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Utility.UtilityFunction.FileTypeOf_GetAudioFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"), (Application.Current as IApplicationController).GetStringResource("All_Audio_File_Label"));
            ofd.FilterIndex = 3;
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            ofd.Multiselect = false;
            bool? bRet = ofd.ShowDialog(Application.Current.MainWindow);
            if (bRet == true)
            {
                string path = ofd.FileName;
                Debug.WriteLine("Selected Audio File: " + path);
                _VM.SetMenuBackgroundAudio(path);
            }
        }

        private void CanExecute_ChangeBkImageCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Sets the current menu's background picture from a single image picked in the Pictures
        /// folder.
        /// </summary>
        private void Execute_ChangeBkImageCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = Utility.UtilityFunction.FileTypeOf_GetPhotoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"));
            ofd.FilterIndex = 0;
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            ofd.Multiselect = false;
            bool? bRet = ofd.ShowDialog(Application.Current.MainWindow);
            if (bRet == true)
            {
                string path = ofd.FileName;
                Debug.WriteLine("Selected Image File: " + path);
                _VM.SetMenuBackground(path);
            }
        }

        /// <summary>
        /// Motion playback needs the menu editor visible, meaning the tree is hidden, and the
        /// editor control present.
        /// </summary>
        private void CanExecute_PlayBkMotionCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            if (!_VM.ShowMenuTreeView && _VM.AxCDSMenuEditCtrl != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        private void Execute_PlayBkMotionCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enabled when a node is available from either the command parameter or the selection.
        /// </summary>
        private void CanExecute_addingChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData nodeAdd = e.Parameter as UEDVDMenuTreeItemData;

            if ((nodeAdd == null) && (_VM.SelectedMenuTreeNode == null))
            {
                e.CanExecute = false;

            }
            else
            {
                if (nodeAdd == null)
                {
                    nodeAdd = _VM.SelectedMenuTreeNode;
                }
                if (nodeAdd != null)
                {
                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// Chapters can be added only to a title node that has a project object.
        /// AddOrEditChapterMenu receives a callback that rebuilds the title's tree branch through
        /// AddOrEditChapterNode once the project's chapter menu is updated.
        /// </summary>
        private async void Execute_addingChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData nodeAdd = e.Parameter as UEDVDMenuTreeItemData;
            if (nodeAdd == null)
            {
                nodeAdd = _VM.SelectedMenuTreeNode;
            }


            if (nodeAdd != null)
            {
                if (nodeAdd.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                {
                    if (nodeAdd.DSMenuNodeData != 0)
                    {
                        // Called after the chapter menu has been updated
                        Action acAfterUpdateChapterMenu = async () =>
                        {
                            await this.AddOrEditChapterNode(nodeAdd);
                        };

                        object resultOfMediaBrowser = DVDProjectManager.Inst.AddOrEditChapterMenu(nodeAdd.DSMenuNodeData, acAfterUpdateChapterMenu, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Same availability rule as the add-chapter command.
        /// </summary>
        private void CanExecute_editgChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData nodeEdit = e.Parameter as UEDVDMenuTreeItemData;
            if ((nodeEdit == null) && (_VM.SelectedMenuTreeNode == null))
            {
                e.CanExecute = false;

            }
            else
            {
                if (nodeEdit == null)
                {
                    nodeEdit = _VM.SelectedMenuTreeNode;
                }
                if (nodeEdit != null)
                {

                    e.CanExecute = true;
                }
                else
                {
                    e.CanExecute = false;
                }
            }
        }

        /// <summary>
        /// Editing starts from a chapter-menu node. The callback rebuilds from its parent, because
        /// AddOrEditChapterNode expects the title node that owns the chapter menu.
        /// </summary>
        private async void Execute_editgChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {

            UEDVDMenuTreeItemData nodeEdit = e.Parameter as UEDVDMenuTreeItemData;

            if (nodeEdit == null)
            {
                nodeEdit = _VM.SelectedMenuTreeNode;
            }
            if (nodeEdit != null)
            {
                if (nodeEdit.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu)
                {
                    if (nodeEdit.DSMenuNodeData != 0)
                    {
                        // Called after the chapter menu has been updated
                        Action acAfterUpdateChapterMenu = async () =>
                        {
                            await this.AddOrEditChapterNode(nodeEdit.ParentNode);
                        };

                        object resultOfMediaBrowser = DVDProjectManager.Inst.AddOrEditChapterMenu(nodeEdit.DSMenuNodeData, acAfterUpdateChapterMenu, null, null);
                    }
                }
            }
        }
        #endregion // End of DVDMenu Editor Controls

        private void CanExecute_addOperationCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the "addOperation" context menu under the button that raised the command. Any
        /// other source does nothing.
        /// </summary>
        private void Execute_addOperationCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.OriginalSource is Button)
            {
                ContextMenu operationMenu = this.FindResource("addOperation") as ContextMenu;
                if (operationMenu != null)
                {
                    operationMenu.PlacementTarget = e.OriginalSource as Button;
                    operationMenu.IsOpen = true;
                }
            }
        }

        private void CanExecute_showVolumeControlCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the volume popup. Closing it runs volumePanel_Closed, which updates the volume
        /// button icon.
        /// </summary>
        private void Execute_showVolumeControlCommand(object sender, ExecutedRoutedEventArgs e)
        {
            volumePanel.IsOpen = true;
        }

        /// <summary>
        /// Home themes restyle the whole project. The other kinds restyle only the selected menu
        /// node, and only when the node type fits the theme kind. Choosing the theme a node or
        /// project already uses does nothing.
        /// </summary>
        private async void UEMyDVDThemeCtrl_UEDVDThemeChanged_1(object sender, UEDVDThemeItemSelectionChangedArge e)
        {

            if (e.SelectedThemeItemKind == UEDVDThemeItemKind.HomeTheme)
            {
                // Apply the DVD theme to the DVD project.
                string themePath = e.ThemeItem.ThemeStyleName;
                if (DVDProjectManager.Inst.ProjectDefaultThemeItem.ThemeStyleName != themePath)
                {
                    // While the menu editor is visible, the theme change runs inside a handler
                    // passed to ShowFakePic instead of running straight away. With the tree
                    // visible it runs at once.
                    if (_VM.ShowMenuTreeView == false)
                    {
                        EventHandler themeEH = (sender1, e1) =>
                        {
                            (Application.Current as App).EnableAppWnd(false, false, true);
                            _VM.ChangeDVDTheme(DVDProjectManager.Inst.ProjectDataObj, themePath);
                        };
                        _VM.ShowFakePic(true, true, themeEH);
                    }
                    else
                    {
                        (Application.Current as App).EnableAppWnd(false, false, true);
                        _VM.ChangeDVDTheme(DVDProjectManager.Inst.ProjectDataObj, themePath);
                    }
                }
            }
            else
            {
                if (_VM.SelectedMenuTreeNode != null)
                {
                    if (e.SelectedThemeItemKind == UEDVDThemeItemKind.MenuThemeOrIntroMenuTheme)
                    {
                        // Menu themes apply to submenus, limited-set menus and the main menu.
                        // Chapter themes apply to chapter menus and chapter submenus.
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu ||
                            _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles ||
                            _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);
                                // The node's thumbnail and theme path are updated before the
                                // project call, so the tree already shows the new theme.
                                _VM.CurrentAppliedTheme = e.ThemeItem;
                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.MainMenuThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;

                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj, _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                    // Only Chapter Menu
                    else if (e.SelectedThemeItemKind == UEDVDThemeItemKind.ChapterMenuTheme)
                    {
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu ||
                            _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterSubMenu)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true); 

                                // Chapter menus take the theme's chapter thumbnail instead of its
                                // main-menu thumbnail.
                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.ChapterThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;
                                _VM.CurrentAppliedTheme = e.ThemeItem;

                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj, _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Keeps the view model's selection in step with the tree. Any value that is not a menu
        /// tree node becomes null.
        /// </summary>
        private void UEDVDMenuTreeCtrl_SelectedDVDMenuTreeItemChanged_1(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            _VM.SelectedMenuTreeNode = e.NewValue as UEDVDMenuTreeItemData;
        }

        #endregion
        #region Command binding executions
        /// <summary>
        /// Marks the activate command handled so it goes no further up the element tree.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Cancels the burn first, then moves the burn UI to its Cancel state.
        /// </summary>
        private void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.CancelBurning();
            _VM.BurningUIState = UIStateType.Cancel;
        }
        /// <summary>
        /// Done and error-OK both hide the burn UI through the view model.
        /// </summary>
        private void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.OnBurningUIHidden();
        }
        /// <summary>
        /// The labeler, continue, cancel, error-explain, retry and error-cancel commands all move
        /// the burn UI to the LabelDisc state.
        /// </summary>
        private void cmdBindingDiscLabeler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }
        private void cmdBindingContinue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }

        private void cmdBindingCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }
        private void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }
        private void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }
        private void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.LabelDisc;
        }
        private void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.OnBurningUIHidden();
        }
        #endregion
        #region Tree source operat methods
        // Methods
        private bool IsTargetNodeInSubNodes(UEDVDMenuTreeItemData tarItem, UEDVDMenuTreeItemData srcItem)
        {
            // Returns true when tarItem is srcItem or any node below it, searched depth-first. A
            // drop uses this to refuse moving a node into its own subtree. For example, with
            // srcItem Sub1 holding Sub2, a target of Sub2 returns true.
            bool bRet = false;

            if (tarItem != null && srcItem != null)
            {
                bRet = tarItem == srcItem;
            }
            if (bRet == true)
            {
                return bRet;
            }
            else
            {
                if (srcItem.SubMenus.Count > 0)
                {
                    foreach (UEDVDMenuTreeItemData node in srcItem.SubMenus)
                    {
                        if (IsTargetNodeInSubNodes(tarItem, node) == true)
                        {
                            return true;
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Only submenus and title nodes can be dragged, and not while their title is being edited.
        /// </summary>
        private bool CanDragItemOnDVDMenuTree(UEDVDMenuTreeItemData item)
        {
            bool bRet = false;

            if (item != null)
            {
                if (item.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu 
                    || item.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                {
                    bRet = true;

                    if (item.EditNodeTitleMode == true)
                    {
                        bRet = false;
                    }                        
                }
            }

            return bRet;
        }

        /// <summary>
        /// Decides whether a drop is allowed. Files from the media browser or Explorer may land on
        /// menus, placeholders or the intro node, and only the first file's type is checked. A
        /// dragged tree node must be a title or submenu and may land on a menu or placeholder.
        /// </summary>
        private bool CanAcceptDragItemOnDVDMenuTree(UEDVDMenuTreeItemData tarItem, object srcItem)
        {
            bool bRet = false;

            DragEventArgs srcData = srcItem as DragEventArgs;

            if (tarItem != null && srcData != null)
            {
                string[] strFormats = srcData.Data.GetFormats();
                if (!string.IsNullOrEmpty(strFormats.FirstOrDefault(str => str == "UEMediaFormat")) ||//drag from the Media Browser.
                    !string.IsNullOrEmpty(strFormats.FirstOrDefault(str => str == "FileDrop"))) //drag file from explorer.
                {
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroMenu)
                    {
                        // Media-browser data is read first. Explorer's FileDrop data is a string
                        // array, which also fits IList<string>.
                        IList<string> fileNames = srcData.Data.GetData("UEMediaFormat") as IList<string>;
                        if (fileNames == null)
                        {
                            fileNames = srcData.Data.GetData("FileDrop") as IList<string>;
                        }

                        if (fileNames != null && fileNames.Count > 0)
                        {
                            // The drop is allowed when the first file is a video, even if later
                            // files in a multi-file drop are not.
                            bRet = Utility.UtilityFunction.isVideoFile(fileNames[0]);
                            if (bRet == true && tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                            {
                                bRet = true;
                            }
                        }
                    }
                }
                else if(!string.IsNullOrEmpty(strFormats.FirstOrDefault(str => str == "UEDVDTreeViewItemData")))
                {
                    //from dvd menu tree ctrl
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                    {
                        UEDVDMenuTreeItemData srcNode = srcData.Data.GetData("UEDVDTreeViewItemData") as UEDVDMenuTreeItemData;
                        // A node with no parent, such as the root, can never be moved.
                        if (srcNode != null && srcNode.ParentNode != null && (srcNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu
                            || srcNode.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu))
                        {
                            // Refuses two moves: onto an empty slot of the node's own menu, and
                            // onto the menu that already holds it. For example, dragging a title
                            // out of MainMenu into a sibling submenu passes, because that target's
                            // type is not None and it is not the title's parent.
                            if ((srcNode.ParentNode != tarItem.ParentNode || tarItem.DSMenuNodeType != UEDVDMenuTreeNodeType.None)
                                && srcNode.ParentNode != tarItem)
                            {
                                // srcNode should not be in the sub-node of the target item
                                if (IsTargetNodeInSubNodes(tarItem, srcNode) == false)
                                {
                                    bRet = true;
                                }
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Carries out a drop that CanAcceptDragItemOnDVDMenuTree allowed. Files are added as
        /// titles or as the intro, and tree nodes are moved through
        /// RefreshProjectDataForDragTreeNode.
        /// </summary>
        private void DoAcceptDragitemOnDVDMenutree(UEDVDMenuTreeItemData tarItem, object srcItem)
        {
            DragEventArgs srcData = srcItem as DragEventArgs;

            if (tarItem != null && srcData != null)
            {
                string[] strFormats = srcData.Data.GetFormats();
                if (!string.IsNullOrEmpty((string)strFormats.FirstOrDefault(str => str == "UEMediaFormat")) ||//drag from the Media Browser.
                    !string.IsNullOrEmpty((string)strFormats.FirstOrDefault(str => str == "FileDrop"))) //drag file from explorer.
                {
                    IList<string> fileNames = srcData.Data.GetData("UEMediaFormat") as IList<string>;
                    if (fileNames == null)
                    {
                        fileNames = srcData.Data.GetData("FileDrop") as IList<string>;
                    }

                    if (fileNames != null && fileNames.Count > 0)
                    {
                        // A title target is changed only in the tree: its title becomes the file
                        // path and its thumbnail is read from the file.
                        if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                        {
                            if (UtilityFunction.isVideoFile(fileNames[0]))
                            {
                                tarItem.NodeTitle = fileNames[0];
                                tarItem.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(fileNames[0]);
                            }
                        }
                        else if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu ||
                                 tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu ||
                                 tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles ||
                                 tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                        {
                            try
                            {
                                // A single file goes through AddTitleToMenu, which resolves
                                // placeholders by itself. For several files the loop below needs a
                                // real menu, so a placeholder target is replaced by its parent.
                                if (fileNames.Count == 1)
                                {
                                    AddTitleToMenu(tarItem, fileNames[0]);
                                }
                                else
                                {
                                    UEDVDMenuTreeItemData menuNodeItem = null;
                                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                                    {
                                        menuNodeItem = tarItem.ParentNode;
                                    }
                                    else
                                    {
                                        menuNodeItem = tarItem;
                                    }

                                    if (menuNodeItem != null)
                                    {
                                        // Files are added in drop order. If the title limit is hit
                                        // partway, the exception ends the loop and the files added
                                        // before it remain.
                                        foreach (string filePath in fileNames)
                                        {
                                            AddTitleToMenu(menuNodeItem, filePath);
                                        }
                                    }
                                }                                     
                            }
                            catch (UETitlesReachLimitedException rex)
                            {
                                string resString = _VM.GetStringResourceFromApplicationController("AppTitle");
                                MessageBox.Show(rex.Message, resString, MessageBoxButton.OK, MessageBoxImage.Error);
                                (Application.Current as App).EnableAppWnd(true, true, false);
                            }
                        }
                        else if(tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroMenu)
                        {
                            // Same intro handling as the intro-movie command, using the first
                            // dropped file.
                            DVDProjectManager.Inst.AddIntroVideo(fileNames[0]);

                            UEDVDMenuTreeItemData introNode = _VM.GetIntroNode();
                            if (introNode == null)
                            {
                                introNode = new UEDVDMenuTreeItemData(null, (Application.Current as App).GetStringResource("Intro_Video_Label"));
                                introNode.SubMenus.Add(_VM.GetRootNode());
                                introNode.DSMenuNodeType = UEDVDMenuTreeNodeType.IntroMenu;
                                _VM.DVDMenuTreeRootNode.Clear();
                                _VM.DVDMenuTreeRootNode.Add(introNode);
                            }

                            introNode.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(fileNames[0]);
                        }
                    }
                }
                else if(!string.IsNullOrEmpty((string)strFormats.FirstOrDefault(str => str== "UEDVDTreeViewItemData")))
                {
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.None
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                    {
                        UEDVDMenuTreeItemData srcNode = srcData.Data.GetData("UEDVDTreeViewItemData") as UEDVDMenuTreeItemData;
                        // Only nodes that have a parent are moved, matching the drag check.
                        if (srcNode != null && srcNode.ParentNode != null)
                        {
                            RefreshProjectDataForDragTreeNode(tarItem, srcNode);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user to confirm deleting a title or a submenu. Any other node type, and any
        /// node without a parent such as the root, cannot be deleted this way and returns false
        /// without asking.
        /// </summary>
        private bool CanDeleteItemDelegate(UEDVDMenuTreeItemData tarItem)
        {
            bool bRet = false;

            if (tarItem != null && tarItem.ParentNode != null)
            {
                bool bUserRes = false;
                string strTitle = (Application.Current as App).GetStringResource("AppTitle");
                string strQ;
                if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                {
                    // Ask user to confirm
                    strQ = (Application.Current as App).GetStringResource("Remove_Title_Confirm_Label");
                    if (MessageBox.Show(Application.Current.MainWindow, strQ, strTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        bUserRes = true;
                    }
                }
                else if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu)
                {
                    strQ = (Application.Current as App).GetStringResource("Remove_Menu_Confirm_Label");
                    if (MessageBox.Show(Application.Current.MainWindow, strQ, strTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        bUserRes = true;
                    }
                }
                bRet = bUserRes;
            }

            return bRet;
        }

        /// <summary>
        /// The node leaves the tree first, then its button leaves the project, which is keyed by
        /// the parent's and the node's project data.
        /// </summary>
        private void DoOnDeleteItemDelegate(UEDVDMenuTreeItemData tarItem)
        {
            if (tarItem != null && tarItem.ParentNode != null)
            {
                tarItem.ParentNode.SubMenus.Remove(tarItem);

                // delete the object in DS
                DVDProjectManager.Inst.RemoveButtonFromProject(tarItem.ParentNode.DSMenuNodeData, tarItem.DSMenuNodeData, true);
                //give the signal that the sub tree has been changed.
                ObservableCollection<UEDVDMenuTreeItemData> oc = tarItem.ParentNode.SubMenus;
                // oc is the parent's own collection, already without the node, so oc.Count is how
                // many children remain. If none remain and a grandparent exists, the grandparent's
                // collection is replaced instead. Otherwise the whole tree is rebuilt.
                tarItem.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(oc);

                if (oc.Count == 0 && tarItem.ParentNode.ParentNode != null)
                {
                    ObservableCollection<UEDVDMenuTreeItemData> oc1 = tarItem.ParentNode.ParentNode.SubMenus;
                    tarItem.ParentNode.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(oc1);
                }
                else
                {
                    NotifyTreeNodeChanged();
                }
            }
        }

        /// <summary>
        /// True while the menu has fewer titles and submenus than its button limit. For example,
        /// with a limit of 6, a count of 5 allows one more and a count of 6 does not.
        /// </summary>
        private bool VerifyTheChildrenLimitationOnTheMenu(UEDVDMenuTreeItemData menu)
        {
            bool bRet = false;
            // If there is less title in a movie item, allow add.
            int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(menu.DSMenuNodeData);
            int curCount = DVDProjectManager.Inst.GetTitleAndSubmenuCountOnMenu(menu.DSMenuNodeData);
            if (curCount < maxCount)
            {
                bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// Only a chapter-menu edit is supported. It runs the "editgChapterCommand" resource with
        /// the node as parameter. TryFindResource returns null for a missing resource, and the
        /// command is then skipped.
        /// </summary>
        private void DoActionOnEditNodeItemDelegate(UEDVDMenuTreeItemData node, UEDVDMenuTreeNodeType actionType)
        {

            if (actionType == UEDVDMenuTreeNodeType.ChapterMenu)
            {
                ICommand command = this.TryFindResource("editgChapterCommand") as ICommand;

                if (command != null)
                {
                    command.Execute(node);
                }
            }
        }
        /// <summary>
        /// Maps the requested child type to a command: a title runs AddingMovieCommand, a submenu
        /// runs AddingSubmenuCommand and a chapter menu runs addingChapterCommand. Each gets the
        /// node as parameter.
        /// </summary>
        private void DoActionOnAddSubItemDelegate(UEDVDMenuTreeItemData node, UEDVDMenuTreeNodeType actionType)
        {
            if(actionType == UEDVDMenuTreeNodeType.TitleMenu)
            {
                ICommand command = this.TryFindResource("AddingMovieCommand") as ICommand;
                if (command != null)
                {
                    command.Execute(node);
                }
            }
            else if(actionType == UEDVDMenuTreeNodeType.SubMenu)
            {
                ICommand command = this.TryFindResource("AddingSubmenuCommand") as ICommand;
                if(command!=null)
                {
                    command.Execute(node);
                }
            }
            else if(actionType == UEDVDMenuTreeNodeType.ChapterMenu)
            {
                ICommand command = this.TryFindResource("addingChapterCommand") as ICommand;

                if(command!=null)
                {
                    command.Execute(node);
                }
            }
        }

        /// <summary>
        /// Dispatches removal by node type with the app window disabled, then re-enables it. Types
        /// not listed are left unchanged.
        /// </summary>
        private void DoActionOnRemoveNodeItemDelegate(UEDVDMenuTreeItemData node)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
            {
                NodeOP_RemoveTitleNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChaptersProxyCollection)
            {
                // remove the chapter menu of the title, then the title itself
                int titleID = DVDProjectManager.Inst.GetChapterMenuLinkedTitleID(node.DSMenuNodeData);
                // A title that has chapters first loses its chapter menu in the project. It is
                // then retyped as a plain title so NodeOP_RemoveTitleNodeFromTree accepts it
                // instead of throwing.
                DVDProjectManager.Inst.DeleteChapterMenu(node.DSMenuNodeData);

                node.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleMenu;
                NodeOP_RemoveTitleNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu || node.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
            {
                NodeOP_RemoveMenuNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu)
            {
                NodeOP_RemoveChapterMenuNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroMenu)
            {
                NodeOP_RemoveIntroMenuNodeFromTree(node);
            }
            (Application.Current as App).EnableAppWnd(true,true,false);
        }

        /// <summary>
        /// Renaming runs the chapter edit command, and that command acts only on chapter-menu
        /// nodes.
        /// </summary>
        private void DoActionOnRenameNodeItemDelegate(UEDVDMenuTreeItemData node)
        {
            ICommand command = this.TryFindResource("editgChapterCommand") as ICommand;

            if (command != null)
            {
                command.Execute(node);
            }
        }
        #endregion

        #region CollectNodesFromMenuItemsForProjectsMethods
        /// <summary>
        /// Depth-first, pre-order search for the node whose DSMenuNodeData equals dsData. Only
        /// nodes with at least one child are compared, so a leaf is never returned even when its
        /// data matches. Returns null when nothing matches.
        /// </summary>
        private UEDVDMenuTreeItemData SearchNodeByDSDate(UEDVDMenuTreeItemData node, int dsData)
        {
            UEDVDMenuTreeItemData ret = null;

            if (node != null && node.SubMenus.Count > 0)
            {
                if (node.DSMenuNodeData == dsData)
                {
                    ret = node;
                }
                else
                {
                    // try to find in sub-nodes
                    foreach (UEDVDMenuTreeItemData subNode in node.SubMenus)
                    {
                        UEDVDMenuTreeItemData tmpNode = SearchNodeByDSDate(subNode, dsData);
                        if (tmpNode != null)
                        {
                            ret = tmpNode;
                            break;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Follows the first LimitedSetofTitles child at each level and returns the deepest node
        /// reached. For example, MainMenu → SetA → SetB with no further set child returns SetB. A
        /// node without such a child returns itself, and null returns null.
        /// </summary>
        private UEDVDMenuTreeItemData GetLastNavigationNodeParentNodeByDSDate(UEDVDMenuTreeItemData node)
        {
            /* Find the last navigation node from the root node.
             * 1. If node has no navigation child node, return it
             * 2. Otherwise take the first child node which is a "navigation node", and do the same by calling itself
             */

            UEDVDMenuTreeItemData ret = null;

            if (node != null)
            {
                UEDVDMenuTreeItemData navigationNode =
                    node.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles);
                if (navigationNode == null)
                {
                    ret = node;
                }
                else
                {
                    UEDVDMenuTreeItemData tmpNode = GetLastNavigationNodeParentNodeByDSDate(navigationNode);
                    if (tmpNode != null)
                    {
                        ret = tmpNode;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the first unfilled child slot, or null when the node, its children or a free
        /// slot is missing.
        /// </summary>
        private UEDVDMenuTreeItemData GetFirstPlaceholderFromMenuNode(UEDVDMenuTreeItemData node)
        {
            if (node != null && node.SubMenus != null)
                return node.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            else
                return null;
        }

        /// <summary>
        /// Adds a video as a title and returns the new tree node, or null when the project rejects
        /// it or the tree is not updated. The method first chooses a working node. A filled menu
        /// with free slots gives its first slot. A placeholder gives the first free slot of its
        /// parent. A filled menu with no free slot stays as it is.
        /// </summary>
        private UEDVDMenuTreeItemData AddTitleToMenu(UEDVDMenuTreeItemData menuNode, string strTitlePath)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            UEDVDMenuTreeItemData resCreateNode = null;

            bool isMenuAutoSizable = true;
            UEDVDMenuTreeItemData menuNodeTmp = menuNode;
            if (menuNodeTmp.HasBeenSetData && menuNodeTmp.CountOfPlaceHolderNodes() > 0)
            {
                menuNodeTmp = menuNodeTmp.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            }
            else if (menuNodeTmp.HasBeenSetData == false)
            {
                 menuNodeTmp = GetFirstPlaceholderFromMenuNode(menuNodeTmp.ParentNode);
            }

            // A filled node reaches this branch only when it has no free slot, so the project
            // chooses where the title goes. A null result means it was not added, and the window
            // is re-enabled before returning.
            if (menuNodeTmp.HasBeenSetData)
            {
                System.Array resAddTitle = DVDProjectManager.Inst.AddTitleToProject(strTitlePath, menuNodeTmp.DSMenuNodeData, true, isMenuAutoSizable, false) as System.Array;
                
                if (resAddTitle == null)
                {
                    (Application.Current as App).EnableAppWnd(true, true, false);
                    return resCreateNode;
                }
               
                // Only add map to 1-level menu node
                if ((int)resAddTitle.GetValue(2) == 0)
                {
                    // A zero at index 2 means the title went straight onto the working menu. The
                    // values at indexes 1 and 0 describe the new title object for the node
                    // factory.
                    UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(menuNodeTmp, (int)resAddTitle.GetValue(1), (int)resAddTitle.GetValue(0), true);
                    resCreateNode = newTitleNode;
                }
                else
                {
                    int objID = (int)resAddTitle.GetValue(2);
                    // A non-zero index 2 names the project object that received the title. If that
                    // object is already in the tree below the working node, the title replaces its
                    // first empty slot at the same position.
                    UEDVDMenuTreeItemData placeHolderNode = this.SearchNodeByDSDate(menuNodeTmp, objID);
                    if (objID != 0 && placeHolderNode != null)
                    {
                        UEDVDMenuTreeItemData firstTitleNode = placeHolderNode.SubMenus.FirstOrDefault(node => node.HasBeenSetData == false);
                        if (firstTitleNode != null)
                        {
                            int index = placeHolderNode.SubMenus.IndexOf(firstTitleNode);
                            UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(placeHolderNode, (int)resAddTitle.GetValue(1), (int)resAddTitle.GetValue(0), false);

                            ObservableCollection<UEDVDMenuTreeItemData> subNodes = placeHolderNode.SubMenus;
                            subNodes.RemoveAt(index);
                            subNodes.Insert(index, newTitleNode);
                            placeHolderNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodes);
                            resCreateNode = newTitleNode;
                        }
                    }
                    else
                    {
                        // loops to find the "last" navigable node to add the sub menu, and then add the 
                        // title/hidden node to it
                        // then recursively find the 1st place-holder node to add the title/hidden node

                        UEDVDMenuTreeItemData lastNavigableParentNode = this.GetLastNavigationNodeParentNodeByDSDate(menuNodeTmp);

                        // Otherwise the project created a new limited-set menu, identified by
                        // indexes 2 and 3. A node for it is hung under the deepest chain of
                        // limited-set menus and takes its parent's thumbnail, and the title node
                        // is created inside it.
                        UEDVDMenuTreeItemData ndSubMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(lastNavigableParentNode, (int)resAddTitle.GetValue(2), (int)resAddTitle.GetValue(3), true);
                        ndSubMenu.DSMenuNodeType = UEDVDMenuTreeNodeType.LimitedSetofTitles;
                        ndSubMenu.NodeTitle = DVDProjectManager.Inst.GetDisplayNameOnDSObjectByID((int)resAddTitle.GetValue(3));
                        ndSubMenu.NodeThumbnail = ndSubMenu.ParentNode.NodeThumbnail;

                        UEDVDMenuTreeItemData ndTitle = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(ndSubMenu, (int)resAddTitle.GetValue(1), (int)resAddTitle.GetValue(0), true);

                        // The new menu gets one slot fewer than its button limit, since the title
                        // already fills one entry. For example, a limit of 6 gives 5 placeholders.
                        int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddTitle.GetValue(3)) - 1;

                        CreatePlaceHolderNodeForMenuNode(ndSubMenu, maxCount);
                        resCreateNode = ndTitle;
                    }
                }

                // The working node's collection is replaced so the tree redraws its children.
                ObservableCollection<UEDVDMenuTreeItemData> oc = menuNodeTmp.SubMenus;
                menuNodeTmp.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(oc);
            }
            else
            {
                // need to consider different cases:
                // if the place holder is still in the node list, we just do the normal 1-level add
                // if the place holder is not in the host node list anymore, we need to find the proper place: 
                //   first, find in the menu's parent (which is a menu item usually)
                //   if found, do the straight 1-level add
                //   otherwise find the system default "host" node
                UEDVDMenuTreeItemData parentNode = menuNodeTmp.ParentNode;
                // The working node is a free slot here, so the title is added to the menu that
                // owns the slot.
                System.Array resAddTitle = DVDProjectManager.Inst.AddTitleToProject(strTitlePath, parentNode.DSMenuNodeData, true, isMenuAutoSizable, false) as System.Array;
                if (resAddTitle == null)
                {
                    (Application.Current as App).EnableAppWnd(true, true, false);
                    return resCreateNode;
                }
                
                if ((int)resAddTitle.GetValue(2) == 0)
                {
                    // The placeholder's position is read before the new node is made, and the
                    // title then overwrites the placeholder in place. It becomes the selection in
                    // both the view model and the tree control.
                    int index = parentNode.SubMenus.IndexOf(menuNodeTmp);
                    UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(parentNode, (int)resAddTitle.GetValue(1), (int)resAddTitle.GetValue(0), false);

                    NodeOP_AddTitleNodeToTree(parentNode, newTitleNode, index);
                    _VM.SelectedMenuTreeNode = newTitleNode;
                    this.menuTree.UESetTreeSelectedNode(newTitleNode);
                    resCreateNode = newTitleNode;
                }
            }

            (Application.Current as App).EnableAppWnd(true, true, false);

            return resCreateNode;
        }

        // Add sub menu to a node
        private void AddSubMenuToMenu(UEDVDMenuTreeItemData menuNode)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            // Adds a new submenu and gives it placeholder slots up to its button limit. The
            // working-node choice is the same as in AddTitleToMenu: a filled menu with free slots
            // uses its first slot, and a placeholder uses its parent's first free slot.
            bool isMenuAutoSizable = true;
            // add a new menu to DS
            // if the menu node is empty, just replace itself


            UEDVDMenuTreeItemData menuNodeTmp = menuNode;
            if (menuNodeTmp.HasBeenSetData && menuNodeTmp.CountOfPlaceHolderNodes() > 0)
            {   
                menuNodeTmp = menuNodeTmp.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            }
            else if (menuNodeTmp.HasBeenSetData == false)
            {
                menuNodeTmp = GetFirstPlaceholderFromMenuNode(menuNodeTmp.ParentNode);
            }
            

            if (menuNodeTmp.HasBeenSetData)
            {
              
                // The submenu result is read like the add-title result. Index 2 is zero when the
                // submenu went straight onto the working menu, and index 0 is also the ID whose
                // button limit sizes the new menu's placeholders.
                object[] resAddMenu = (object[])DVDProjectManager.Inst.AddSubMenuToProject(menuNodeTmp.DSMenuNodeData, isMenuAutoSizable);

                if ((int)resAddMenu.GetValue(2) == 0)
                {
                    UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(menuNodeTmp, (int)resAddMenu.GetValue(1), (int)resAddMenu.GetValue(0), true);

                    int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddMenu.GetValue(0));
                    CreatePlaceHolderNodeForMenuNode(newTitleNode, maxCount);
                }
                else
                {
                    // The submenu landed on an existing overflow menu. It replaces that menu's
                    // first empty slot and is given its own placeholders before being inserted.
                    int objID = (int)resAddMenu.GetValue(2);
                    UEDVDMenuTreeItemData placeHolderNode = this.SearchNodeByDSDate(menuNodeTmp, objID);
                    if (objID != 0 && placeHolderNode != null)
                    {
                        UEDVDMenuTreeItemData firstTitleNode = placeHolderNode.SubMenus.FirstOrDefault(node => node.HasBeenSetData == false);
                        if (firstTitleNode != null)
                        {
                            int index = placeHolderNode.SubMenus.IndexOf(firstTitleNode);
                            UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(placeHolderNode, (int)resAddMenu.GetValue(1), (int)resAddMenu.GetValue(0), false);

                            int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddMenu.GetValue(0));

                            CreatePlaceHolderNodeForMenuNode(newTitleNode, maxCount);

                            ObservableCollection<UEDVDMenuTreeItemData> subNodesC = placeHolderNode.SubMenus;
                            subNodesC.RemoveAt(index);
                            subNodesC.Insert(index, newTitleNode);
                            placeHolderNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodesC);
                        }
                    }
                    else
                    {
                        // loops to find the "last" navigable node to add the sub menu, and then add the 
                        // title/hidden node to it
                        // then recursively find the 1st place-holder node to add the title/hidden node

                        UEDVDMenuTreeItemData lastNavigableParentNode = this.GetLastNavigationNodeParentNodeByDSDate(menuNodeTmp);
                        Debug.Assert(lastNavigableParentNode != null);

                        // A new limited-set menu is created as in AddTitleToMenu. The new submenu
                        // node goes inside it with its own full set of placeholders, and the
                        // limited-set menu then gets one slot fewer than its limit to account for
                        // the submenu.
                        UEDVDMenuTreeItemData ndSubMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(lastNavigableParentNode, (int)resAddMenu.GetValue(2), (int)resAddMenu.GetValue(3), true);
                        ndSubMenu.DSMenuNodeType = UEDVDMenuTreeNodeType.LimitedSetofTitles;
                        ndSubMenu.NodeTitle = DVDProjectManager.Inst.GetDisplayNameOnDSObjectByID((int)resAddMenu.GetValue(3));
                        ndSubMenu.NodeThumbnail = ndSubMenu.ParentNode.NodeThumbnail;

                        UEDVDMenuTreeItemData ndMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(ndSubMenu, (int)resAddMenu.GetValue(1), (int)resAddMenu.GetValue(0), true);

                        int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddMenu.GetValue(0));
                        CreatePlaceHolderNodeForMenuNode(ndMenu, maxCount);

                        maxCount= DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddMenu.GetValue(3)) - 1;
                        CreatePlaceHolderNodeForMenuNode(ndSubMenu, maxCount);
                    }
                }
            }
            else
            {
                // need to consider different cases:
                // if the place holder is still in the node list, we just do the normal 1-level add
                // if the place holder is not in the host node list anymore, we need to find the proper place: 
                //   first, find in the menu's parent (which is a menu item usually)
                //   if found, do the straight 1-level add
                //   otherwise find the system default "host" node
                UEDVDMenuTreeItemData parentNode = menuNodeTmp.ParentNode;
                // A free slot was chosen, so the submenu is added to the slot's owning menu and
                // overwrites the placeholder at its index through the indexer. It then becomes the
                // selected node.
                object[] resAddMenu = (object[])DVDProjectManager.Inst.AddSubMenuToProject(parentNode.DSMenuNodeData, isMenuAutoSizable);

                if ((int)resAddMenu.GetValue(2) == 0)
                {
                    UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(parentNode, (int)resAddMenu.GetValue(1), (int)resAddMenu.GetValue(0), false);

                    int index = parentNode.SubMenus.IndexOf(menuNodeTmp);
                    parentNode.SubMenus[index] = newTitleNode;

                    int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resAddMenu.GetValue(0));
                    CreatePlaceHolderNodeForMenuNode(newTitleNode, maxCount);

                    _VM.SelectedMenuTreeNode = newTitleNode;
                    this.menuTree.UESetTreeSelectedNode(newTitleNode);
                }
                
            }

            // The refresh depends on where the working node sits. At the top of the tree, or
            // directly under the intro node, the whole tree is rebuilt. Otherwise only its
            // parent's collection is replaced.
            if (menuNodeTmp.ParentNode == null || (menuNodeTmp.ParentNode != null && menuNodeTmp.ParentNode.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroMenu))
            {
                this.NotifyTreeNodeChanged();
            }
            else
            {
                ObservableCollection<UEDVDMenuTreeItemData> oc = menuNodeTmp.ParentNode.SubMenus;
                menuNodeTmp.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(oc);
            }

            (Application.Current as App).EnableAppWnd(true, true, false);

        }

        /// <summary>
        /// Appends the given number of new "title/menu" placeholders to the menu node's children. A
        /// count of zero or less adds none.
        /// </summary>
        private void CreatePlaceHolderNodeForMenuNode(UEDVDMenuTreeItemData menuNode, int nPlaceHolderNumbers)
        {
            for (int i = 0; i < nPlaceHolderNumbers; i++)
            {
                UEDVDMenuTreeItemData emptyNode = new UEDVDMenuTreeItemData(menuNode, "title/menu");
                menuNode.SubMenus.Add(emptyNode);
            }
        }

        // Refresh both the DVD menu editor and the tree view
        // 1. update the projct data / project DS in both DB and DS
        // 2. update the menu editor - done in RemoveButton functions
        // 3. refresh the thumbnails and names of the TV node - done in RemoveButton funcitons
        // We will only handle move [within] menu scenario for now; so both + and - operation will happen on the same level tree node with the 
        // SAME parent
        // also notice that the drop target item could be different to the item that was set, we need to pick the right one out
        private void RefreshProjectDataForDragTreeNode(UEDVDMenuTreeItemData tar, UEDVDMenuTreeItemData src)
        {
            // Moves a dragged title or submenu to a drop target. Each move follows the same order:
            // reset the tree slot, remove the button from the old menu in the project, link it to
            // the new menu, then place the node in the tree. The link result is read like the add
            // results: index 1 is the node's new project data, and a non-zero index 2 means the
            // item went to an overflow menu.
            if (src.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
            {
                // The old parent is captured here and is used later to remove the button from the
                // project.
                UEDVDMenuTreeItemData parentNode = src.ParentNode;
                if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                {

                    // Titles are linked with the patch flag set. Submenus, in the branch below,
                    // are linked with it cleared.
                    bool bPatchSubtitle = true;

                    #region Remove Node / Reset it to place-holder
                    // Let VM remove button from the menu DS, and DSP; we need to do manual update of the tree in this method
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    #endregion

                    object resDeleteTitle = DVDProjectManager.Inst.RemoveButtonFromMenu(parentNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    if (resDeleteTitle != null)
                    {
                        int dsDataID = DVDProjectManager.Inst.GetObjectIDFromDSData(resDeleteTitle);

                        System.Array resLinkButoonToMenu = (DVDProjectManager.Inst.LinkButtonToMenu(tar.DSMenuNodeData, dsDataID, bPatchSubtitle, true) as System.Array);
                        if ((int)resLinkButoonToMenu.GetValue(2) == 0)
                        {
                            // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                            src.ParentNode = tar;
                            src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);
                           
                            // With a direct link the moved node itself is reused. It fills the
                            // first node of type None under the target, and stays out of the tree
                            // when the target has no free slot.
                            UEDVDMenuTreeItemData subMenu = tar.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.None);
                            if (subMenu != null)
                            {
                                int index = tar.SubMenus.IndexOf(subMenu);
                                if (index >= 0)
                                {
                                    NodeOP_AddTitleNodeToTree(tar, src, index);
                                }
                            }
                        }
                        else
                        {
                            int objID = (int)resLinkButoonToMenu.GetValue(2);
                            UEDVDMenuTreeItemData placeHolderNode = this.SearchNodeByDSDate(tar, objID);
                            if (objID != 0 && placeHolderNode != null)
                            {
                                UEDVDMenuTreeItemData firstTitleNode =
                                    placeHolderNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
                                if (firstTitleNode != null)
                                {
                                    int index = placeHolderNode.SubMenus.IndexOf(firstTitleNode);
                                    // When the title lands in an existing overflow menu, a new
                                    // node is built from the link result instead of reusing the
                                    // dragged node.
                                    UEDVDMenuTreeItemData newTitleNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(placeHolderNode, (int)resLinkButoonToMenu.GetValue(1), (int)resLinkButoonToMenu.GetValue(0), false);

                                    ObservableCollection<UEDVDMenuTreeItemData> subNodesC = placeHolderNode.SubMenus;
                                    subNodesC.RemoveAt(index);
                                    subNodesC.Insert(index, newTitleNode);
                                    placeHolderNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodesC);
                                }
                            }
                            else
                            {
                                // loops to find the "last" navigable node to add the sub menu, and then add the 
                                // title/hidden node to it
                                // then recursively find the 1st place-holder node to add the title/hidden node

                                UEDVDMenuTreeItemData lastNavigableParentNode = this.GetLastNavigationNodeParentNodeByDSDate(tar);

                                // When a new overflow menu is created, it gets a title node and
                                // one placeholder fewer than its button limit.
                                UEDVDMenuTreeItemData ndSubMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(lastNavigableParentNode, (int)resLinkButoonToMenu.GetValue(2), (int)resLinkButoonToMenu.GetValue(3), true);
                                ndSubMenu.DSMenuNodeType = UEDVDMenuTreeNodeType.LimitedSetofTitles;

                                UEDVDMenuTreeItemData ndTitle = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(ndSubMenu, (int)resLinkButoonToMenu.GetValue(1), (int)resLinkButoonToMenu.GetValue(0), true);

                                int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resLinkButoonToMenu.GetValue(3)) - 1;
                                CreatePlaceHolderNodeForMenuNode(ndSubMenu, maxCount);
                            }
                        }
                    }

                    // The target's collection is replaced so the tree redraws it, whichever branch
                    // placed the title.
                    ObservableCollection<UEDVDMenuTreeItemData> tarSubNodes = tar.SubMenus;
                    tar.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(tarSubNodes);
                }
                else if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                {
                    // Move the node insted
                    UEDVDMenuTreeItemData firstTitleNode = GetFirstPlaceholderFromMenuNode(tar.ParentNode);
                    if(firstTitleNode!=null)
                    {
                        // A drop on any empty slot fills the first empty slot of that menu. For
                        // example, dropping on the third of three empty slots fills the first.
                        tar = firstTitleNode;
                    }

                    // Refresh the nodes' data.
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);

                    object resDeleteTitle = DVDProjectManager.Inst.RemoveButtonFromMenu(parentNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    int dsDataID = DVDProjectManager.Inst.GetObjectIDFromDSData(resDeleteTitle);

                    // This link uses flags (true, false), unlike the (flag, true) calls used when
                    // dropping onto a menu. The node then overwrites the chosen slot at its index.
                    System.Array resLinkButoonToMenu = (DVDProjectManager.Inst.LinkButtonToMenu(tar.ParentNode.DSMenuNodeData, dsDataID, true, false) as System.Array);
                    // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                    src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);

                    src.ParentNode = tar.ParentNode;
                    int index = tar.ParentNode.SubMenus.IndexOf(tar);
                    if (index >= 0)
                    {
                        NodeOP_AddTitleNodeToTree(tar.ParentNode, src, index);
                    }
                }

             
            }
            else if (src.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu)
            {
                // Submenu moves follow the title flow. The dragged node, with its whole subtree,
                // is reused in every branch instead of being rebuilt.
                if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                {
                    bool bPatchSubtitle = false;

                    #region Remove Node / Reset it to place-holder
                    // Let VM remove button from the menu DS, and DSP; we need to do manual update of the tree in this method
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    #endregion

                    object resDeleteMenu = DVDProjectManager.Inst.RemoveButtonFromMenu(src.ParentNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    int dsDataID = DVDProjectManager.Inst.GetObjectIDFromDSData(resDeleteMenu);
                    System.Array resLinkButoonToMenu = (DVDProjectManager.Inst.LinkButtonToMenu(tar.DSMenuNodeData, dsDataID, bPatchSubtitle, true) as System.Array);
                    if ((int)resLinkButoonToMenu.GetValue(2) == 0)
                    {
                        // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                        src.ParentNode = tar;
                        src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);

                        UEDVDMenuTreeItemData subMenu = tar.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.None);
                        if (subMenu != null)
                        {
                            int index = tar.SubMenus.IndexOf(subMenu);
                            if (index >= 0)
                            {
                                NodeOP_AddTitleNodeToTree(tar, src, index);
                            }
                        }
                    }
                    else
                    {
                        int objID = (int)resLinkButoonToMenu.GetValue(2);
                        // For an existing overflow menu, the dragged submenu itself is re-parented
                        // and replaces the first empty slot there.
                        UEDVDMenuTreeItemData placeHolderNode = this.SearchNodeByDSDate(tar, objID);
                        if (objID != 0 && placeHolderNode != null)
                        {
                            UEDVDMenuTreeItemData firstTitleNode =
                                placeHolderNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
                            if (firstTitleNode != null)
                            {
                                int index = placeHolderNode.SubMenus.IndexOf(firstTitleNode);

                                ObservableCollection<UEDVDMenuTreeItemData> subNodesC = placeHolderNode.SubMenus;

                                // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                                src.ParentNode = placeHolderNode;
                                src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);


                                subNodesC.RemoveAt(index);

                                subNodesC.Insert(index, src);
                                placeHolderNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodesC);
                            }
                        }
                        else
                        {
                            // loops to find the "last" navigable node to add the sub menu, and then add the 
                            // title/hidden node to it
                            // then recursively find the 1st place-holder node to add the title/hidden node

                            UEDVDMenuTreeItemData lastNavigableParentNode = this.GetLastNavigationNodeParentNodeByDSDate(tar);

                            // For a new overflow menu, the dragged submenu becomes its first
                            // child, followed by one placeholder fewer than the limit.
                            UEDVDMenuTreeItemData ndSubMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(lastNavigableParentNode, (int)resLinkButoonToMenu.GetValue(2), (int)resLinkButoonToMenu.GetValue(3), true);
                            ndSubMenu.DSMenuNodeType = UEDVDMenuTreeNodeType.LimitedSetofTitles;

                            // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                            src.ParentNode = ndSubMenu;
                            src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);

                            ndSubMenu.SubMenus.Add(src);

                            int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)resLinkButoonToMenu.GetValue(3)) - 1;
                            CreatePlaceHolderNodeForMenuNode(ndSubMenu, maxCount);

                            ObservableCollection<UEDVDMenuTreeItemData> subNodesC = tar.SubMenus;
                            tar.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodesC);
                        }
                    }
                }
                else if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.None)
                {                    
                    // Move the node insted
                    UEDVDMenuTreeItemData firstTitleNode = GetFirstPlaceholderFromMenuNode(tar.ParentNode);
                    if(firstTitleNode!=null)
                    {
                        tar = firstTitleNode;
                    }

                    // The owning menu of the chosen slot is used both to remove the button and to
                    // link it again.
                    UEDVDMenuTreeItemData pNode = tar.ParentNode;

                    // Refresh the nodes' data.
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);

                    object resDeleteTitle = DVDProjectManager.Inst.RemoveButtonFromMenu(pNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    int dsDataID = DVDProjectManager.Inst.GetObjectIDFromDSData(resDeleteTitle);

                    System.Array resLinkButoonToMenu = (DVDProjectManager.Inst.LinkButtonToMenu(pNode.DSMenuNodeData, dsDataID, true, false) as System.Array);
                    // Do not use SyncWitnNewParent, the difference between the Objects which in src and after link are not only ParentNode.
                    src.DSMenuNodeData = (int)resLinkButoonToMenu.GetValue(1);

                    src.ParentNode = pNode;
                    int index = pNode.SubMenus.IndexOf(tar);
                    if (index >= 0)
                    {
                        NodeOP_AddTitleNodeToTree(pNode, src, index);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the top-level collection and adds its first node back. ObservableCollection
        /// raises a reset and then an add, so the whole bound tree rebuilds. Any other top-level
        /// nodes are dropped.
        /// </summary>
        private void NotifyTreeNodeChanged()
        {
            if (_VM.DVDMenuTreeRootNode.Count > 0)
            {
                UEDVDMenuTreeItemData tmp = _VM.DVDMenuTreeRootNode[0];
                _VM.DVDMenuTreeRootNode.Clear();
                _VM.DVDMenuTreeRootNode.Add(tmp);
            }
        }

        /// <summary>
        /// Rebuilds a title's branch after its chapter menu changes, using the node the project
        /// creates for the title. The title is retyped as ChaptersProxyCollection, and its only
        /// child becomes a copy of the chapter-menu node. If the project returns null, only the app
        /// window is re-enabled.
        /// </summary>
        private async Task AddOrEditChapterNode(UEDVDMenuTreeItemData titleNode)
        {
            UEDVDMenuTreeItemData newNode = await DVDProjectManager.Inst.CreateChapterMenuNodeAsync(titleNode.DSMenuNodeData);
            if (newNode != null)
            {
                // The parent and project data are set on the source node before it is copied.
                newNode.ParentNode = titleNode;
                newNode.DSMenuNodeData = titleNode.DSMenuNodeData;
                titleNode.DSMenuNodeType = UEDVDMenuTreeNodeType.ChaptersProxyCollection;

                UEDVDMenuTreeItemData chapterMenu = this._VM.DeepCopyTreeNode(newNode);
                chapterMenu.ParentNode = titleNode;

                //TitleMenuNode just has one node,the ChapterMenu.
                //delete the submenu in ChapterMenu.
                titleNode.SubMenus.Clear();
                // Any earlier chapter branch is replaced by the single chapter-menu node.
                titleNode.SubMenus.Add(chapterMenu);



                // Refreshes the level above the title, so the title's changed type and children
                // are redrawn.
                ObservableCollection<UEDVDMenuTreeItemData> oc = titleNode.ParentNode.SubMenus;
                titleNode.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(oc);

                this._VM.StartTasksToRetrieveTreeNodeThumbnails();

                // If anything was selected, the selection moves to the new chapter menu.
                // CommandManager.InvalidateRequerySuggested makes WPF ask every CanExecute handler
                // again for the new selection.
                if(this._VM.SelectedMenuTreeNode!=null)
                {
                    this.Focus();
                    this._VM.SelectedMenuTreeNode.IsSelected = false;
                    this._VM.SelectedMenuTreeNode = chapterMenu;
                    this._VM.SelectedMenuTreeNode.IsSelected = true;
                    CommandManager.InvalidateRequerySuggested();
                }
            }

            (Application.Current as App).EnableAppWnd(true, true, false);
        }
        /// <summary>
        /// Adds the first title of a transferred project under the given node, then builds its
        /// chapter menu from the transferred chapter points. Nothing happens when the transfer is
        /// null or the video file does not exist.
        /// </summary>
        private async Task AddTransferTitleWithChapterPoints(UEDVDMenuTreeItemData node, TitleTransfer transfer)
        {
            if (transfer != null)
            {
                TitleNode title = transfer.Project.Titles.FirstOrDefault();
                string filePath = System.IO.Path.Combine(title.titleFilePath, title.titleFileName);

                if (System.IO.File.Exists(filePath))
                {
                    // The delegate is declared null first so the lambda can call itself
                    // recursively. It returns a level's MenuItem children first, then the items
                    // found inside chapter menus, chapter submenus and the first child of each
                    // chapter proxy. This gives chapter buttons in tree order.
                    Func<UEDVDMenuTreeItemData, UEDVDMenuTreeItemData[]> ResolveChapterNodesForNamesFunc = null;
                    ResolveChapterNodesForNamesFunc = (tNode) =>
                    {
                        List<UEDVDMenuTreeItemData> chldNodes = new List<UEDVDMenuTreeItemData>();

                        foreach (UEDVDMenuTreeItemData chldNode in tNode.SubMenus)
                        {
                            UEDVDMenuTreeItemData titleSubMenu = chldNode;
                            if (titleSubMenu.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuItem)
                            {
                                chldNodes.Add(titleSubMenu);
                            }
                        }

                        foreach (UEDVDMenuTreeItemData chldNode in tNode.SubMenus)
                        {
                            UEDVDMenuTreeItemData titlProxy = chldNode;
                            if (titlProxy.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu ||
                                titlProxy.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterSubMenu)
                            {                               
                                UEDVDMenuTreeItemData[] vals = ResolveChapterNodesForNamesFunc(titlProxy);
                                if (vals.Length > 0)
                                {
                                    chldNodes.AddRange(vals);
                                }
                            }
                            if (titlProxy.DSMenuNodeType == UEDVDMenuTreeNodeType.ChaptersProxyCollection)
                            {
                                UEDVDMenuTreeItemData[] vals = ResolveChapterNodesForNamesFunc(titlProxy.SubMenus[0]);
                                if (vals.Length > 0)
                                {
                                    chldNodes.AddRange(vals);
                                }
                            }
                        }

                        return chldNodes.ToArray();
                    };

                    // AddTitleToMenu re-enables the app window when it finishes, so the window is
                    // disabled again for the chapter work that follows.
                    UEDVDMenuTreeItemData titleTreeNode = this.AddTitleToMenu(node, filePath);


                    (Application.Current as App).EnableAppWnd(false, false, true); 
                    if (titleTreeNode != null)
                    { 
                        // Each chapter becomes a label and a start time in seconds. Names are
                        // applied later only if at least one label is not empty.
                        List<KeyValuePair<string, double>> chapetrPoints = new List<KeyValuePair<string,double>>();
                        bool bShouldResolveChapterNames = false;
                        foreach(ChapterItem itm in title.Chapters)
                        {
                            chapetrPoints.Add(new KeyValuePair<string,double>(itm.DisplayLabel, itm.ToSeconds()));

                            if(!string.IsNullOrEmpty(itm.DisplayLabel))
                            {
                                bShouldResolveChapterNames = true;
                            }
                        }

                        // Runs after the project has updated the chapter menu: it rebuilds the
                        // tree branch, then writes the transferred labels onto the chapter
                        // buttons.
                        Action afterUpdateChapterMenuAction = async () =>
                        {
                            await this.AddOrEditChapterNode(titleTreeNode);
                            if(bShouldResolveChapterNames==true)
                            {
                                UEDVDMenuTreeItemData[] vals = ResolveChapterNodesForNamesFunc(titleTreeNode);
                                if(vals.Length>0)
                                {
                                    // number of chapter names transfered
                                    int nChapterCount = Math.Min(vals.Length, chapetrPoints.Count);

                                    // need to discover if the 1st item is a "Chapter 00" or "Start" entry
                                    // if it is, we need an offset of one
                                    int offset = title.HasChapter00() ? 0 : 1;

                                    // When the transfer has no chapter 00, the first button is
                                    // skipped, so label i goes to button i+1. For example, with 3
                                    // labels and 4 buttons, labels 0–2 go to buttons 1–3 and
                                    // button 0 keeps its name. A label whose shifted index is past
                                    // the last button is skipped.
                                    for (int i = 0; i < nChapterCount; i++)
                                    {
                                        // rename the title
                                        if (i + offset < vals.Length)
                                        {
                                            // The tree node is renamed only when the project
                                            // accepts the rename, so the tree never shows a name
                                            // the project lacks.
                                            if (DVDProjectManager.Inst.RenameProjectNodeTitle(vals[i + offset].DSMenuNodeData, chapetrPoints.ElementAt(i).Key))
                                            {
                                                vals[i + offset].NodeTitle = chapetrPoints.ElementAt(i).Key;
                                            }
                                        }
                                    }
                                }
                            }
                        };

                        // Unlike the manual chapter commands, this call passes the chapter points
                        // and the transferred chapters along with the callback.
                        DVDProjectManager.Inst.AddOrEditChapterMenu(titleTreeNode.DSMenuNodeData, afterUpdateChapterMenuAction, chapetrPoints, title.Chapters);
                    }

                    (Application.Current as App).EnableAppWnd(true, true, false);
                }
            }
        } 
        #endregion

        #region NodeOperationMethods
        /// <summary>
        /// Keeps a menu's slot count in the tree. While the project's count of titles and submenus
        /// on the parent menu is at or below its limit, the node becomes a fresh placeholder in the
        /// same position. Above the limit, the node is removed. For example, with a limit of 6, a
        /// count of 5 leaves a placeholder and a count of 7 removes the node.
        /// </summary>
        private void NodeOP_RemoveNodeOrResetToPlaceHolder(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {

                UEDVDMenuTreeItemData pNode = node.ParentNode;

                // The count reflects the project at call time. NodeOP_RemoveTitleNodeFromTree
                // calls this after removing the button, but RefreshProjectDataForDragTreeNode
                // calls it before.
                int maxCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(pNode.DSMenuNodeData);
                int curCount = DVDProjectManager.Inst.GetTitleAndSubmenuCountOnMenu(pNode.DSMenuNodeData);
                // replace to a place holder
                if (curCount <= maxCount)
                {
                    int index = pNode.SubMenus.IndexOf(node);
                    if (index >= 0)
                    {
                        UEDVDMenuTreeItemData emptyNode = new UEDVDMenuTreeItemData(pNode, "title/menu");
                        pNode.SubMenus.RemoveAt(index);
                        pNode.SubMenus.Insert(index, emptyNode);
                    }
                    else
                    {
                        // A node that is missing from its parent's children throws instead of
                        // silently doing nothing.
                        throw new Exception("Node index is not correct");
                    }
                }
                else
                {
                    ObservableCollection<UEDVDMenuTreeItemData> subNodes = pNode.SubMenus;
                    subNodes.Remove(node);
                    pNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodes);
                }
            }
        }

        /// <summary>
        /// Removes a title button from the project first, then resets or removes its tree slot. Any
        /// other node type throws.
        /// </summary>
        private void NodeOP_RemoveTitleNodeFromTree(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                {
                    DVDProjectManager.Inst.RemoveButtonFromProject(node.ParentNode.DSMenuNodeData, node.DSMenuNodeData, true);
                    NodeOP_RemoveNodeOrResetToPlaceHolder(node);
                }
                else
                {
                    throw new Exception("Node MUST be a title node");
                }
            }
        }

        /// <summary>
        /// Removes a submenu or limited-set menu. Its titles and nested menus are cleared from the
        /// project first, then the menu is removed from its parent in the project.
        /// </summary>
        private void NodeOP_RemoveMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu || node.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                {                    
                    CleanMenuTitles(node);
                    UEDVDMenuTreeItemData pNode = node.ParentNode;
                    if(pNode!=null)
                    {
                        DVDProjectManager.Inst.DeleteSubmenufromSubmenu(pNode.DSMenuNodeData, node.DSMenuNodeData, true, true);
                        // A limited-set menu is removed from the tree outright. A regular submenu
                        // goes through the slot rule and may leave a placeholder behind.
                        if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                        {
                            ObservableCollection<UEDVDMenuTreeItemData> subNodes = pNode.SubMenus;
                            subNodes.Remove(node);
                            pNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodes);
                        }
                        else
                        {
                            NodeOP_RemoveNodeOrResetToPlaceHolder(node);
                        }
                    }
                }
                else
                {
                    throw new Exception("Node MUST be a menu/intro-node/chapter node");
                }
            }
        }

        /// <summary>
        /// Undoes AddOrEditChapterNode: the project's chapter menu is deleted, and the owning title
        /// returns to a plain title with no children. The parent must exist, since it is changed
        /// without a null check.
        /// </summary>
        private void NodeOP_RemoveChapterMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu)
                {
                    UEDVDMenuTreeItemData parentNode = node.ParentNode;

                    //in advanced type dvd project, even BD project, should delete this ChapterMenu when delete the 'FirstChapter' point.
                    DVDProjectManager.Inst.DeleteChapterMenu(node.DSMenuNodeData);

                    parentNode.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleMenu;
                    parentNode.SubMenus.Clear();
                }
                else
                {
                    throw new Exception("Node MUST be chapter menu");
                }
            }
        }

        /// <summary>
        /// Acts only when the top-level node is an intro node. The main menu under it becomes the
        /// only top-level node again, and a missing main menu throws. The intro is removed from the
        /// project before the tree changes.
        /// </summary>
        private void NodeOP_RemoveIntroMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            // If removing the intro video node, replace the root, and the intro video node with a place holder
            UEDVDMenuTreeItemData introMenu = _VM.GetIntroNode();
            if (introMenu != null && introMenu.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroMenu)
            {
                // in this case, we must have the root tree node
                UEDVDMenuTreeItemData ndRoot = _VM.GetRootNode();
                if (ndRoot != null && ndRoot.DSMenuNodeType == UEDVDMenuTreeNodeType.MainMenu)
                {
                    // DSP and DS
                    DVDProjectManager.Inst.RemoveIntroVideo();

                    _VM.DVDMenuTreeRootNode.Clear();
                    _VM.DVDMenuTreeRootNode.Add(ndRoot);
                }
                else
                {
                    throw new Exception("The root menu is missing");
                }
            }
        }

        /// <summary>
        /// A non-negative index overwrites the entry at that position rather than inserting, then
        /// replaces the collection so the tree redraws. The default -1 appends to the existing
        /// collection. An index past the end throws ArgumentOutOfRangeException.
        /// </summary>
        private void NodeOP_AddTitleNodeToTree(UEDVDMenuTreeItemData parentNode, UEDVDMenuTreeItemData titleNode, int titlePositionIndex = -1)
        {
            if (parentNode != null && titleNode != null)
            {
                ObservableCollection<UEDVDMenuTreeItemData> subNodes = parentNode.SubMenus;
                if (titlePositionIndex >= 0)
                {
                    subNodes[titlePositionIndex] = titleNode;
                    parentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subNodes);
                }
                else
                {
                    subNodes.Add(titleNode);
                }
            }
        }

        // Clean internal data structures for a menu node: delete all title and sub menu nodes, from DSP and tree
        private void CleanMenuTitles(UEDVDMenuTreeItemData menuNode)
        {
            // Removes everything below a menu from the project, depth-first: title buttons, nested
            // menus (their own contents first) and chapter menus. Placeholders are skipped. The
            // tree collections are not changed here; the caller removes or resets the menu node
            // itself.
            foreach (UEDVDMenuTreeItemData node in menuNode.SubMenus)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleMenu)
                {
                    DVDProjectManager.Inst.RemoveButtonFromProject(menuNode.DSMenuNodeData, node.DSMenuNodeData, false);
                }
                else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.SubMenu || node.DSMenuNodeType == UEDVDMenuTreeNodeType.LimitedSetofTitles)
                {
                    CleanMenuTitles(node);
                    DVDProjectManager.Inst.DeleteSubmenufromSubmenu(menuNode.DSMenuNodeData, node.DSMenuNodeData, true, false);
                }
                // Delete the chapter menus as well
                else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChaptersProxyCollection || node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenu
                    || node.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuItem || node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterSubMenu)
                {
                    DVDProjectManager.Inst.DeleteChapterMenu(node.DSMenuNodeData);
                }
            }
        }
        #endregion
    }
}
