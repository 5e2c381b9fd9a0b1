/*
 * Code-behind for the advanced disc-authoring screen. It connects the XAML controls to
 * AdvancedDVDMakerViewModel (_VM) and to the project singleton DVDProjectManager.Inst.
 * Routed-command handlers and tree-control delegates turn user actions into project calls: adding
 * titles, submenus, chapters and intro video, dragging nodes, applying themes, muting audio,
 * burning. After each project call, the handler updates the UEDVDMenuTreeItemData tree, usually by
 * swapping in a fresh SubMenus collection so the tree control redraws. Most tree edits disable the
 * main window with EnableAppWnd(false, false, true) and enable it again with EnableAppWnd(true,
 * true, false). Three flags in _VM choose the left panel (theme, media or chapter), and two stored
 * GridLengths remember its column width.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Forms.Integration;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Interfaces;
using System.Diagnostics;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Win32;
using System.Windows.Threading;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Models;
using System.Windows.Controls.Primitives;
using Cyrofen.MyDVDApp.Utility;
using System.IO;
using System.Threading.Tasks;
using Cyrofen.MyDVDApp.UserControls;
using static Cyrofen.MyDVDApp.UserControls.UEMediaExp;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// AdvancedDVDMakerView.xaml 的交互逻辑
    /// </summary>
    public partial class AdvancedDVDMakerView : UserControl
    {
        #region Attribute Definition
        /// <summary>
        /// View model for this view, assigned once in the constructor and also used as the
        /// DataContext. Every handler reads and writes its toggle flags and selection, and it holds
        /// the menu tree root.
        /// </summary>
        private readonly AdvancedDVDMakerViewModel _VM;
        /// <summary>
        /// Width of the left column as measured in OnViewLoaded once layout has run. The theme and
        /// chapter panels put the column back to this width.
        /// </summary>
        private System.Windows.GridLength _leftPanelOrignalWidth;
        /// <summary>
        /// Width to restore when the media panel is shown again. The theme and chapter toggles save
        /// the column's current width here before resetting it, so a media panel the user widened
        /// gets its size back.
        /// </summary>
        private System.Windows.GridLength _leftMediaPanelWidth;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the view around an existing view model. DataContext is set before
        /// InitializeComponent so bindings resolve against _VM from the start. The theme panel is
        /// then selected by calling the command handler directly; that handler never touches its
        /// arguments, so nulls are fine. The rest of the constructor wires progress panels, media
        /// browser, device events, tree delegates, command-line transfer handling and the
        /// volume-label limit.
        /// </summary>
        public AdvancedDVDMakerView(AdvancedDVDMakerViewModel vm)
        {
            // prepare data context
            this.DataContext = _VM = vm;

            // The InitializeComponent must be called before changing any properties on UI elements 
            InitializeComponent();
            // Make the default theme view creating thumbnail early
            Execute_ToggleThemeCommand(null, null);

            // initialize progress view, complete view and error view
            ProgressPanel.ProgressData = _VM.ProgressData;
            // The progress, complete and error panels share the view model's data objects, so burn
            // progress written by the view model shows up without further wiring here.
            ProgressPanel.CompleteData = _VM.CompleteData;
            ProgressPanel.ErrorData = _VM.ErrorData;
            // CommandTarget is this view so that buttons on the progress panels route their
            // commands to this view's bindings, such as the cmdBinding handlers near the end of
            // the class.
            ProgressPanel.CompleteData.CommandTarget = this;
            ProgressPanel.ProgressData.CommandTarget = this;
            ProgressPanel.ErrorData.CommandTarget = this;

            // set the enabled visibility of the disc space indictor control
            this._VM.DiscSpaceIndicatorCtrlVM = new DiscSpaceIndicatorControlViewModel(Application.Current as IApplicationController);
            // The disc-space indicator reports whether the project no longer fits the disc, and
            // the handler copies that flag into IsDiscOverflow. The flag changes only when the
            // indicator raises ProjectSizeChanged.
            this._VM.DiscSpaceIndicatorCtrlVM.ProjectSizeChanged += (bool overflowSize) => this._VM.IsDiscOverflow = overflowSize;

            // Specify media file type
            mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Video;
            // The media selector's DataContext is cast with 'as'. When it is not a
            // MediaSelectionControlViewModel the cast gives null and the background setting is
            // skipped instead of throwing.
            MediaSelectionControlViewModel mcvm = mediaSelector.DataContext as MediaSelectionControlViewModel;
            if (mcvm != null)
            {
                mcvm.ShowInformationPanelBackGround = System.Windows.Visibility.Hidden;
            }
            // A folder passed on the command line becomes the media browser's start folder. The
            // value is then cleared, so the command-line action registered below finds it empty
            // unless it is set again.
            if (!string.IsNullOrEmpty(this._VM.ProjectFolderFromCommandLine))
            {
                mediaSelector.MediaBrowser.SetDefaultFolder(this._VM.ProjectFolderFromCommandLine);
                this._VM.ProjectFolderFromCommandLine = string.Empty;
            }

            // Register the drop target of media browser
            mediaSelector.MediaBrowser.Mgr.DragDropTarget = menuTree;

            (Application.Current as App).DeviceChangedEvent += new EventHandler<USBDiskChangedEventArgs>(AdvancedDVDMakerView_DeviceChangedEvent);

            // The brand image replaces the XAML default only when the brand resource provides a
            // source. Otherwise the image keeps whatever it had.
            ImageSource brand = UECustBrandResource.Instance.brandImageSource;
            if (brand != null)
            {
                brandImage.Source = brand;
            }

            // Set dragTargetValifyMethod:
            menuTree.VerifyDragItemDelegate = CanAcceptDragItemOnDVDMenuTree;
            // The menu tree control calls back into these methods to ask whether an action is
            // allowed and to carry it out. The drag, delete, add, remove, rename and edit logic of
            // the tree therefore lives in this class.
            menuTree.ActionOnDragItemDelegate = DoAcceptDragitemOnDVDMenutree;
            menuTree.VerifyDeleteItemDelegate = CanDeleteItemDelegate;
            menuTree.ActionOnDeleteItemDelegate = DoOnDeleteItemDelegate;
            menuTree.ActionOnAddSubNodeItemDelegate = DoActionOnAddSubItemDelegate;
            menuTree.ActionOnRemoveNodeItemDelegate = DoActionOnRemoveNodeItemDelegate;
            menuTree.ActionOnRenameNodeItemDelegate = DoActionOnRenameNodeItemDelegate;
            menuTree.VerifyCanDragItemDelegate = CanDragItemOnDVDMenuTree;
            menuTree.ActionOnEditNodeItemDelegate = DoActionOnEditNodeItemDelegate;

            // A double-click toggles between the tree and the menu editor. A single click is used
            // to place titles transferred from the command line.
            menuTree.DVDMenuTreeItemDoubleClicked += new EventHandler<UEDVDMenuTreeItemData>(menuTree_DVDMenuTreeItemDoubleClicked);
            menuTree.DVDMenuTreeItemClicked += new EventHandler<UEDVDMenuTreeItemData>(menuTree_DVDMenuTreeItemClicked);

            (Application.Current as IApplicationController).OnDVDMenuTreeSelectedNodeChanged += new DVDMenuTreeSelectedNodeChangedHandler(AdvancedDVDMakerView_OnDVDMenuTreeSelectedNodeChanged);

            // Runs before the app leaves this work view. It shows a modal warning owned by the
            // main window, and its result decides whether the switch goes ahead. The text depends
            // on the main window's auto-save setting.
            _VM.BeforeSwitchWorkViewDelegate += delegate
            {
                WarnWindow wndw = new WarnWindow();
                wndw.Owner = System.Windows.Application.Current.MainWindow;
                string message = Properties.Resources.Leaving_Advanced_With_AutoSave_On_Label;
                Window wnd = (Application.Current as App).GetAppWnd();
                Debug.Assert(wnd != null);
                // The default message is the one for auto-save on. It is replaced by the plain
                // leaving text when the app window view model has EnableAutoSave off.
                if (!(wnd.DataContext as AppWindowViewModel).EnableAutoSave) message = Properties.Resources.Leaving_Advanced_Label;
                wndw.UESetMessageText(message);
                // ShowDialog returns a nullable bool. Both false and null (a dialog closed without
                // a result) make the delegate return false and keep the user here.
                bool? result = wndw.ShowDialog();
                if (result == true)
                    return true;
                else return false;
            };

            // The menu editor host is registered here and again in OnViewLoaded, so the view model
            // holds the host even if the view is loaded more than once.
            _VM.SetDVDMenuEditor(this.menuEditorAxHost);

            // Runs once the application has loaded from a command-line launch. It applies any
            // pending start folder, then places transferred titles. Titles go under the root menu
            // only when the transfer targets a new project; otherwise the transfer stays pending
            // until the user clicks a tree node (menuTree_DVDMenuTreeItemClicked).
            _VM.SetAppLoadedForCommandLineAction(async () =>
            {
                if (!string.IsNullOrEmpty(_VM.ProjectFolderFromCommandLine))
                {
                    mediaSelector.MediaBrowser.SetDefaultFolder(_VM.ProjectFolderFromCommandLine);
                }

                if (_VM.TransferVideoFromCommandLine != null)
                {
                    TitleTransfer transfer = _VM.TransferVideoFromCommandLine as TitleTransfer;
                    if (transfer.TransferToNewProject())
                    {
                        // The pending transfer is cleared before the await, so a tree click during
                        // the await cannot place the same titles a second time.
                        _VM.TransferVideoFromCommandLine = null;
                        // disable the view while the transferred titles are added
                        _VM.EnableView = false;
                        // EnableView stays false while the titles and their chapter menus are
                        // added under the root node. It is set back to true after the awaited
                        // work.
                        UEDVDMenuTreeItemData rootNode = _VM.GetRootNode();
                        await AddTransferTitleWithChapterPoints(rootNode, transfer);
                        _VM.EnableView = true;
                    }
                }
            });

            // For DVD projects where the installed app locale ID is 1031 or 1041, the volume-label
            // text box accepts at most 10 characters. TextBox_TextChanged_1 also counts the
            // label's bytes for DVD projects.
            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject
                && (UtilityFunction.GetInstalledAppLocalID() == 1031 || UtilityFunction.GetInstalledAppLocalID() == 1041))
            {
                DiscVolumeLabel.MaxLength = 10;
            }
        }
        #endregion

        #region Event Handlers 

        /// <summary>
        /// Handles the app-wide selection event that
        /// UEDVDMenuTreeCtrl_SelectedDVDMenuTreeItemChanged_1 raises through the application
        /// controller. It picks the left panel that fits the newly selected node by executing the
        /// matching toggle command from the view's resources.
        /// </summary>
        private void AdvancedDVDMakerView_OnDVDMenuTreeSelectedNodeChanged(UEDVDMenuTreeItemData selectedNode, UEDVDMenuTreeItemData newTitleNode, 
            UEDVDMenuTreeItemData oldTitleNode, UEDVDMenuTreeItemData newChapterMenuNode, bool isChapterMenuNode)
        {
            
            Action action = null;
            // Looks up a routed command by resource key and runs it with this view as the
            // parameter, but only when the key exists and CanExecute agrees. A missing resource
            // gives null from TryFindResource and nothing happens.
            Action<string> action2 = cmdName =>
            {
                ICommand cmd = this.TryFindResource(cmdName) as ICommand;
                if (cmd != null && cmd.CanExecute(this))
                {
                    cmd.Execute(this);
                }
            };

            // Selecting a chapter, chapter navigation or chapter menu node opens the chapter
            // panel. The list passed to ToggleChapterCommand puts the new title first and the
            // previous title second. Execute_ToggleChapterCommand compares the two to decide
            // whether the chapter menu has to be built again.
            if (selectedNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode
                || selectedNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode
                || selectedNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                action = delegate
                {
                    ICommand cmd = this.TryFindResource("ToggleChapterCommand") as ICommand;
                    if (cmd != null && cmd.CanExecute(this))
                    {
                        List<UEDVDMenuTreeItemData> args = new List<UEDVDMenuTreeItemData>();
                        args.Add(newTitleNode);
                        args.Add(oldTitleNode);
                        args.Add(newTitleNode); // Here the selected node must be the actual parent node of the chapter menu
                        cmd.Execute(args);
                    }
                };

                // While the theme panel is checked, selecting a chapter node leaves the theme
                // panel in place. Otherwise the chapter panel is opened.
                if (!_VM.ThemeToggleButtonChecked)
                {
                    action();
                }
                
            }
            else
            {
                // A placeholder slot that holds no title or menu yet opens the media panel, so the
                // user can pick a file for it.
                if (!selectedNode.HasBeenSetData)
                {
                    action2("ToggleMediaCommand");
                }
                else if (selectedNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                {
                    // For a plain title, the theme panel changes to media and an open chapter
                    // panel is refreshed for the new title. If the media panel is already showing,
                    // nothing changes.
                    if (_VM.ThemeToggleButtonChecked)
                    {
                        action2("ToggleMediaCommand");
                    }
                    else if (_VM.ChapterToggleButtonChecked)
                    {
                        action2("ToggleChapterCommand");
                    }
                }
                else if (selectedNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
                {
                    // For a title that has a chapter menu, the media panel changes to themes and
                    // an open chapter panel is refreshed. If the theme panel is already showing,
                    // nothing changes.
                    if (_VM.MediaToggleButtonChecked)
                    {
                        action2("ToggleThemeCommand");
                    }
                    else if (_VM.ChapterToggleButtonChecked)
                    {
                        action2("ToggleChapterCommand");
                    }
                }
                else
                {
                    // Every other filled node, such as menus, the root, navigation nodes or a set
                    // intro node, shows the theme panel.
                    action2("ToggleThemeCommand");
                }

            }
        }

        /// <summary>
        /// Passes USB drive arrival and removal from the application-level event to the media
        /// browser, which updates its drive list.
        /// </summary>
        void AdvancedDVDMakerView_DeviceChangedEvent(object sender, USBDiskChangedEventArgs e)
        {
            mediaSelector.MediaBrowser.USBDiskArrivedOrRemoved(e.USBDiskDriveLetter, e.USBDiskArrived);
        }


        /// <summary>
        /// A double-click passes the clicked node to ToggleShowmenuTreeCommand. That handler
        /// ignores intro nodes and, for other nodes, opens the menu editor on the menu that owns
        /// the node.
        /// </summary>
        void menuTree_DVDMenuTreeItemDoubleClicked(object sender, UEDVDMenuTreeItemData e)
        {
            ICommand cmd = this.TryFindResource("ToggleShowmenuTreeCommand") as ICommand;
            if (cmd != null)
            {
                cmd.Execute(e);
            }
        }

        /// <summary>
        /// Places titles that are still pending from the command line for an existing project. The
        /// clicked node must be a menu, the root or an empty placeholder.
        /// </summary>
        private async void menuTree_DVDMenuTreeItemClicked(object sender, UEDVDMenuTreeItemData e)
        {
            if (_VM.TransferVideoFromCommandLine != null)
            {
                // Only a menu or an empty node can take the transferred titles
                if (e.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || e.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                    || !e.HasBeenSetData)
                {
                    TitleTransfer transfer = _VM.TransferVideoFromCommandLine as TitleTransfer;
                    // Only the existing-project case is handled here. Transfers into a new project
                    // are placed under the root by the command-line action set up in the
                    // constructor.
                    if (!transfer.TransferToNewProject())
                    {
                        // The pending transfer is cleared before awaiting, so a second click while
                        // titles are still being added finds nothing left to place.
                        _VM.TransferVideoFromCommandLine = null;
                        await AddTransferTitleWithChapterPoints(e, transfer);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the project-type choices as pairs of a localized label and a MyDVDProjectType
        /// value for DVD, AVCHD and Blu-ray, and gives the collection to the view model.
        /// </summary>
        private void InitProjectTypeCollection()
        {
            ObservableCollection<KeyValuePair<string, MyDVDProjectType>> projTypes =
                new ObservableCollection<KeyValuePair<string, MyDVDProjectType>>();
            projTypes.Add(new KeyValuePair<string, MyDVDProjectType>(Properties.Resources.Label_Of_DVD, MyDVDProjectType.DVDProject));
            projTypes.Add(new KeyValuePair<string, MyDVDProjectType>(Properties.Resources.Label_Of_AVCHD, MyDVDProjectType.AVCHDProject));
            projTypes.Add(new KeyValuePair<string, MyDVDProjectType>(Properties.Resources.Label_Of_Bluray, MyDVDProjectType.BlurayProject));
            _VM.ProjectTypeList = projTypes;
        }

        private void ComboBox_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Only a single newly added item is unpacked. The cast needs the ComboBox items to be
            // the KeyValuePair entries built by InitProjectTypeCollection, and any other item type
            // would throw here.
            if (e.AddedItems.Count == 1)
            {
                MyDVDProjectType type = ((KeyValuePair<string, MyDVDProjectType>)e.AddedItems[0]).Value;
            }
        }

        /// <summary>
        /// Shared wheel handler for the zoom slider and the menu tree. For the slider, each wheel
        /// event moves the zoom by a fixed 0.05 no matter how large Delta is. For the tree, it
        /// scrolls the parent ScrollViewer by one line. Marking the event handled stops the default
        /// wheel behaviour.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel_1(object sender, MouseWheelEventArgs e)
        {
            if (sender is Slider)
            {
                if (!e.Handled)
                {
                    if (e.Delta > 0.0)
                    {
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
                // The tree control's logical parent has to be a ScrollViewer. If it is not, the
                // event is left unhandled and default scrolling applies.
                ScrollViewer scrollViewer = (sender as UserControl).Parent as ScrollViewer;
                if (scrollViewer != null)
                {
                    if (e.Delta > 0)
                    {
                        // Modifiers must equal exactly Shift for horizontal scrolling. Shift held
                        // with Ctrl or Alt scrolls vertically.
                        if (Keyboard.Modifiers == ModifierKeys.Shift)
                        {
                            scrollViewer.LineLeft();
                        }
                        else
                        {
                            scrollViewer.LineUp();
                        }
                    }
                    else
                    {
                        if (Keyboard.Modifiers == ModifierKeys.Shift)
                        {
                            scrollViewer.LineRight();
                        }
                        else
                        {
                            scrollViewer.LineDown();
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// When the volume-label box gains focus while the view model still holds the default label
        /// for the project type, the box is emptied so the user types a new label instead of
        /// editing the default. The Text binding then carries the cleared value to the view model.
        /// </summary>
        private void TextBox_GotFocus_1(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                string defaultVolumeLabel = this.GetDiscVolumeDefaultText();

                if (defaultVolumeLabel == _VM.DiscVolumeName)
                {
                    txt.Text = string.Empty;
                    e.Handled = true;
                }
            }
        }
        private void TextBox_LostFocus_1(object sender, RoutedEventArgs e)
        {
            TextBox txt = sender as TextBox;
            if (txt != null)
            {
                // This View has been binded to ViewModel through TextBox.Text property in xaml file.
                string str = _VM.DiscVolumeName;
                string strDefault = this.GetDiscVolumeDefaultText();
            }
        }
        /// <summary>
        /// Returns the localized default volume label for the current project type: DVD, AVCHD or
        /// Blu-ray. Any other project type falls through to the empty string set at the start.
        /// </summary>
        private string GetDiscVolumeDefaultText()
        {
            string strDefault = string.Empty;
            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.DVDProject:
                    strDefault = Properties.Resources.Default_DVD_Title;
                    break;
                case MyDVDProjectType.AVCHDProject:
                    strDefault = Properties.Resources.Default_AVCHD_Title;
                    break;
                case MyDVDProjectType.BlurayProject:
                    strDefault = Properties.Resources.Default_BD_Title;
                    break;
                default:
                    break;
            }
            return strDefault;
        }

        #endregion

        /// <summary>
        /// Runs when the view is loaded, once layout has measured the controls. It registers the
        /// editor and theme control with the view model and loads the theme list. It also sets the
        /// theme tooltips and records the left column's measured width, which the constructor could
        /// not do before layout.
        /// </summary>
        private async void OnViewLoaded(object sender, RoutedEventArgs e)
        {
            _VM.SetDVDMenuEditor(this.menuEditorAxHost);
            _VM.refThemeCtrl = this.themeCtrl;
            // The theme list is fetched only while it is still null, so reloading the view does
            // not scan the theme folders again. The 16:9 flag of the project chooses which theme
            // set is loaded.
            if (_VM.ThemeList == null) _VM.ThemeList = await ThemeContainer.GetAllThemesAsync((Application.Current as IApplicationController).AppRootPath,
                _VM.GetStringResourceFromApplicationController("Custom_Themes_Folder"), DVDProjectManager.Inst.Is16x9Project);

            if (this.themeCtrl != null)
            {
                this.themeCtrl.Tooltip_Of_Apply_Theme = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Apply_Theme");
                this.themeCtrl.Tooltip_Of_Apply_ThemeToAll = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Apply_ThemeToAll");
                this.themeCtrl.Tooltip_Of_Dynamic_Theme = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Dynamic_Theme");
            }
            // The measured ActualWidth becomes a pixel GridLength. Both stored widths start out
            // equal, and the column is fixed at that pixel width from then on.
            this._leftPanelOrignalWidth = new GridLength(this.grid000.ColumnDefinitions[0].ActualWidth);
            this._leftMediaPanelWidth = this._leftPanelOrignalWidth;
            this.grid000.ColumnDefinitions[0].Width = this._leftPanelOrignalWidth;

            _VM.ShowMenueTreeButtonTooltip = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Toggle_MenuEditor");
        }

        #region Preview, burn and save
        /// <summary>
        /// The following region is for a preview function on the disc
        /// </summary>
        private void CanExecute_previewProjectCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Preview is always offered; whether a preview actually starts is left to
            // PreviewDVDProject.
            e.CanExecute = true;
        }

        private void Execute_previewProjectCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The DataContext is read through the shared base class. If it is not a
            // DVDMakerViewModelBase, the 'as' cast gives null and the command does nothing.
            DVDMakerViewModelBase vmBase = this.DataContext as DVDMakerViewModelBase;
            if (vmBase != null)
            {
                vmBase.PreviewDVDProject();
            }
        }

        private void CanExecute_burnProjectCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            DVDMakerViewModelBase vmBase = this.DataContext as DVDMakerViewModelBase;
            // Burning is enabled only when the DataContext is a DVDMakerViewModelBase whose
            // EnableBurning flag is true. WPF asks again whenever commands are requeried.
            e.CanExecute = vmBase != null && vmBase.EnableBurning;
        }

        private void Execute_burnProjectCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DVDMakerViewModelBase vmBase = this.DataContext as DVDMakerViewModelBase;
            if (vmBase != null)
                vmBase.BurnDVDProject();
        }

        /// <summary>
        /// Saves the project as a disc image through the base view model. Like preview, it is
        /// skipped when the DataContext is not a DVDMakerViewModelBase.
        /// </summary>
        private void Execute_saveDiscImageCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DVDMakerViewModelBase vmBase = this.DataContext as DVDMakerViewModelBase;
            if (vmBase != null)
                vmBase.SaveDiscImage();
        }
        private void CanExecute_saveDiscImageCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        /// <summary>
        /// The following region is for zoom-in, zoom-out function
        /// </summary>
        #region
        private void CanExecute_zoomOutCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_zoomOutCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Zoom out by the same 0.05 step as the mouse wheel. Slider coerces Value to its
            // Minimum and Maximum, so repeated clicks stop at the limit.
            zoomSlider.Value -= 0.05;
        }

        private void CanExecute_zoomInCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_zoomInCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Zoom in by the 0.05 step. The value is clamped at the slider's Maximum.
            zoomSlider.Value += 0.05;
        }
        #endregion

        /// <summary>
        /// The following region is for Toggling the Theme view from the bottom left corner
        /// </summary>
        #region
        private void CanExecute_ToggleThemeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToggleThemeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The three panel flags are set so that exactly one is true, and the media selector is
            // hidden. Neither argument is read, which is why the constructor can call this with
            // nulls.
            _VM.ThemeToggleButtonChecked = true;
            _VM.MediaToggleButtonChecked = false;
            _VM.ChapterToggleButtonChecked = false;
            _VM.ShowMediaSelector = false;

            // Saves the current width as the media width before resetting. Example: the original
            // width is 250 and the user widened the media panel to 400. Theme view stores 400 and
            // sets 250, and ToggleMedia later restores 400. Coming from the chapter panel it
            // stores the width already in use.
            this._leftMediaPanelWidth = this.grid000.ColumnDefinitions[0].Width;
            if (this.grid000.ColumnDefinitions[0].ActualWidth != this._leftPanelOrignalWidth.Value)
                this.grid000.ColumnDefinitions[0].Width = this._leftPanelOrignalWidth;
        }

        private void CanExecute_ToggleMediaCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToggleMediaCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Selects the media panel and shows the media selector, keeping the three panel flags
            // exclusive.
            _VM.ThemeToggleButtonChecked = false;
            _VM.ChapterToggleButtonChecked = false;
            _VM.MediaToggleButtonChecked = true;
            _VM.ShowMediaSelector = true;

            // Restores the width saved when the media panel was last left. Unlike the theme and
            // chapter toggles, this one saves nothing first.
            if (this.grid000.ColumnDefinitions[0].ActualWidth != this._leftMediaPanelWidth.Value)
                this.grid000.ColumnDefinitions[0].Width = this._leftMediaPanelWidth;
        }

        private void CanExecute_ToggleChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // The chapter panel is offered only for a selected title, title-with-chapters node or
            // chapter-related node. With no selection, or for menus, the root or the intro node,
            // the command is disabled.
            if (this._VM.SelectedMenuTreeNode != null && (this._VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode
            || this._VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode
            || this._VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode
            || this._VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode
            || this._VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode))
                e.CanExecute = true;
            else
                e.CanExecute = false;
        }

        /// <summary>
        /// Opens the chapter panel. The parameter may be the list built by the selection handler,
        /// holding the new title first and the old title second. If no list is given, the list
        /// falls back to the current selection and null. When the title differs from the old one,
        /// the chapter menu is built or edited and the tree node rebuilt. The selected chapter is
        /// then switched.
        /// </summary>
        private async void Execute_ToggleChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.ThemeToggleButtonChecked = false;
            _VM.MediaToggleButtonChecked = false;
            _VM.ChapterToggleButtonChecked = true;
            _VM.ShowMediaSelector = false;

            // Same width handling as the theme toggle: remember the media width, then put the
            // column back to its original width.
            this._leftMediaPanelWidth = this.grid000.ColumnDefinitions[0].Width;
            if (this.grid000.ColumnDefinitions[0].ActualWidth != this._leftPanelOrignalWidth.Value)
                this.grid000.ColumnDefinitions[0].Width = this._leftPanelOrignalWidth;

            List<UEDVDMenuTreeItemData> args = e.Parameter as List<UEDVDMenuTreeItemData>;
            if (args == null)
            {
                args = new List<UEDVDMenuTreeItemData>();
                args.Add(_VM.SelectedMenuTreeNode);
                args.Add(null);
            }

            // Resizes the chapter preview to the selected node's aspect ratio before any chapter
            // menu work starts. This reads SelectedMenuTreeNode, so a node must be selected.
            changePreviewSizebyChapterRatio();
            // Example: two chapters of the same title selected one after the other give equal
            // DSMenuNodeData. No rebuild happens and only SwitchChapter runs. With no previous
            // title (null), the chapter menu is always built or edited first.
            if (args[1] == null || args[0].DSMenuNodeData != args[1].DSMenuNodeData)
            {
                DVDProjectManager.Inst.AddOrEditChapterMenu(
                    args[0].DSMenuNodeData,
                    async () =>
                    {
                        await AddOrEditChapterNode(args[0]);
                    },
                    null,
                    null);
            }

            // A title without any chapter has nothing to switch to
            if (args[0].DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode && args[0].SubMenus.Count == 0)
            {
                return;
            }
            // The chapter to show comes from the current selection's ChapterOrder, not from the
            // first entry of the list.
            DVDProjectManager.Inst.SwitchChapter(_VM.SelectedMenuTreeNode.ChapterOrder);
        }

        #endregion

        /// <summary>
        /// The following region is for Toggling the Media view from the bottom left corner
        /// </summary>
        #region
        private void CanExecute_ToggleMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToggleMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The movie, photo and music flags are kept exclusive like the panel flags. The
            // browser's file type is assigned only when it differs, so clicking the active button
            // again leaves the browser as it is.
            _VM.MovieToggleButtonChecked = true;
            _VM.PhotoToggleButtonChecked = false;
            _VM.MusicToggleButtonChecked = false;
            if (mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Video)
            {
                mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Video;
            }
        }

        private void CanExecute_TogglePhotoCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_TogglePhotoCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Switches the media browser to photos, with the same exclusive flags and change-only
            // assignment as the movie toggle.
            _VM.MovieToggleButtonChecked = false;
            _VM.PhotoToggleButtonChecked = true;
            _VM.MusicToggleButtonChecked = false;

            if (mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Photo)
            {
                mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Photo;
            }
        }

        private void CanExecute_ToggleMusicCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToggleMusicCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Switches the media browser to music, with the same exclusive flags and change-only
            // assignment as the other media toggles.
            _VM.MovieToggleButtonChecked = false;
            _VM.PhotoToggleButtonChecked = false;
            _VM.MusicToggleButtonChecked = true;

            if (mediaSelector.MediaBrowser.UEMediaFileType != UEShowMediaFileType.Music)
            {
                mediaSelector.MediaBrowser.UEMediaFileType = UEShowMediaFileType.Music;
            }
        }
        #endregion

        // The following region is for switch between the Menu Tree Control and the Axtivex Control.
        #region
        private void CanExecute_ToggleShowmenuTreeCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Switches between the tree and the hosted menu editor. When opening the editor, it finds
        /// the menu that belongs to the chosen node, navigates the editor there and turns editing
        /// on. When going back to the tree, it stops the motion preview and turns editing off. The
        /// tooltip always names the view the button will switch to next.
        /// </summary>
        private void Execute_ToggleShowmenuTreeCommand(object sender, ExecutedRoutedEventArgs e)
        {
            object menu = null;

            UEDVDMenuTreeItemData node = e.Parameter as UEDVDMenuTreeItemData;
            // The intro node has no menu to open, so the command leaves both views and
            // ShowMenuTreeView unchanged for it.
            if (node != null && node.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
            {
                // Cannot execute anything for the intro node
                return;
            }
            _VM.ShowMenuTreeView = !_VM.ShowMenuTreeView;

            if (_VM.ShowMenuTreeView == false)
            {
                // Checks if we should refresh selected node, by switching menu during this transition.
                if (node == null)
                {
                    node = _VM.SelectedMenuTreeNode;
                    if (node == null)
                    {
                        node = _VM.GetRootNode();
                    }
                }

                if (node != null)
                {
                    // Titles and chapters have no menu of their own, so the menu is looked up from
                    // their parent node. A zero DSMenuNodeData on that parent skips the lookup.
                    if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode ||
                        node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode)
                    {
                        UEDVDMenuTreeItemData titleNode = node.ParentNode;
                        if (titleNode != null)
                        {
                            if (titleNode.DSMenuNodeData != 0)
                                menu = DVDProjectManager.Inst.GetMenuFromMenuButton(titleNode.DSMenuNodeData);
                        }
                    }
                    else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode ||
                        node.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode ||
                        node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode ||
                        node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode ||
                        node.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                    {
                        // Menu-like nodes open their own menu, found from the button id. A zero
                        // DSMenuNodeData is treated as no project object.
                        if (node.DSMenuNodeData != 0)
                            menu = DVDProjectManager.Inst.GetMenuFromMenuButton(node.DSMenuNodeData);
                    }
                    else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode &&
                        node.HasBeenSetData == false)
                    {
                        // An empty placeholder opens the menu it sits in, through its parent node.
                        UEDVDMenuTreeItemData menuNode = node.ParentNode;
                        if (menuNode != null)
                        {
                            if (menuNode.DSMenuNodeData != 0)
                            {
                                menu = DVDProjectManager.Inst.GetMenuFromMenuButton(menuNode.DSMenuNodeData);
                            }
                        }
                    }

                    // If no menu was found, the editor falls back to the project's root menu.
                    if (menu == null)
                    {
                        menu = DVDProjectManager.Inst.GetRootMenu();
                    }

                    // Only after the activex control gets initlized, navigate to a new menu
                    if (menu != null && DVDProjectManager.Inst.GetMenuIDFromMenu(menu) != 0)
                    {
                        // The editor navigates only when the menu resolves to a nonzero menu ID.
                        // Editing is switched on after navigation.
                        _VM.RefreshDVDMenuEditor(DVDProjectManager.Inst.GetMenuIDFromMenu(menu));
                        _VM.AxCDSMenuEditCtrl.isEditMode = 1;// You can edit it now!
                    }
                }
            }
            else
            {
                // Background motion playback is turned off when leaving the editor, so it does not
                // keep running behind the tree.
                if (_VM.MakeDynamicMotion == true)
                {
                    _VM.MakeDynamicMotion = false;
                }

                // Editing in the hosted control is switched off while the tree is shown.
                _VM.AxCDSMenuEditCtrl.isEditMode = 0;// You CANNOT edit it now!
            }

            if (_VM.ShowMenuTreeView)
            {
                // Tooltip text for the button when the tree is showing.
                _VM.ShowMenueTreeButtonTooltip = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Toggle_MenuEditor");
            }
            else
            {
                // Tooltip text for the button when the editor is showing.
                _VM.ShowMenueTreeButtonTooltip = _VM.GetStringResourceFromApplicationController("Tooltip_Of_Toggle_Tree");
            }
        }
        #endregion

        #region Menu tree commands
        #region Add Movie Title
        private void CanExecute_AddingMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding a movie needs a selected node. The tree's add delegate passes its node as a
            // parameter, but the enabled state still depends only on the selection.
            e.CanExecute = (_VM.SelectedMenuTreeNode != null);
        }

        /// <summary>
        /// Adds one video file as a title. The target is the parameter node when given, otherwise
        /// the selection. A filled title node is replaced by its parent, so the new title goes next
        /// to it in the same menu. AddTitleToMenu then decides which slot or new navigation menu
        /// receives it.
        /// </summary>
        private void Execute_AddingMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData node = _VM.SelectedMenuTreeNode;
            if (e.Parameter != null && e.Parameter is UEDVDMenuTreeItemData)
            {
                node = e.Parameter as UEDVDMenuTreeItemData;
            }

            if (node != null)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = UtilityFunction.FileTypeOf_GetVideoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"),
                    (Application.Current as IApplicationController).GetStringResource("All_Video_File_Label")); 
                dlg.FilterIndex = 12;
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
                // Multiselect is off, so FileName holds a single path.
                dlg.Multiselect = false;

                bool? result = dlg.ShowDialog(Application.Current.MainWindow);
                if (result == true)
                {
                    string fileName = dlg.FileName;
                    // Only a filled title is redirected. Placeholders and menus are passed on as
                    // they are, and AddTitleToMenu resolves placeholders itself.
                    if (node.HasBeenSetData)
                    {
                        if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                        {
                            node = node.ParentNode; // Now the node maybe nodetype of menu/submenu/intro movie/chapter.
                        }
                    }
                    if (node != null)
                    {
                        try
                        {
                            AddTitleToMenu(node, fileName);
                        }
                        catch (UETitlesReachLimitedException ex)
                        {
                            // A full menu throws UETitlesReachLimitedException out of
                            // AddTitleToMenu, skipping the window re-enable at its end. The
                            // message is shown and the window is enabled again here.
                            string appTitle = _VM.GetStringResourceFromApplicationController("AppTitle");
                            System.Windows.MessageBox.Show(ex.Message, appTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                            (System.Windows.Application.Current as App).EnableAppWnd(true, true, false);
                        }
                    }
                }
            }

            
        }

        #endregion
        #region Add Submenu
        private void CanExecute_AddingSubmenuCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Adds a submenu under the parameter node or the selection. A filled title is replaced by
        /// its parent menu first, so the submenu goes next to the title instead of under it.
        /// </summary>
        private void Execute_AddingSubmenuCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData node = _VM.SelectedMenuTreeNode;
            if (e.Parameter != null && e.Parameter is UEDVDMenuTreeItemData)
            {
                node = e.Parameter as UEDVDMenuTreeItemData;
            }
            if (node != null)
            {
                if (node.HasBeenSetData)
                {
                    if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                    {
                        node = node.ParentNode; // Now the node maybe nodetype of menu/submenu/chapter.
                    }
                }
                if (node != null)
                {
                    // AddSubMenuToMenu picks a placeholder slot or a new navigation menu and
                    // refreshes the tree.
                    AddSubMenuToMenu(node);
                }
            }

            

        }
        #endregion
        #region Add Intro Movie
        private void CanExecute_AddingIntroMovieCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Picks one video and makes it the intro video. The project is updated first, then the
        /// intro tree node gets the file's thumbnail, is marked as set and receives the localized
        /// intro label.
        /// </summary>
        private void Execute_AddingIntroMovieCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = UtilityFunction.FileTypeOf_GetVideoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"),
                (Application.Current as IApplicationController).GetStringResource("All_Video_File_Label")); 
            dlg.FilterIndex = 12;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            dlg.Multiselect = false;

            bool? result = dlg.ShowDialog(Application.Current.MainWindow);
            if (result == true)
            {
                string strTitlePath = dlg.FileName;

                DVDProjectManager.Inst.AddIntroVideo(strTitlePath);

                UEDVDMenuTreeItemData introMovieNode = _VM.GetIntroNode();

                // Setting the thumbnail to the intro node
                introMovieNode.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(strTitlePath);
                // Marking the intro node as set makes the selection handler treat it as filled, so
                // selecting it shows themes instead of media.
                introMovieNode.HasBeenSetData = true;
                introMovieNode.NodeTitle = _VM.GetStringResourceFromApplicationController("Intro_Video_Label");
            }
        }
        #endregion
        #region Change Background Audio
        private void CanExecute_ChangeBkAudioCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Picks an audio file for the menu background. While muted, the path is only kept in
        /// _lastBkMusic; MuteThread applies it on unmute. Otherwise it is applied to the menu right
        /// away.
        /// </summary>
        private void Execute_ChangeBkAudioCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = UtilityFunction.FileTypeOf_GetAudioFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"),
                (Application.Current as IApplicationController).GetStringResource("All_Audio_File_Label"));
            dlg.FilterIndex = 3;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            dlg.Multiselect = false;

            bool? result = dlg.ShowDialog(System.Windows.Application.Current.MainWindow);
            if (result == true)
            {
                string musicFile = dlg.FileName;
                Debug.WriteLine("Selected Audio File: " + musicFile);
                if (_VM.bkMusicMute)
                {
                    _lastBkMusic = musicFile;
                }
                else
                {
                    _VM.SetMenuBackgroundAudio(musicFile);
                }
            }
        }
        #endregion
        #region Silence the mute
        private void CanExecute_bkMusicMuteCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        /// <summary>
        /// Resizes the chapter preview control to the aspect ratio of the selected node.
        /// SelectedMenuTreeNode is dereferenced, so a selection is required.
        /// </summary>
        private void changePreviewSizebyChapterRatio()
        {
            ChapterDetControlView chapterControl = this.chapterDetCV;
            if (chapterControl != null)
            {
                chapterControl.ResetChapterSize(_VM.SelectedMenuTreeNode.VideoAspectRatio);
            }
        }

        
        // Mute thread function which will not block UI, since it is a seperate thread:
        private void MuteThread(object obj)
        {
            // Runs on a worker thread with the view as its argument. Muted: mute is set to 1 and
            // the background audio is cleared. Unmuted: mute is set to 0 and the path saved in
            // _lastBkMusic is applied again.
            AdvancedDVDMakerView view = obj as AdvancedDVDMakerView;
            if (view != null)
            {
                if (view._VM.bkMusicMute == true)
                {
                    _VM.SetMute(1);
                    view._VM.SetMenuBackgroundAudio(string.Empty);
                }
                else
                {
                    _VM.SetMute(0);
                    view._VM.SetMenuBackgroundAudio(view._lastBkMusic);
                }
            }
        }

        /// <summary>
        /// The background audio path to restore on unmute. It is filled when muting (from the
        /// current menu audio) or when a file is chosen while muted.
        /// </summary>
        private string _lastBkMusic = null;
        /// <summary>
        /// The most recent mute worker. It is kept so the next click can wait for it, which makes
        /// mute and unmute run one after another in click order.
        /// </summary>
        private Thread muteThread = null;
        private void Execute_bkMusicMuteCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // If the view model already reads muted when the command runs, the current audio path
            // is saved before the worker clears it.
            if (_VM.bkMusicMute)
            {
                _lastBkMusic = _VM.GetMenuBackgroundAudio();
            }
            if (muteThread != null)
            {
                // Join blocks the UI thread until the previous worker has finished, so two workers
                // never change the audio at the same time.
                muteThread.Join();
            }
            muteThread = new Thread(new ParameterizedThreadStart(MuteThread));
            muteThread.Start(this);
        }

        #endregion
        #region Change Background Image
        private void CanExecute_ChangeBkImageCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Picks one image and sets it as the current menu's background through the view model.
        /// Cancelling the dialog changes nothing.
        /// </summary>
        private void Execute_ChangeBkImageCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = UtilityFunction.FileTypeOf_GetPhotoFileExtensionForOpenfileDialog((Application.Current as IApplicationController).GetStringResource("File_Label"));
            dlg.FilterIndex = 0;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dlg.Multiselect = false;

            bool? result = dlg.ShowDialog(System.Windows.Application.Current.MainWindow);

            if (result == true)
            {
                string backgroundPic = dlg.FileName;
                Debug.WriteLine("Selected Image File: " + backgroundPic);
                _VM.SetMenuBackground(backgroundPic);
            }
        }
        #endregion
        #region Play Background Motion Video
        private void CanExecute_PlayBkMotionCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Motion playback is available only while the editor is showing and its hosted control
            // exists.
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
            if (!_VM.ShowMenuTreeView && _VM.AxCDSMenuEditCtrl != null)
            {
                // Each run flips MakeDynamicMotion. Leaving the editor resets it to false in the
                // show-tree toggle.
                _VM.MakeDynamicMotion = !_VM.MakeDynamicMotion;
            }
        }
        #endregion
        #endregion
        #region add/edit Chapter
        private void CanExecute_addingChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled whenever a node is available, either as the parameter or from the selection.
            // The node type is checked only when the command runs.
            UEDVDMenuTreeItemData pm = e.Parameter as UEDVDMenuTreeItemData;
            if (pm == null && this._VM.SelectedMenuTreeNode == null)
            {
                e.CanExecute = false;
            }
            if (pm == null)
            {
                pm = this._VM.SelectedMenuTreeNode;
            }
            if (pm != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }

        }

        /// <summary>
        /// Creates a chapter menu for a title. Only a TitleNode with nonzero DSMenuNodeData
        /// qualifies, and other nodes are ignored. The project builds the chapter menu, then calls
        /// back; the callback awaits AddOrEditChapterNode, which turns the title into a
        /// title-with-chapters node.
        /// </summary>
        private async void Execute_addingChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData pm = e.Parameter as UEDVDMenuTreeItemData;
            if (pm == null)
            {
                pm = _VM.SelectedMenuTreeNode;
            }

            if (pm != null && pm.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
            {
                if (pm.DSMenuNodeData != 0)
                {
                    DVDProjectManager.Inst.AddOrEditChapterMenu(
                        pm.DSMenuNodeData,
                        async () => // update title node thumbnail after adding chapter menu
                        {
                            await AddOrEditChapterNode(pm);
                        },
                        null,
                        null);
                }
            }
        }

        private void CanExecute_editgChapterCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            // Same enabling rule as adding a chapter: any node, from the parameter or the
            // selection.
            UEDVDMenuTreeItemData pm = e.Parameter as UEDVDMenuTreeItemData;
            if (pm == null && this._VM.SelectedMenuTreeNode == null)
            {
                e.CanExecute = false;
            }
            if (pm == null)
            {
                pm = this._VM.SelectedMenuTreeNode;
            }
            if (pm != null)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// Edits an existing chapter menu, and only for a ChapterMenuNode with nonzero data. The
        /// callback rebuilds the nodes under its parent title, because the chapter menu node sits
        /// below the title node.
        /// </summary>
        private async void Execute_editgChapterCommand(object sender, ExecutedRoutedEventArgs e)
        {
            UEDVDMenuTreeItemData pm = e.Parameter as UEDVDMenuTreeItemData;
            if (pm == null)
            {
                pm = _VM.SelectedMenuTreeNode;
            }

            if (pm != null && pm.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                if (pm.DSMenuNodeData != 0)
                {
                    DVDProjectManager.Inst.AddOrEditChapterMenu(
                        pm.DSMenuNodeData,
                        async () =>
                        {
                            await AddOrEditChapterNode(pm.ParentNode);
                        },
                        null,
                        null);
                }
            }
        }
        #endregion

        #region added to add new title operation
        private void CanExecute_addOperationCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the "addOperation" context menu below the button that raised the command. Nothing
        /// opens when the source is not a Button. FindResource throws if the key is missing, so the
        /// null check only covers a resource that is not a ContextMenu.
        /// </summary>
        private void Execute_addOperationCommand(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.OriginalSource is Button)
            {
                ContextMenu cmenu = this.FindResource("addOperation") as ContextMenu;
                if (cmenu != null)
                {
                    cmenu.PlacementTarget = e.OriginalSource as Button;
                    cmenu.IsOpen = true;
                }
            }

        }
        #endregion

        #region Setting theme to dvd/menu/chapter
        /// <summary>
        /// Applies a theme picked in the theme control. A project-wide pick changes the whole
        /// project theme unless it is already the project default. A menu or chapter pick applies
        /// only to the selected node of a matching type, and only when the theme differs from the
        /// one that node uses. The window is disabled before each change, and this handler does not
        /// enable it again.
        /// </summary>
        private async void UEMyDVDThemeCtrl_UEDVDThemeChanged_1(object sender, UEDVDThemeItemSelectionChangedArge e)
        {
            if (e.SelectedThemeItemKind == UEDVDThemeItemKind.themekind)
            {
                EventHandler fnc = null;

                string themePath = e.ThemeItem.ThemeStyleName;

                if (DVDProjectManager.Inst.ProjectDefaultThemeItem.ThemeStyleName != themePath)
                {
                    // While the editor is showing, a placeholder image is shown first and the
                    // theme change runs in its callback. In tree view the change runs right away.
                    // fnc is still null here, so the lambda is always created.
                    if (!_VM.ShowMenuTreeView)
                        _VM.ShowFakePic(true, true,
                            fnc ?? (fnc = (sender1, e1) => 
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);
                                _VM.ChangeDVDTheme(DVDProjectManager.Inst.ProjectDataObj, themePath);
                            }));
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
                    if (e.SelectedThemeItemKind == UEDVDThemeItemKind.menukind)
                    {
                        // Menu themes apply only to menus, navigation menus and the root.
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                            || _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode
                            || _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);

                                // The node's thumbnail and ThemeFilePath are updated before the
                                // project call. ThemeFilePath is what the next pick is compared
                                // against, so picking the same theme again does nothing.
                                _VM.CurrentAppliedTheme = e.ThemeItem;
                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.MainMenuThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;

                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj,
                                    _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                    else if (e.SelectedThemeItemKind == UEDVDThemeItemKind.chapterkind)
                    {
                        // Chapter themes apply only to chapter menus and chapter navigation nodes,
                        // and they use the theme's chapter thumbnail.
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode ||
							_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);

                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.ChapterThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;
                                _VM.CurrentAppliedTheme = e.ThemeItem;

                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj,
                                    _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Same logic as the theme-changed handler, driven by the apply buttons. applyAll changes
        /// the project theme. Otherwise the item's SelectedChapterOrMenu decides between the menu
        /// and chapter cases for the selected node.
        /// </summary>
        void UEMyDVDThemeCtrl_ApplyThemeToMenu(object sender, UEDVDThemeApplyThemeArge e)
        {
            if (e.ApplyKind == UEDVDThemeApplyThemeKind.applyAll)
            {
                EventHandler fnc = null;

                string themePath = e.ThemeItem.ThemeStyleName;
                
                if (DVDProjectManager.Inst.ProjectDefaultThemeItem.ThemeStyleName != themePath)
                {
                    // Same split as above: placeholder image and callback in editor view, direct
                    // theme change in tree view.
                    if (!_VM.ShowMenuTreeView)
                    {
                        _VM.ShowFakePic(true, true,
                            fnc ?? (fnc = (sender1, e1) =>
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);
                                _VM.ChangeDVDTheme(DVDProjectManager.Inst.ProjectDataObj, themePath);
                            }));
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
                    if (e.ThemeItem.SelectedChapterOrMenu == UEDVDThemeItemKind.menukind)
                    {
                        // The menu case has the same node-type filter and the same same-theme
                        // check as the theme-changed handler.
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                            || _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode
                            || _VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);

                                _VM.CurrentAppliedTheme = e.ThemeItem;
                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.MainMenuThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;

                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj,
                                    _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                    else if (e.ThemeItem.SelectedChapterOrMenu == UEDVDThemeItemKind.chapterkind)
                    {
                        // The chapter case uses the chapter thumbnail and chapter node types, as
                        // in the theme-changed handler.
                        if (_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode ||
							_VM.SelectedMenuTreeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode)
                        {
                            string themePath = e.ThemeItem.ThemeStyleName;
                            if (themePath != _VM.SelectedMenuTreeNode.ThemeFilePath)
                            {
                                (Application.Current as App).EnableAppWnd(false, false, true);

                                _VM.SelectedMenuTreeNode.NodeThumbnail = e.ThemeItem.ChapterThumbnail;
                                _VM.SelectedMenuTreeNode.ThemeFilePath = themePath;
                                _VM.CurrentAppliedTheme = e.ThemeItem;
                                DVDProjectManager.Inst.ApplyThemeToMenu(DVDProjectManager.Inst.ProjectDataObj,
                                    _VM.SelectedMenuTreeNode.DSMenuNodeData, themePath);
                            }
                        }
                    }
                }

            }
        }
        #endregion

        #region Functions mainly handling the UEDVDMenuTreeCtrl
        /// <summary>
        /// Stores the new tree selection. It then finds the title-with-chapters ancestor of the new
        /// and old selections and the chapter menu of the new one, and sends all of it through the
        /// application controller's selection event, which
        /// AdvancedDVDMakerView_OnDVDMenuTreeSelectedNodeChanged handles.
        /// </summary>
        private void UEDVDMenuTreeCtrl_SelectedDVDMenuTreeItemChanged_1(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            // Finds the node of the target type for a selection. A node already of that type is
            // returned as is, and so are chapter menus and titles. Chapter and chapter-navigation
            // nodes climb ParentNode links until the type matches; the climb stops if a parent is
            // null. Other types give null. Example with target TitleNavigationNode: a chapter's
            // parent is a chapter menu, whose parent is the title-with-chapters node, and that
            // node is returned.
            Func<UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType, UEDVDMenuTreeItemData> findMenuNodeFromDescendent = (UEDVDMenuTreeItemData node, UEDVDMenuTreeNodeType targetNodeType) =>
            {
                if (node == null) return node;
                else if (node.DSMenuNodeType == targetNodeType) return node;
                else
                {
                    if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode
                        || node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode)
                    {
                        node = node.ParentNode;
                        while (node.DSMenuNodeType != targetNodeType)
                        {
                            node = node.ParentNode;
                            if (node == null)
                            {
                                break;
                            }
                            if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                                node = null;
                        }
                    }
                    else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode
                        || node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                    {

                    }
                    else
                    {
                        node = null;
                    }
                    return node;
                }
            };

            // The selection is stored before the null check, so clearing the tree selection also
            // clears the view model's selection, and no event is raised then.
            _VM.SelectedMenuTreeNode = e.NewValue as UEDVDMenuTreeItemData;

            if (_VM.SelectedMenuTreeNode == null) return;

            // titleNode and oldTitleNode become the new and old titles in the chapter-toggle list
            // built by the selection handler.
            UEDVDMenuTreeItemData titleNode = findMenuNodeFromDescendent(_VM.SelectedMenuTreeNode, UEDVDMenuTreeNodeType.TitleNavigationNode);
            UEDVDMenuTreeItemData oldTitleNode = findMenuNodeFromDescendent(e.OldValue as UEDVDMenuTreeItemData, UEDVDMenuTreeNodeType.TitleNavigationNode);
            UEDVDMenuTreeItemData newChapterMenuNode = findMenuNodeFromDescendent(_VM.SelectedMenuTreeNode, UEDVDMenuTreeNodeType.ChapterMenuNode);

            IApplicationController ic = Application.Current as IApplicationController;
            if (ic != null)
            {
                // The last argument is always false from here.
                ic.NotifyDVDMenuTreeSelectedNodeChangedHandler(_VM.SelectedMenuTreeNode, titleNode, oldTitleNode, newChapterMenuNode, false);
            }
        }

        /// <summary>
        /// Depth-first test: is tarItem the same node as srcItem, or any node below it? It is used
        /// to reject dropping a node onto its own subtree. srcItem is dereferenced, so it must not
        /// be null.
        /// </summary>
        private bool IsTargetNodeInSubNodes(UEDVDMenuTreeItemData tarItem, UEDVDMenuTreeItemData srcItem)
        {
            bool isInChildren = false;

            if (tarItem != null && srcItem != null)
            {
                isInChildren = (tarItem == srcItem) ? true : false;
            }

            if (isInChildren == true)
            {
                return isInChildren;
            }

            if (srcItem.SubMenus.Count > 0)
            {
                foreach (UEDVDMenuTreeItemData subItem in srcItem.SubMenus)
                {
                    if (IsTargetNodeInSubNodes(tarItem, subItem))
                    {
                        return true;
                    }
                }
            }

            return isInChildren;
        }

        /// <summary>
        /// Only menu and title nodes can be dragged, and not while their title is being edited in
        /// place.
        /// </summary>
        private bool CanDragItemOnDVDMenuTree(UEDVDMenuTreeItemData item)
        {
            bool result = false;
            if (item != null)
            {
                if (item.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || item.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                {
                    result = true;
                    if (item.EditNodeTitleMode)
                    {
                        // Not allowing the drag to happen since the edittext mode is on.
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Decides whether a drop is allowed. A file list from the media browser ("UEMediaFormat")
        /// or the shell ("FileDrop") is accepted on menus, the root, navigation nodes, placeholders
        /// and the intro node, but only when the first path is a video file. A dragged tree node
        /// ("UEDVDTreeViewItemData") must be a title or menu that has a parent.
        /// </summary>
        private bool CanAcceptDragItemOnDVDMenuTree(UEDVDMenuTreeItemData tarItem, object srcItem)
        {
            bool result = false;

            DragEventArgs e = srcItem as DragEventArgs;

            if (tarItem != null && e != null)
            {
                string[] fmts = e.Data.GetFormats();
                // if the drag data is from mediabrowser
                if (!string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "UEMediaFormat"))
                    || !string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "FileDrop")))
                {
                    // AVCHD projects reject drops on the intro node, before any format check.
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode
                        && DVDProjectManager.Inst.ProjectType == MyDVDProjectType.AVCHDProject)
                    {
                        // Intro movie is only valid for DVD format
                        return result;
                    }

                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
                    {
                        // Media-browser paths are read first, then shell paths. Shell FileDrop
                        // data is a string array, which the IList<string> cast accepts.
                        IList<string> path = e.Data.GetData("UEMediaFormat") as IList<string>;
                        if(path == null)
                        {
                            path = e.Data.GetData("FileDrop") as IList<string>;
                        }
                        if (path != null && path.Count > 0)
                        {
                            // Only the first path decides. Example: dropping a video followed by a
                            // photo is accepted because the first file is a video.
                            result = UtilityFunction.isVideoFile(path[0]);
                        }

                        if (result == true && tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                        {
                            result = true;
                        }
                    }

                }
                else if (!string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "UEDVDTreeViewItemData")))
                {
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                    {

                        // In this branch tarItem is the drop target and taritem is the dragged
                        // node.
                        UEDVDMenuTreeItemData taritem = e.Data.GetData("UEDVDTreeViewItemData") as UEDVDMenuTreeItemData;

                        if (taritem != null && taritem.ParentNode != null &&
                            (taritem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode ||
                            taritem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode))
                        {
                            // A dragged node dropped on a placeholder of its own menu is rejected.
                            if (taritem.ParentNode == tarItem.ParentNode && tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                            {
                                // Can not accept the same drop operation on the same parent nodes
                                return result;
                            }
                            else if (taritem.ParentNode == tarItem)
                            {
                                // Can not accept the same drop operation on the nodes with same type 
                                return result;
                            }

                            // BE CAREFUL: 
                            // IsTargetNodeInSubNodes function cannot be pre-executed before taritem.ParentNode==tatgtle condition,
                            // It would cause run time exception because subnode cannot be accessed there!
                            if (IsTargetNodeInSubNodes(tarItem, taritem))
                            {
                                // Dropping a menu into its own subtree would link it under itself,
                                // so such drops are rejected.
                                return result;
                            }

                            // Every check passed, so the tree-node drop is allowed.
                            result = true;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Carries out a drop that CanAcceptDragItemOnDVDMenuTree allowed. Files on a title only
        /// relabel it; files on a menu or placeholder become new titles; files on the intro node
        /// set the intro video. A dragged tree node is moved through
        /// RefreshProjectDataForDragTreeNode.
        /// </summary>
        private void DoAcceptDragitemOnDVDMenutree(UEDVDMenuTreeItemData tarItem, object srcItem)
        {
            DragEventArgs e = srcItem as DragEventArgs;

            if (tarItem != null && e != null)
            {
                string[] fmts = e.Data.GetFormats();
                if (!string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "UEMediaFormat"))
                    || !string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "FileDrop")))
                {
                    IList<string> fullFileNames = e.Data.GetData("UEMediaFormat") as IList<string>;
                    if (fullFileNames == null)
                    {
                        fullFileNames = e.Data.GetData("FileDrop") as IList<string>;
                    }
                    if (fullFileNames != null && fullFileNames.Count > 0)
                    {
                        if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                        {
                            // Drag a media file to one of the title node of menu node.
                            if (UtilityFunction.isVideoFile(fullFileNames[0]))
                            {
                                // Dropping on an existing title changes only the tree node's label
                                // and thumbnail to the first file. No project call is made here.
                                tarItem.NodeTitle = fullFileNames[0];
                                tarItem.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(fullFileNames[0]);
                            }
                        }
                        else if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                            || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                            || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode
                            || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                        {
                            //One can drop a movie or movies to a menu/submenu 
                            try
                            {
                                // A single file goes straight to AddTitleToMenu, which resolves a
                                // placeholder target to its parent menu's first free slot.
                                if (fullFileNames.Count == 1)
                                {
                                    AddTitleToMenu(tarItem, fullFileNames[0]);
                                }
                                else // Multiple titles were dropped: add them one by one to the menu
                                {
                                    // For several files, a placeholder target is replaced by its
                                    // parent menu, so each call fills that menu's next free slot.
                                    // Example: three files on a menu with two free slots fill both
                                    // slots, and the third may open a new navigation menu.
                                    UEDVDMenuTreeItemData drag_menuNode = (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode ? tarItem.ParentNode : tarItem);
                                    if (drag_menuNode != null)
                                    {
                                        foreach (string fullFileName in fullFileNames)
                                        {
                                            AddTitleToMenu(drag_menuNode, fullFileName);
                                        }
                                    }
                                }
                            }
                            catch (UETitlesReachLimitedException ex)
                            {
                                // Hitting the title limit ends the loop. Files added before it
                                // stay, the rest are dropped, and the window is enabled again.
                                string appTitle = _VM.GetStringResourceFromApplicationController("AppTitle");
                                System.Windows.MessageBox.Show(ex.Message, appTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                                (System.Windows.Application.Current as App).EnableAppWnd(true, true, false);
                            }
                        }
                        else if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
                        {
                            // The intro video takes the first dropped file. The intro node is
                            // updated the same way as in the add-intro command.
                            DVDProjectManager.Inst.AddIntroVideo(fullFileNames[0]);
                            UEDVDMenuTreeItemData introMovieNode = _VM.GetIntroNode();
                            introMovieNode.NodeThumbnail = DVDProjectManager.Inst.GetImageSourceByPath(fullFileNames[0]);
                            introMovieNode.HasBeenSetData = true;
                            introMovieNode.NodeTitle = _VM.GetStringResourceFromApplicationController("Intro_Video_Label"); 
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(fmts.FirstOrDefault(str => str == "UEDVDTreeViewItemData")))
                {
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                        || tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                    {
                        // Only a dragged node that has a parent is moved, because the move needs
                        // the parent menu to unlink it from.
                        UEDVDMenuTreeItemData taritem = e.Data.GetData("UEDVDTreeViewItemData") as UEDVDMenuTreeItemData;
                        if (taritem != null && taritem.ParentNode != null)
                        {
                            // Execute the moving transform.
                            RefreshProjectDataForDragTreeNode(tarItem, taritem);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for confirmation before the tree deletes a title or a menu. Root-level nodes (no
        /// parent) and every other node type return false without asking. As the comment notes,
        /// false also stops the delete action from proceeding.
        /// </summary>
        private bool CanDeleteItemDelegate(UEDVDMenuTreeItemData tarItem)
        {
            bool result = false; // return false will prevent the right button-item event popping up;
            if (tarItem != null)
            {
                if (tarItem.ParentNode != null)
                {
                    bool confirmRet = false;
                    string msgTitle = (Application.Current as App).GetStringResource("AppTitle");
                    string msg = "";
                    if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                    {
                        msg = (Application.Current as App).GetStringResource("Remove_Title_Confirm_Label");
                        if (System.Windows.MessageBox.Show(Application.Current.MainWindow, msg, msgTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            confirmRet = true;
                        }
                    }
                    else if (tarItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode)
                    {
                        msg = (Application.Current as App).GetStringResource("Remove_Menu_Confirm_Label");
                        if (System.Windows.MessageBox.Show(Application.Current.MainWindow, msg, msgTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            confirmRet = true;
                        }
                    }
                    result = confirmRet;
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes a confirmed node. It is removed from its parent's children, then from the
        /// project by button id, and the parent gets a new SubMenus collection so the tree redraws.
        /// If the parent is left with no children and has a parent of its own, the grandparent's
        /// collection is replaced too. Otherwise the whole root is re-added.
        /// </summary>
        private void DoOnDeleteItemDelegate(UEDVDMenuTreeItemData tarItem)
        {
            if (tarItem != null && tarItem.ParentNode != null)
            {
                tarItem.ParentNode.SubMenus.Remove(tarItem);
                // refresh the node title data object
                DVDProjectManager.Inst.RemoveButtonFromProject(tarItem.ParentNode.DSMenuNodeData, tarItem.DSMenuNodeData, true);

                // submenus_backup is the collection the node was already removed from, so its
                // Count is the number left after the delete.
                ObservableCollection<UEDVDMenuTreeItemData> submenus_backup = tarItem.ParentNode.SubMenus;
                tarItem.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup);

                //Also the deletion may result all content removed form the chapter menu, so in such scenario, it should be directed to original state.
                if (submenus_backup.Count == 0 && tarItem.ParentNode.ParentNode != null)
                {
                    ObservableCollection<UEDVDMenuTreeItemData> submenus_backup2 = tarItem.ParentNode.ParentNode.SubMenus;
                    tarItem.ParentNode.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup2);
                }
                else
                {
                    NotifyTreeNodeChanged();
                }
            }
        }

        /// <summary>
        /// Returns true while a menu still has room. Example: a maximum of 6 buttons with 6 in use
        /// gives false, and with 5 in use gives true.
        /// </summary>
        private bool VerifyTheChildrenLimitationOnTheMenu(UEDVDMenuTreeItemData menu)
        {
            bool retVal = false;
            int numMax = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(menu.DSMenuNodeData); // Get the max children number on this menu
            int numChildrenInUse = DVDProjectManager.Inst.GetTitleAndSubmenuCountOnMenu(menu.DSMenuNodeData);
            if (numChildrenInUse < numMax)
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Only the chapter-menu edit action is handled. It runs editgChapterCommand with the node
        /// as its parameter.
        /// </summary>
        private void DoActionOnEditNodeItemDelegate(UEDVDMenuTreeItemData node, UEDVDMenuTreeNodeType actionType)
        {
            if (actionType == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                // Edit the chapter menu node
                ICommand cmd = this.TryFindResource("editgChapterCommand") as ICommand;
                if (cmd != null)
                {
                    cmd.Execute(node);
                }
            }
        }

        /// <summary>
        /// Maps the tree's add action to a routed command and passes the node as its parameter. The
        /// commands then work on that node instead of the selection: title adds a movie, menu adds
        /// a submenu, chapter menu adds chapters, intro adds the intro video.
        /// </summary>
        private void DoActionOnAddSubItemDelegate(UEDVDMenuTreeItemData node, UEDVDMenuTreeNodeType actionType)
        {
            ICommand cmd = null;
            if (actionType == UEDVDMenuTreeNodeType.TitleNode)
            {
                // add a new movie
                cmd = this.TryFindResource("AddingMovieCommand") as ICommand;
                if (cmd != null)
                {
                    cmd.Execute(node);
                }
            }
            else if (actionType == UEDVDMenuTreeNodeType.MenuNode)
            {
                // add a new submenu
                cmd = this.TryFindResource("AddingSubmenuCommand") as ICommand;
                if (cmd != null)
                {
                    cmd.Execute(node);
                }
            }
            else if (actionType == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                // Add a new chapter
                cmd = this.TryFindResource("addingChapterCommand") as ICommand;
                if (cmd != null)
                {
                    cmd.Execute(node);
                }
            }
            else if (actionType == UEDVDMenuTreeNodeType.IntroNode)
            {
                cmd = this.TryFindResource("AddingIntroMovieCommand") as ICommand;
                if (cmd != null)
                {
                    cmd.Execute(node);
                }
            }
        }

        /// <summary>
        /// Removes a node chosen from the tree's remove action, with the window disabled during the
        /// work. Each node type goes to its own NodeOP removal helper. If the chapter panel was
        /// open, the flags switch to the media panel afterwards, without changing the column width.
        /// </summary>
        private void DoActionOnRemoveNodeItemDelegate(UEDVDMenuTreeItemData node)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
            {
                NodeOP_RemoveTitleNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
            {
                // Removing the title needs its chapter menu to be removed at the same time.
                // Get the tite index firstly
                int titleID = DVDProjectManager.Inst.GetChapterMenuLinkedTitleID(node.DSMenuNodeData);
                DVDProjectManager.Inst.DeleteChapterMenu(node.DSMenuNodeData);
                // NodeOP_RemoveTitleNodeFromTree throws for anything but a TitleNode. So once the
                // chapter menu is deleted from the project, the node is turned back into a plain
                // title before it is removed.
                node.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNode;

                NodeOP_RemoveTitleNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                || node.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
            {
                NodeOP_RemoveMenuNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                NodeOP_RemoveChapterMenuNodeFromTree(node);
            }
            else if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
            {
                NodeOP_RemoveIntroMenuNodeFromTree(node);
            }

            // After a removal the chapter panel may have nothing left to show, so the media panel
            // is selected instead.
            if (_VM.ChapterToggleButtonChecked)
            {
                _VM.ThemeToggleButtonChecked = false;
                _VM.MediaToggleButtonChecked = true;
                _VM.ChapterToggleButtonChecked = false;
            }

            (Application.Current as App).EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Rename is sent to editgChapterCommand, which acts only when the node is a chapter menu
        /// with nonzero data.
        /// </summary>
        private void DoActionOnRenameNodeItemDelegate(UEDVDMenuTreeItemData node)
        {
            // Edit the chapter node, do new functions to edit the lable of chapter node.
            ICommand cmd = this.TryFindResource("editgChapterCommand") as ICommand;
            if (cmd != null)
            {
                cmd.Execute(node);
            }
        }

        /// <summary>
        /// Depth-first search for the node whose DSMenuNodeData equals dsData. Only nodes that have
        /// children are checked or searched, so a matching leaf is never returned. The menus built
        /// here get placeholder children, so they can be found.
        /// </summary>
        private UEDVDMenuTreeItemData SearchNodeByDSDate(UEDVDMenuTreeItemData node, int dsData)
        {
            UEDVDMenuTreeItemData retNode = null;

            if (node != null && node.SubMenus.Count > 0)
            {
                if (node.DSMenuNodeData == dsData)
                {
                    retNode = node;

                }
                else
                {
                    UEDVDMenuTreeItemData retNodeTmp = null;
                    foreach (UEDVDMenuTreeItemData subItem in node.SubMenus)
                    {
                        retNodeTmp = SearchNodeByDSDate(subItem, dsData);
                        if (retNodeTmp != null)
                        {
                            retNode = retNodeTmp;
                            break;
                        }
                    }
                }
            }

            return retNode;
        }

        /// <summary>
        /// Follows the chain of first NavigationNode children down from node and returns the last
        /// node in that chain that has no navigation child. Example: root has navigation child A,
        /// and A has navigation child B, so B is returned. A null node returns null.
        /// </summary>
        private UEDVDMenuTreeItemData GetLastNavigationNodeParentNodeByDSDate(UEDVDMenuTreeItemData node)
        {
            UEDVDMenuTreeItemData retNode = null;

            if (node != null)
            {
                UEDVDMenuTreeItemData navgnNode = node.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode);
                if (navgnNode == null)
                {
                    retNode = node;
                    return retNode;
                }
                else
                {
                    UEDVDMenuTreeItemData retNodeTmp = GetLastNavigationNodeParentNodeByDSDate(navgnNode);
                    if (retNodeTmp != null)
                    {
                        retNode = retNodeTmp;
                        return retNode;
                    }
                }
            }

            return retNode;
        }

        /// <summary>
        /// Returns the first child of node that has no data set, or null when there is none or node
        /// is null.
        /// </summary>
        private UEDVDMenuTreeItemData GetFirstPlaceholderFromMenuNode(UEDVDMenuTreeItemData node)
        {
            if(node != null && node.SubMenus != null)
                return node.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            else return null;
        }

        /// <summary>
        /// Adds one video file to the project and the tree, and returns the new title node or null.
        /// A set menu with free slots is narrowed to its first free slot. A clicked placeholder is
        /// swapped for the first free slot of its menu. A full menu stays as the target. The window
        /// is disabled on entry and enabled again on the normal exit paths.
        /// </summary>
        private UEDVDMenuTreeItemData AddTitleToMenu(UEDVDMenuTreeItemData menuNode, string strTitlePath)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            UEDVDMenuTreeItemData retNode = null;

            // Always true; it is passed straight to AddTitleToProject.
            bool hideChapterInChapterMenu = true;

            UEDVDMenuTreeItemData placeHolderSelectedDiaplayNode = menuNode;
            if (placeHolderSelectedDiaplayNode.HasBeenSetData && placeHolderSelectedDiaplayNode.CountOfPlaceHolderNodes() > 0)
            {
                placeHolderSelectedDiaplayNode = placeHolderSelectedDiaplayNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            }
            else if(!placeHolderSelectedDiaplayNode.HasBeenSetData)
            {
                placeHolderSelectedDiaplayNode = GetFirstPlaceholderFromMenuNode(placeHolderSelectedDiaplayNode.ParentNode);
            }

            // A target that is still set is a menu without free slots. The project then places the
            // title itself and may create a new navigation menu.
            if (placeHolderSelectedDiaplayNode.HasBeenSetData)
            {
                // Execute the title-adding
                Array objs = DVDProjectManager.Inst.AddTitleToProject(strTitlePath, placeHolderSelectedDiaplayNode.DSMenuNodeData, true, hideChapterInChapterMenu, false) as Array;
                // A null result means the project did not add the title. The window is enabled
                // again, null is returned, and the tree is not touched.
                if (objs == null)
                {
                    (Application.Current as App).EnableAppWnd(true, true, false);
                    return retNode;
                }
                else
                {
                    // Element 2 of the result is zero when the project created no new menu. The
                    // title node is then built directly under the target menu from elements 1 and
                    // 0.
                    if ((int)objs.GetValue(2) == 0)
                    {
                        // No new menu created.
                        UEDVDMenuTreeItemData placeHolderDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(placeHolderSelectedDiaplayNode, (int)objs.GetValue(1), (int)objs.GetValue(0), true);

                        // With no new menu, the title node built from elements 1 and 0 under the
                        // target is what the method returns.
                        retNode = placeHolderDisplayNode;
                    }
                    else
                    {
                        // A new menu was just created here.
                        int newTargetID = ((int)objs.GetValue(2));
                        // A nonzero element 2 is a menu ID. It is searched for below the target,
                        // and a match is an existing node whose first free slot takes the title.
                        UEDVDMenuTreeItemData newTargetNode = SearchNodeByDSDate(placeHolderSelectedDiaplayNode, newTargetID);

                        if (newTargetID != 0 && newTargetNode != null)
                        {
                            // 0. Get the deepest place node in the submenu list
                            UEDVDMenuTreeItemData placeHolderItem = newTargetNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);

                            // The title node replaces the placeholder at the same index, so the
                            // slot order is kept. SubMenus is then replaced with a new collection
                            // so the tree redraws.
                            if (placeHolderItem != null)
                            {
                                int indexOfplaceHolder = newTargetNode.SubMenus.IndexOf(placeHolderItem);

                                //1. Create the title node and put it in place of the placeholder
                                UEDVDMenuTreeItemData titleDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(newTargetNode, (int)objs.GetValue(1), (int)objs.GetValue(0), false);

                                ObservableCollection<UEDVDMenuTreeItemData> subMenus = newTargetNode.SubMenus;
                                subMenus.RemoveAt(indexOfplaceHolder);
                                subMenus.Insert(indexOfplaceHolder, titleDisplayNode);
                                newTargetNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subMenus);

                                retNode = titleDisplayNode;
                            }
                        }
                        else // Add new title menu to menu list:
                        {
                            // No tree node exists for the new menu yet. It is created as a
                            // navigation node under the deepest navigation menu in the chain, and
                            // its label comes from element 3 and its thumbnail from its parent.
                            UEDVDMenuTreeItemData droppedNavigationNode = GetLastNavigationNodeParentNodeByDSDate(placeHolderSelectedDiaplayNode);

                            UEDVDMenuTreeItemData navigationMenuNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(droppedNavigationNode,
                                (int)objs.GetValue(2), (int)objs.GetValue(3), true);
                            //Set it as the submenunode type (or it would show as a navigation menunode in the menu list
                            navigationMenuNode.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;
                            navigationMenuNode.NodeTitle = DVDProjectManager.Inst.GetDisplayNameOnDSObjectByID((int)objs.GetValue(3));
                            navigationMenuNode.NodeThumbnail = navigationMenuNode.ParentNode.NodeThumbnail;

                            
                            UEDVDMenuTreeItemData titleDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(navigationMenuNode, (int)objs.GetValue(1), (int)objs.GetValue(0), true);

                            
                            //Add a place holder in this submenu, so that the title can be added later
                            int nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs.GetValue(3)) - 1;
                            // The title takes one button on the new navigation menu, so one fewer
                            // placeholder than the menu's maximum is added. Example: a maximum of
                            // 6 gives 5 placeholders plus the title.
                            CreatePlaceHolderNodeForMenuNode(navigationMenuNode, nPlaceHolder);

                            // return the new node back
                            retNode = titleDisplayNode;
                        }
                    }
                }

                // The target's SubMenus is replaced with a new collection so the tree control
                // notices the added nodes.
                ObservableCollection<UEDVDMenuTreeItemData> submenus_backup = placeHolderSelectedDiaplayNode.SubMenus;
                placeHolderSelectedDiaplayNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup);
            }
            else
            {

                // The target is a placeholder, so the title is added to the menu that holds it.
                UEDVDMenuTreeItemData parentNode = placeHolderSelectedDiaplayNode.ParentNode;

                // Execute the title-adding
                Array objs = DVDProjectManager.Inst.AddTitleToProject(strTitlePath, parentNode.DSMenuNodeData, true, hideChapterInChapterMenu, false) as Array;
                if (objs == null)
                {
                    (Application.Current as App).EnableAppWnd(true, true, false);
                    return retNode;
                }
                else
                {
                    // This branch builds a tree node only when the project created no new menu.
                    // The title node takes the placeholder's index, and the new node is selected
                    // in both the view model and the tree control.
                    if ((int)objs.GetValue(2) == 0)
                    {
                        // The placeholder's index is read before NodeOP_AddTitleNodeToTree
                        // overwrites that slot.
                        int nIndex = parentNode.SubMenus.IndexOf(placeHolderSelectedDiaplayNode);

                        UEDVDMenuTreeItemData newMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(parentNode, (int)objs.GetValue(1), (int)objs.GetValue(0), false);

                        NodeOP_AddTitleNodeToTree(parentNode, newMenu, nIndex);

                        _VM.SelectedMenuTreeNode = newMenu;
                        menuTree.UESetTreeSelectedNode(newMenu);

                        retNode = newMenu;
                    }
                }
            }
            (Application.Current as App).EnableAppWnd(true, true, false);
            return retNode;
        }

        /// <summary>
        /// Adds a submenu, following the same target rules as AddTitleToMenu. A set menu with free
        /// slots is narrowed to its first free slot, a placeholder is swapped for its menu's first
        /// free slot, and a full menu may make the project create a navigation menu. Each new
        /// submenu is filled with as many placeholders as its menu allows buttons.
        /// </summary>
        private void AddSubMenuToMenu(UEDVDMenuTreeItemData menuNode)
        {
            (Application.Current as App).EnableAppWnd(false, false, true);

            bool hideChapterInChapterMenu = true;

            UEDVDMenuTreeItemData placeHolderSelectedDiaplayNode = menuNode;
            if (placeHolderSelectedDiaplayNode.HasBeenSetData && placeHolderSelectedDiaplayNode.CountOfPlaceHolderNodes() > 0)
            {
                placeHolderSelectedDiaplayNode = placeHolderSelectedDiaplayNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);
            }
            else if (!placeHolderSelectedDiaplayNode.HasBeenSetData)
            {
                placeHolderSelectedDiaplayNode = GetFirstPlaceholderFromMenuNode(placeHolderSelectedDiaplayNode.ParentNode);
            }

            // The result array is indexed the same way as in AddTitleToMenu: element 2 is zero
            // when no new menu was created.
            if (placeHolderSelectedDiaplayNode.HasBeenSetData)
            {
                object[] objs = (object[])DVDProjectManager.Inst.AddSubMenuToProject(placeHolderSelectedDiaplayNode.DSMenuNodeData, hideChapterInChapterMenu);
                if ((int)objs[2] == 0)
                {
                    // No new menu created.
                    UEDVDMenuTreeItemData newMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(placeHolderSelectedDiaplayNode, (int)objs[1], (int)objs[0], true);

                    // Add several place holder for this submenu
                    int nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs[0]);
                    // A new submenu starts empty, so it gets the full button count of
                    // placeholders. Example: a maximum of 6 gives 6 empty slots.
                    CreatePlaceHolderNodeForMenuNode(newMenu, nPlaceHolder);

                }
                else
                {
                    // Frist get the id
                    int newTargetID = ((int)objs[2]);
                    // A nonzero element 2 names an existing menu below the target. Its first free
                    // slot receives the submenu node.
                    UEDVDMenuTreeItemData newTargetNode = SearchNodeByDSDate(placeHolderSelectedDiaplayNode, newTargetID);

                    if (newTargetID != 0 && newTargetNode != null)
                    {
                        // 0. Get the deepest place node in the submenu list
                        UEDVDMenuTreeItemData placeHolderItem = newTargetNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);

                        if (placeHolderItem != null)
                        {
                            int indexOfplaceHolder = newTargetNode.SubMenus.IndexOf(placeHolderItem);

                            //1. Create the submenu node and put it in place of the placeholder
                            UEDVDMenuTreeItemData submenuDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(newTargetNode, (int)objs[1], (int)objs[0], false);

                            // Add several place holder for this submenu
                            int nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs[0]);
                            // The submenu gets its placeholders before it replaces the free slot.
                            // The collection is then swapped so the tree redraws.
                            CreatePlaceHolderNodeForMenuNode(submenuDisplayNode, nPlaceHolder);

                            ObservableCollection<UEDVDMenuTreeItemData> subMenus = newTargetNode.SubMenus;
                            subMenus.RemoveAt(indexOfplaceHolder);
                            subMenus.Insert(indexOfplaceHolder, submenuDisplayNode);
                            newTargetNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subMenus);
                        }
                    }
                    else
                    {
                        // A new menu have been created in this circumstance.
                        UEDVDMenuTreeItemData droppedNavigationNode = GetLastNavigationNodeParentNodeByDSDate(placeHolderSelectedDiaplayNode);
                        // The deepest navigation menu must exist here, because the new navigation
                        // node is attached to it.
                        System.Diagnostics.Debug.Assert(droppedNavigationNode != null);

                        UEDVDMenuTreeItemData navigationMenuNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(droppedNavigationNode,
                            (int)objs[2], (int)objs[3], true);
                        //Set it as the submenunode type (or it would show as a navigation menunode in the menu list
                        navigationMenuNode.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;
                        navigationMenuNode.NodeTitle = DVDProjectManager.Inst.GetDisplayNameOnDSObjectByID((int)objs[3]);
                        navigationMenuNode.NodeThumbnail = navigationMenuNode.ParentNode.NodeThumbnail;

                        UEDVDMenuTreeItemData titleDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(navigationMenuNode, (int)objs[1], (int)objs[0], true);
                        // Add several place holder for this submenu
                        int nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs[0]);
                        // The new submenu under the navigation node gets a full set of
                        // placeholders.
                        CreatePlaceHolderNodeForMenuNode(titleDisplayNode, nPlaceHolder);

                        //Add a place holder in this submenu, so that the title can be added later
                        nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs[3]) - 1;
                        // The navigation menu gets one fewer placeholder than its maximum, because
                        // the submenu already takes one button.
                        CreatePlaceHolderNodeForMenuNode(navigationMenuNode, nPlaceHolder);
                    }

                    
                }

            }
            else
            {
                UEDVDMenuTreeItemData parentNode = placeHolderSelectedDiaplayNode.ParentNode;

                // Execute the submenu-adding
                object[] objs = (object[])DVDProjectManager.Inst.AddSubMenuToProject(parentNode.DSMenuNodeData, hideChapterInChapterMenu);
                // The placeholder branch is handled only when the project created no new menu. The
                // submenu replaces the placeholder in place and is selected.
                if ((int)objs[2] == 0)
                {
                    UEDVDMenuTreeItemData newMenu = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(parentNode, (int)objs[1], (int)objs[0], false);

                    int placeHolderIndex = parentNode.SubMenus.IndexOf(placeHolderSelectedDiaplayNode);
                    // Assigning through the indexer replaces the placeholder at the same position
                    // instead of appending.
                    parentNode.SubMenus[placeHolderIndex] = newMenu;

                    

                    // Add several place holder for this submenu
                    int nPlaceHolder = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs[0]);
                    CreatePlaceHolderNodeForMenuNode(newMenu, nPlaceHolder);
                    

                    // Select the new submenu so the menu editor shows it
                    _VM.SelectedMenuTreeNode = newMenu;
                    menuTree.UESetTreeSelectedNode(newMenu);
                }
            }

            // Redraw step. If the target has no parent, or its parent is the intro node, the whole
            // root is re-added. Otherwise the parent's SubMenus collection is replaced. In the
            // full-menu branch the target is the menu itself, so the menu's parent is refreshed.
            if (placeHolderSelectedDiaplayNode.ParentNode == null || (placeHolderSelectedDiaplayNode.ParentNode != null && placeHolderSelectedDiaplayNode.ParentNode.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)) // Here assume the first menu add a menu, this may not be true if the intro menu is added
            {
                NotifyTreeNodeChanged();
            }
				
			else
            {
                ObservableCollection<UEDVDMenuTreeItemData> submenus_backup = placeHolderSelectedDiaplayNode.ParentNode.SubMenus;
                placeHolderSelectedDiaplayNode.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup);
            }

            (Application.Current as App).EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Appends nPlaceHolderNumbers new child nodes labelled "title/menu" to menuNode. A count
        /// of zero or less adds nothing.
        /// </summary>
        private void CreatePlaceHolderNodeForMenuNode(UEDVDMenuTreeItemData menuNode, int nPlaceHolderNumbers)
        {
            for (int i = 0; i < nPlaceHolderNumbers; i++)
            {
                UEDVDMenuTreeItemData subMenu = new UEDVDMenuTreeItemData(menuNode, "title/menu");
                menuNode.SubMenus.Add(subMenu);
            }
        }

        /// <summary>
        /// Moves a dragged title or menu (src) onto a target (tar). The order matters: the tree
        /// node is first turned into a placeholder or removed, then its button is unlinked from the
        /// old menu, and the returned object is linked under the target menu. src then takes the
        /// new button id and parent and is placed in the target's first free slot. A new navigation
        /// menu is built when the project creates one.
        /// </summary>
        void RefreshProjectDataForDragTreeNode(UEDVDMenuTreeItemData tar, UEDVDMenuTreeItemData src)
        {
            if (src.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
            {
                UEDVDMenuTreeItemData parentMenu = src.ParentNode;

                if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                {
                    // Always true; it is passed to LinkButtonToMenu for titles moved onto a menu.
                    bool hideChapterInChapterMenu = true; // Default hide the chapter

                    // Runs while src.ParentNode still names the old menu, because the helper finds
                    // the slot to clear through that parent.
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    object obj = DVDProjectManager.Inst.RemoveButtonFromMenu(parentMenu.DSMenuNodeData, src.DSMenuNodeData, true);
                    // If unlinking returns nothing, no relink happens. src has already been taken
                    // out of the tree, and only the target collection is refreshed afterwards.
                    if (obj != null)
                    {
                        int titleIndex = DVDProjectManager.Inst.GetObjectIDFromDSData(obj);

                        Array objs = DVDProjectManager.Inst.LinkButtonToMenu(tar.DSMenuNodeData, titleIndex, true, hideChapterInChapterMenu) as Array;
                        // Element 2 is zero when no new menu was created. src is then re-parented
                        // and placed in the first UnKnownNode slot of the target. If the target
                        // has no such slot, src is not put back into the tree.
                        if ((int)objs.GetValue(2) == 0)
                        {
                            // Insert a new title node
                            src.ParentNode = tar;
                            src.DSMenuNodeData = (int)objs.GetValue(1);

                            // Free slots are found here by the UnKnownNode type, while the add
                            // methods look for HasBeenSetData false.
                            UEDVDMenuTreeItemData placeHolderTar = tar.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode);
                            if (placeHolderTar != null)
                            {
                                int indexOfplaceHolder = tar.SubMenus.IndexOf(placeHolderTar);
                                if (indexOfplaceHolder >= 0)
                                {
                                    NodeOP_AddTitleNodeToTree(tar, src, indexOfplaceHolder);
                                }
                                
                            }
                        }
                        else
                        {
                            // A new menu have been created in this circumstance.
                            // Frist get the id
                            int newTargetID = ((int)objs.GetValue(2));
                            // A nonzero element 2 is searched for below the target. A match takes
                            // a newly built title node in its first free slot; src itself is not
                            // reused in this case.
                            UEDVDMenuTreeItemData newTargetNode = SearchNodeByDSDate(tar, newTargetID);

                            if (newTargetID != 0 && newTargetNode != null)
                            {
                                // 0. Get the deepest place node in the submenu list
                                UEDVDMenuTreeItemData placeHolderItem = newTargetNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);

                                if (placeHolderItem != null)
                                {
                                    int indexOfplaceHolder = newTargetNode.SubMenus.IndexOf(placeHolderItem);

                                    UEDVDMenuTreeItemData titleDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(newTargetNode, (int)objs.GetValue(1), (int)objs.GetValue(0), false);

                                    ObservableCollection<UEDVDMenuTreeItemData> subMenus = newTargetNode.SubMenus;
                                    subMenus.RemoveAt(indexOfplaceHolder);
                                    subMenus.Insert(indexOfplaceHolder, titleDisplayNode);
                                    newTargetNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subMenus);
                                }
                            }
                            else
                            {
                                // A new menu have been created in this circumstance.
                                UEDVDMenuTreeItemData droppedNavigationNode = GetLastNavigationNodeParentNodeByDSDate(tar);

                                // The new menu gets a navigation node under the deepest navigation
                                // menu, a new title node, and one fewer placeholder than its
                                // maximum.
                                UEDVDMenuTreeItemData navigationMenuNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(droppedNavigationNode,
                                    (int)objs.GetValue(2), (int)objs.GetValue(3), true);
                                //Set it as the submenunode type (or it would show as a navigation menunode in the menu list
                                navigationMenuNode.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;

                                UEDVDMenuTreeItemData titleDisplayNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSData(navigationMenuNode, (int)objs.GetValue(1), (int)objs.GetValue(0), true);

                                //Add a place holder in this submenu, so that the title can be added later
                                int nPlaceHolderMenu = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs.GetValue(3)) - 1;
                                CreatePlaceHolderNodeForMenuNode(navigationMenuNode, nPlaceHolderMenu);
                            }
                        }

                    }

                    // The target's SubMenus collection is replaced so the tree redraws after the
                    // move.
                    ObservableCollection<UEDVDMenuTreeItemData> submenus_backup = tar.SubMenus;
                    tar.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup);
                }
                else if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                {
                    // Use the first placeholder of the parent menu as the target
                    UEDVDMenuTreeItemData tarReal = GetFirstPlaceholderFromMenuNode(tar.ParentNode);
                    // Dropping on a placeholder moves the target to the first free slot of that
                    // placeholder's menu, so titles fill slots from the front.
                    if(tarReal != null)
                    {
                        tar = tarReal;
                    }

                    // Same order as above: tree slot first, then unlink. The link to the
                    // placeholder's menu passes false as its last argument here.
                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    object obj = DVDProjectManager.Inst.RemoveButtonFromMenu(parentMenu.DSMenuNodeData, src.DSMenuNodeData, true);
                    int titleIndex = DVDProjectManager.Inst.GetObjectIDFromDSData(obj);

                    Array objs = DVDProjectManager.Inst.LinkButtonToMenu(tar.ParentNode.DSMenuNodeData, titleIndex, true, false) as Array;

                    // Insert a new title node
                    src.DSMenuNodeData = (int)objs.GetValue(1);
                    src.ParentNode = tar.ParentNode;

                    // src takes the chosen placeholder's index in the menu.
                    int indexOfplaceHolder = tar.ParentNode.SubMenus.IndexOf(tar);
                    if (indexOfplaceHolder >= 0)
                    {
                        NodeOP_AddTitleNodeToTree(tar.ParentNode, src, indexOfplaceHolder);
                    }
                }
            }
            else if (src.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode)
            {
                // A dragged menu follows the same steps as a title. Its LinkButtonToMenu call
                // passes false as the third argument where titles pass true, and src keeps its own
                // subtree when it is moved.
                if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                    || tar.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                {

                    bool hideChapterInChapterMenu = true; // Default hide the chapter

                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    // src.ParentNode still points at the old menu, because the helper above only
                    // changes the parent's children.
                    object obj = DVDProjectManager.Inst.RemoveButtonFromMenu(src.ParentNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    int submenuIndex = DVDProjectManager.Inst.GetObjectIDFromDSData(obj);

                    Array objs = DVDProjectManager.Inst.LinkButtonToMenu(tar.DSMenuNodeData, submenuIndex, false, hideChapterInChapterMenu) as Array;
                    // With no new menu, the submenu node goes into the first UnKnownNode slot of
                    // the target, the same way as titles.
                    if ((int)objs.GetValue(2) == 0)
                    {
                        // Insert the submenu node
                        src.ParentNode = tar;
                        src.DSMenuNodeData = (int)objs.GetValue(1);

                        UEDVDMenuTreeItemData placeHolderTar = tar.SubMenus.FirstOrDefault(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode);
                        if (placeHolderTar != null)
                        {
                            int indexOfplaceHolder = tar.SubMenus.IndexOf(placeHolderTar);
                            if (indexOfplaceHolder >= 0)
                            {
                                NodeOP_AddTitleNodeToTree(tar, src, indexOfplaceHolder);
                            }
                        }
                    }
                    else
                    {
                        // A new menu have been created in this circumstance.
                        // Frist get the id
                        int newTargetID = ((int)objs.GetValue(2));
                        UEDVDMenuTreeItemData newTargetNode = SearchNodeByDSDate(tar, newTargetID);

                        if (newTargetID != 0 && newTargetNode != null)
                        {
                            // 0. Get the deepest place node in the submenu list
                            UEDVDMenuTreeItemData placeHolderItem = newTargetNode.SubMenus.FirstOrDefault(p => p.HasBeenSetData == false);

                            if (placeHolderItem != null)
                            {
                                int indexOfplaceHolder = newTargetNode.SubMenus.IndexOf(placeHolderItem);

                                ObservableCollection<UEDVDMenuTreeItemData> subMenus = newTargetNode.SubMenus;
                                // Unlike the title case, src itself, with its children, is put
                                // into the free slot of the menu that was found.
                                src.ParentNode = newTargetNode;
                                src.DSMenuNodeData = (int)objs.GetValue(1);
                                subMenus.RemoveAt(indexOfplaceHolder);
                                subMenus.Insert(indexOfplaceHolder, src);
                                newTargetNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subMenus);
                            }
                        }
                        else
                        {
                            // A new menu have been created in this circumstance.
                            UEDVDMenuTreeItemData droppedNavigationNode = GetLastNavigationNodeParentNodeByDSDate(tar);

                            UEDVDMenuTreeItemData navigationMenuNode = DVDProjectManager.Inst.CreateDVDMenuTreeItemDataFromDSMenuData(droppedNavigationNode,
                                (int)objs.GetValue(2), (int)objs.GetValue(3), true);
                            //Set it as the submenunode type (or it would show as a navigation menunode in the menu list
                            navigationMenuNode.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;

                            // src is appended under the new navigation node, followed by one fewer
                            // placeholder than the menu's maximum. The target collection is then
                            // replaced.
                            src.ParentNode = navigationMenuNode;
                            src.DSMenuNodeData = (int)objs.GetValue(1);
                            navigationMenuNode.SubMenus.Add(src);

                            //Add a place holder in this submenu, so that the title can be added later
                            int nPlaceHolderMenu = DVDProjectManager.Inst.GetMaxButtonCountOnMenu((int)objs.GetValue(3)) - 1;
                            CreatePlaceHolderNodeForMenuNode(navigationMenuNode, nPlaceHolderMenu);

                            ObservableCollection<UEDVDMenuTreeItemData> submenus_backup = tar.SubMenus;
                            tar.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup);
                        }
                    }
                
                }
                else if (tar.DSMenuNodeType == UEDVDMenuTreeNodeType.UnKnownNode)
                {
                    // Use the first placeholder of the parent menu as the target
                    UEDVDMenuTreeItemData tarReal = GetFirstPlaceholderFromMenuNode(tar.ParentNode);
                    // As with titles, a placeholder target becomes the first free slot of its
                    // menu, and that menu receives the link.
                    if (tarReal != null)
                    {
                        tar = tarReal;
                    }
                    UEDVDMenuTreeItemData parentMenu = tar.ParentNode;

                    NodeOP_RemoveNodeOrResetToPlaceHolder(src);
                    object obj = DVDProjectManager.Inst.RemoveButtonFromMenu(src.ParentNode.DSMenuNodeData, src.DSMenuNodeData, true);
                    int submenuIndex = DVDProjectManager.Inst.GetObjectIDFromDSData(obj);

                    Array objs = DVDProjectManager.Inst.LinkButtonToMenu(parentMenu.DSMenuNodeData, submenuIndex, false, false) as Array;

                    // Insert the submenu node
                    src.DSMenuNodeData = (int)objs.GetValue(1);
                    src.ParentNode = parentMenu;


                    // The submenu is placed at the chosen placeholder's index when it is found in
                    // the menu.
                    int indexOfplaceHolder = parentMenu.SubMenus.IndexOf(tar);
                    if (indexOfplaceHolder >= 0)
                    {
                        NodeOP_AddTitleNodeToTree(parentMenu, src, indexOfplaceHolder);
                    }
                }
            }
        }

        /// <summary>
        /// Forces the tree control to rebuild by removing the root node and adding the same node
        /// back. An empty root collection is left as it is.
        /// </summary>
        private void NotifyTreeNodeChanged()
        {
            if (_VM.DVDMenuTreeRootNode.Count > 0)
            {

                UEDVDMenuTreeItemData menuRoot = _VM.DVDMenuTreeRootNode[0];
                _VM.DVDMenuTreeRootNode.Clear();
                _VM.DVDMenuTreeRootNode.Add(menuRoot);
            }
        }

        /// <summary>
        /// Builds the chapter menu node for a title after the project has created or edited its
        /// chapter menu. The title becomes a TitleNavigationNode whose only child is a copy of the
        /// chapter menu. Thumbnails are refreshed and the selection moves to the chapter menu. The
        /// window is enabled again even when no chapter menu comes back.
        /// </summary>
        private async Task AddOrEditChapterNode(UEDVDMenuTreeItemData titleNode)
        {

            UEDVDMenuTreeItemData topMenu = await DVDProjectManager.Inst.CreateChapterMenuNodeAsync(titleNode.DSMenuNodeData);
            if (topMenu != null)
            {
                // Update the titlenode with the new information of the chapter node returned
                topMenu.ParentNode = titleNode;
                // The chapter menu node gets the title's DSMenuNodeData, so it carries the same id
                // as its title.
                topMenu.DSMenuNodeData = titleNode.DSMenuNodeData;

                titleNode.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNavigationNode;
                // A deep copy, not the node returned by the project, is what goes into the tree.
                // Its parent is set again so it points at the title.
                UEDVDMenuTreeItemData topMenuTmp = _VM.DeepCopyTreeNode(topMenu);
                topMenuTmp.ParentNode = titleNode; // Note here the parent nodes of these two trees are the same 
                titleNode.SubMenus.Clear();
                titleNode.SubMenus.Add(topMenuTmp);

                // Replacing the grandparent's collection makes the tree redraw the title with its
                // new child.
                ObservableCollection<UEDVDMenuTreeItemData> submenus_backup2 = titleNode.ParentNode.SubMenus;
                titleNode.ParentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(submenus_backup2);

                _VM.StartTasksToRetrieveTreeNodeThumbnails();

                if (_VM.SelectedMenuTreeNode != null)
                {
                    // Swap the selection status
                    this.Focus(); // Shift the focus from property control to the main window
                    // The old node is deselected before the new one is selected, so only one node
                    // shows as selected. Requerying commands then updates button states for the
                    // chapter menu.
                    _VM.SelectedMenuTreeNode.IsSelected = false;
                    _VM.SelectedMenuTreeNode = topMenuTmp;
                    _VM.SelectedMenuTreeNode.IsSelected = true;
                    CommandManager.InvalidateRequerySuggested(); // Re-sampling the Enable Or Disable status of menu items
                }
            }

            (Application.Current as App).EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Adds every title of a transferred project under node, with its chapter points. For each
        /// title the file must exist, and the chapter points are checked against the video length.
        /// The user confirms dropping bad points, the title is added, and the chapter menu is built
        /// with the kept points and their labels. Any failure or refusal ends the whole loop, so
        /// later titles are skipped.
        /// </summary>
        private async Task AddTransferTitleWithChapterPoints(UEDVDMenuTreeItemData node, TitleTransfer transfer)
        {
            // return: chapter nodes in display order
            Func<UEDVDMenuTreeItemData, UEDVDMenuTreeItemData[]> ResolveChapterNodesForNamesFunc = null;
            // Recursively collects chapter nodes in display order. Direct ChapterNode children
            // come first, then the chapters inside child chapter menus or chapter navigation
            // nodes. For a title-with-chapters node, its first child (the chapter menu) is
            // searched.
            ResolveChapterNodesForNamesFunc = (tNode) =>
            {
                List<UEDVDMenuTreeItemData> nodes = new List<UEDVDMenuTreeItemData>();
                // Chapter node must be located BEFORE the menu node.

                foreach (UEDVDMenuTreeItemData subNode in tNode.SubMenus)
                {
                    var chapterNode = subNode;
                    if (chapterNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode)
                    {
                        nodes.Add(chapterNode);
                    }
                }
                foreach (UEDVDMenuTreeItemData subNode in tNode.SubMenus)
                {

                    var menuNode = subNode;
                    if (menuNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode
						|| menuNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode)
                    {
                        var chapterNodes = ResolveChapterNodesForNamesFunc(menuNode);
                        if (chapterNodes.Length > 0)
                        {
                            nodes.AddRange(chapterNodes);
                        }
                    }

                    if (menuNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
                    {
                        // AddOrEditChapterNode gives a title-with-chapters node exactly one child,
                        // the chapter menu, so index 0 is that menu.
                        var chapterNodes = ResolveChapterNodesForNamesFunc(menuNode.SubMenus[0]);
                        if (chapterNodes.Length > 0)
                        {
                            nodes.AddRange(chapterNodes);
                        }
                    }
                }
                return nodes.ToArray();
            };

            // Nothing is added without a transfer, or when the target is the intro node.
            if (transfer == null || node.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
            {
                return;
            }

            for (int nTitle = 0; nTitle < transfer.Project.Titles.Count; nTitle++)
            {
                TitleNode title = transfer.Project.Titles.ElementAtOrDefault(nTitle);
                string titleFullName = Path.Combine(title.titleFilePath, title.titleFileName);
                // A missing video file ends the whole transfer at that title.
                if (!File.Exists(titleFullName))
                {
                    return;
                }

                UEFileItem titleFullNameItem = new UEFileItem();
                titleFullNameItem.fullFileName = titleFullName;
                // The video duration is divided by 1000.0 before the markers are checked. The
                // result holds the accepted points and flags for points near the start, near the
                // end or too close together.
                IDictionary<string, object> results = ChapterMarkHelper.CheckMarkers(title.Chapters, titleFullNameItem.VideoFileDuration / 1000.0);
                // More than 99 accepted points is refused. The message is shown on the UI thread
                // through the dispatcher, and the transfer stops.
                if ((results["OKPoints"] as IList<ChapterItem>).Count > 99)
                {
                    System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
                    dispatcher.Invoke(() =>
                    {
                        string msgb = (Application.Current as App).GetStringResource("ChapterDet_Max_Chapter_Num");
                        System.Windows.MessageBox.Show(msgb, "", System.Windows.MessageBoxButton.OK);
                    });

                    return;
                }

                string msg;
                msg = string.Empty;
                // Each warning line is appended. Every line after the first starts with a newline,
                // so a message that has only the end warning begins with an empty line.
                if ((bool)results["CloseToStart"])
                {
                    msg += (Application.Current as App).GetStringResource("ChapterDet_Chapter_Close_To_Start");
                }
                if ((bool)results["CloseToEnd"])
                {
                    msg += "\n" + (Application.Current as App).GetStringResource("ChapterDet_Chapter_Close_To_End");
                }
                if ((bool)results["CloseToPoint"])
                {
                    msg += "\n" + (Application.Current as App).GetStringResource("ChapterDet_Chapter_Too_Short_Recreate");
                }
                if (!string.IsNullOrEmpty(msg))
                {
                    System.Windows.Threading.Dispatcher dispatcher = Application.Current.Dispatcher;
                    // When HideChapter returns true, no question is shown and the answer counts as
                    // yes. Otherwise a Yes/No box on the UI thread decides.
                    bool resultDispatch = dispatcher.Invoke<bool>(() =>
                    {
                        return UtilityFunction.HideChapter() ? true : System.Windows.MessageBox.Show(msg, "", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                    });
                    if (resultDispatch)
                    {
                        // Accepting replaces the title's chapters with only the accepted points.
                        // Declining ends the whole transfer.
                        IList<ChapterItem> okPoints = (results["OKPoints"] as IList<ChapterItem>);
                        title.Chapters.Clear();
                        title.Chapters.AddRange(okPoints);
                    }
                    else
                    {
                        return;
                    }
                }

                // AddTitleToMenu enables the window again before it returns, so the window is
                // disabled again for the chapter work that follows.
                UEDVDMenuTreeItemData titleTreeNode = AddTitleToMenu(node, titleFullName);
                (Application.Current as App).EnableAppWnd(false, false, true);

                if (titleTreeNode != null)
                {
                    List<KeyValuePair<string, double>> chapters;
                    chapters = new List<KeyValuePair<string, double>>();
                    // Chapter nodes are renamed only when at least one chapter has a non-empty
                    // label.
                    bool bShouldResolveChapterNames = false;
                    foreach (ChapterItem x in title.Chapters)
                    {
                        // Each chapter becomes a label and a time in seconds, in the title's
                        // chapter order.
                        chapters.Add(new KeyValuePair<string, double>(x.DisplayLabel, x.ToSeconds()));
                        if (!string.IsNullOrEmpty(x.DisplayLabel))
                        {
                            bShouldResolveChapterNames = true;
                        }
                    }

                    changePreviewSizebyChapterRatio();

                    // The project builds the chapter menu from the chapters and then runs the
                    // callback. The callback builds the tree nodes and, if needed, copies the
                    // labels onto the chapter nodes.
                    DVDProjectManager.Inst.AddOrEditChapterMenu(titleTreeNode.DSMenuNodeData, async () =>
                    {
                        await AddOrEditChapterNode(titleTreeNode);
                        if (bShouldResolveChapterNames == true)
                        {
                            var chapterNodes = ResolveChapterNodesForNamesFunc(titleTreeNode);
                            if (chapterNodes.Length > 0)
                            {
                                // Labels are matched to nodes with an offset m: 0 if the title has
                                // a chapter 00, otherwise 1. Example: 4 nodes, 4 labels and no
                                // chapter 00 give m = 1. Labels 0 to 2 go to nodes 1 to 3, and
                                // label 3 finds no node.
                                for (int nChapter = Math.Min(chapterNodes.Length, chapters.Count), m = title.HasChapter00() ? 0 : 1, i = 0; i < nChapter; i++)
                                {
                                    if (i + m < chapterNodes.Length)
                                    {
                                        // The node's label changes only when the project accepts
                                        // the rename.
                                        if (DVDProjectManager.Inst.RenameProjectNodeTitle(chapterNodes[i + m].DSMenuNodeData, chapters.ElementAt(i).Key))
                                        {
                                            chapterNodes[i + m].NodeTitle = chapters.ElementAt(i).Key;
                                        }
                                    }
                                }
                            }
                            // Reset after one pass.
                            bShouldResolveChapterNames = false;
                        }
                    },
                    chapters, title.Chapters);
                }

                (Application.Current as App).EnableAppWnd(true, true, false);
            }
        }

        #region Tree node operations

        /// <summary>
        /// Clears a node's slot in its parent menu. While the menu's button count in use is at most
        /// its maximum, the node is replaced by a new empty node at the same index, so the slot
        /// count stays fixed. Above the maximum, the node is removed and the collection replaced.
        /// Example: maximum 6 with 6 in use gives a placeholder, and 7 in use removes the node.
        /// </summary>
        private void NodeOP_RemoveNodeOrResetToPlaceHolder(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                UEDVDMenuTreeItemData parentNode = node.ParentNode;

                int numChildrenMaxNumber = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(parentNode.DSMenuNodeData);
                int numChildrenInUse = DVDProjectManager.Inst.GetTitleAndSubmenuCountOnMenu(parentNode.DSMenuNodeData);

                if (numChildrenInUse <= numChildrenMaxNumber)
                {
                    int nIndex = parentNode.SubMenus.IndexOf(node);
                    if (nIndex >= 0)
                    {
                        // The empty-labelled node fills the freed slot so the menu keeps its
                        // layout.
                        UEDVDMenuTreeItemData newPlaceHolderNode = new UEDVDMenuTreeItemData(parentNode, "");
                        parentNode.SubMenus.RemoveAt(nIndex);
                        parentNode.SubMenus.Insert(nIndex, newPlaceHolderNode);
                    }
                    else
                    {
                        // A node missing from its parent's children means the tree and the project
                        // disagree, so an exception is thrown.
                        throw new Exception("Node index is not correct");
                    }
                }
                else
                {
                    ObservableCollection<UEDVDMenuTreeItemData> tmpSubMenus = parentNode.SubMenus;
                    tmpSubMenus.Remove(node);
                    parentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(tmpSubMenus);
                }
            }
        }

        /// <summary>
        /// Removes a title from the project first and then clears its tree slot. Any other node
        /// type throws, which is why callers turn title-with-chapters nodes back into titles first.
        /// </summary>
        private void NodeOP_RemoveTitleNodeFromTree(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                {
                    DVDProjectManager.Inst.RemoveButtonFromProject(node.ParentNode.DSMenuNodeData, node.DSMenuNodeData, true);
                    NodeOP_RemoveNodeOrResetToPlaceHolder(node);
                    return;
                }
                else
                {
                    throw new Exception("Node MUST be a title node");
                }
            }
        }

        /// <summary>
        /// Removes a menu or navigation menu. Its titles and nested menus are removed from the
        /// project first, then the menu is deleted from its parent. A navigation node is taken out
        /// of the tree completely, while a menu leaves a placeholder or is removed depending on the
        /// parent's button count.
        /// </summary>
        private void NodeOP_RemoveMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || node.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                {
                    CleanMenuTitles(node); // The movie should be removed before the menu, otherwise the movie removing function would not work.
                    UEDVDMenuTreeItemData parentMenu = node.ParentNode;
                    if (parentMenu != null)
                    {
                        DVDProjectManager.Inst.DeleteSubmenufromSubmenu(parentMenu.DSMenuNodeData, node.DSMenuNodeData, true, true);
                        // Navigation menus never leave a placeholder behind.
                        if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                        {
                            ObservableCollection<UEDVDMenuTreeItemData> subMenus = parentMenu.SubMenus;
                            subMenus.Remove(node);
                            parentMenu.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(subMenus); 
                        }
                        else
                        {
                            NodeOP_RemoveNodeOrResetToPlaceHolder(node); //also remove the menu itself if its subnodes/submenu are removed or reset to placeholder.
                        }
                    }
                    return;
                }
                else
                {
                    // Any other node type throws.
                    throw new Exception("Node MUST be a menu/intro-node/chapter node");
                }
            }
        }

        /// <summary>
        /// Deletes a chapter menu from the project and turns its parent back into a plain title
        /// with no children. If the chapter panel was open, the flags switch to media.
        /// </summary>
        private void NodeOP_RemoveChapterMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            if (node != null)
            {
                if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode)
                {
                    UEDVDMenuTreeItemData pNode = node.ParentNode;

                    DVDProjectManager.Inst.DeleteChapterMenu(node.DSMenuNodeData);
                    // The parent becomes a TitleNode again, so the title can take a new chapter
                    // menu and can be removed by the title helper.
                    pNode.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNode;
                    pNode.SubMenus.Clear();
                    if (_VM.ChapterToggleButtonChecked)
                    {
                        _VM.ThemeToggleButtonChecked = false;
                        _VM.MediaToggleButtonChecked = true;
                        _VM.ChapterToggleButtonChecked = false;
                    }
                }
                else
                {
                    throw new Exception("Node MUST be chapter menu");
                }
            }
            return;
        }

        /// <summary>
        /// Clears the intro video. The intro node is taken from the view model instead of the
        /// argument. Its thumbnail and flag are reset and it gets the drag-here label. The project
        /// is changed only when the root node exists; otherwise an exception is thrown.
        /// </summary>
        private void NodeOP_RemoveIntroMenuNodeFromTree(UEDVDMenuTreeItemData node)
        {
            // node is not useful in this situation.
            UEDVDMenuTreeItemData introMovieNode = _VM.GetIntroNode();
            if (introMovieNode != null && introMovieNode.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
            {
                UEDVDMenuTreeItemData rootMenu = _VM.GetRootNode();
                if (rootMenu != null && rootMenu.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                {
                    DVDProjectManager.Inst.RemoveIntroVideo();
                    introMovieNode.NodeThumbnail = null;
                    introMovieNode.HasBeenSetData = false;
                    introMovieNode.NodeTitle = _VM.GetStringResourceFromApplicationController("Drag_Intro_Video_Label");
                }
                else
                {
                    throw new Exception("The root menu is missing");
                }
            }
        }

        /// <summary>
        /// Puts a node into a parent's children. A non-negative index overwrites that slot and
        /// replaces the collection so the tree redraws; the index must already exist. The default
        /// -1 appends to the existing collection without replacing it.
        /// </summary>
        private void NodeOP_AddTitleNodeToTree(UEDVDMenuTreeItemData parentNode, UEDVDMenuTreeItemData titleNode, int titlePositionIndex = -1)
        {

            if (parentNode != null && titleNode != null)
            {
                ObservableCollection<UEDVDMenuTreeItemData> tmpSubMenus = parentNode.SubMenus;
                if (titlePositionIndex >= 0)
                {
                    tmpSubMenus[titlePositionIndex] = titleNode;
                    parentNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(tmpSubMenus);
                }
                else
                {
                    tmpSubMenus.Add(titleNode);
                }
            }
        }

        /// <summary>
        /// Recursively removes a menu's contents from the project only. Titles are unlinked. Nested
        /// menus are cleaned before they are deleted, so their titles go first. Title-with-chapters
        /// and chapter nodes have their chapter menus deleted. The tree nodes are left in place for
        /// the caller to handle.
        /// </summary>
        private void CleanMenuTitles(UEDVDMenuTreeItemData menuNode)
        {
            // Note: Here NO NEED to update UI control
            foreach (UEDVDMenuTreeItemData subItem in menuNode.SubMenus)
            {
                if (subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode)
                {
                    DVDProjectManager.Inst.RemoveButtonFromProject(menuNode.DSMenuNodeData, subItem.DSMenuNodeData, false);
                }
                else if (subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode
                    || subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                {
                    CleanMenuTitles(subItem);
                    DVDProjectManager.Inst.DeleteSubmenufromSubmenu(menuNode.DSMenuNodeData, subItem.DSMenuNodeData, true, false);
                }
                else if (subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode
                    || subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode
                    || subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode
                    || subItem.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode)
                {
                    DVDProjectManager.Inst.DeleteChapterMenu(subItem.DSMenuNodeData);
                }
            }
        }
        #endregion

        #endregion

        #region Binding commands to avoid illegal clicking
        /// <summary>
        /// Marks the command as handled so it does nothing further while the burn panels are
        /// active.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
        }
        /// <summary>
        /// Cancels the running burn, then sets the panel state to Cancel.
        /// </summary>
        private void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.CancelBurning();
            _VM.BurningUIState = UIStateType.Cancel;
        }
        private void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The done button asks the view model to hide the burn panels.
            _VM.OnBurningUIHidden();
        }
        private void cmdBindingDiscLabeler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Each of these buttons returns the burn panels to the Normal state without doing
            // anything else.
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingContinue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            _VM.BurningUIState = UIStateType.Normal;
        }
        private void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The error OK button hides the burn panels, the same as the done button.
            _VM.OnBurningUIHidden();
        }

        #endregion

        #region Volume Panel
        private void CanExecute_showVolumeControlCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_showVolumeControlCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the volume popup. The button icon is updated when the popup closes.
            volumePanel.IsOpen = true;
        }

        /// <summary>
        /// Picks the volume button icon from the current volume when the popup closes. Example: 0
        /// gives volumeicon0, 10 gives volumeicon1, 30 gives volumeicon2, and 50 or more gives
        /// volumeicon3.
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

            // Template parts can be found only after the button's template has been applied. If
            // either image is missing, the icon is left unchanged.
            Image imgNormal = showVolumeBtn.Template.FindName("imgov_n", showVolumeBtn) as Image;
            Image imgCheck = showVolumeBtn.Template.FindName("imgov_c", showVolumeBtn) as Image;

            if (imgNormal != null && imgCheck != null)
            {
                // The normal image uses a relative URI and the checked image a pack URI. Both
                // point at the same icon folder with the _n and _c endings.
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

                // Calls ApplyTemplate on the button after its images have been changed.
                showVolumeBtn.ApplyTemplate();
            }
        }
        #endregion

        #region Disc volume hack
        /// <summary>
        /// Runs on every change of the volume label. The text is always shown in light gray. For
        /// DVD projects the label is also measured in bytes.
        /// </summary>
        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
            {
                textbox.Foreground = new SolidColorBrush(Colors.LightGray);
            }

            if (DVDProjectManager.Inst.ProjectType == MyDVDProjectType.DVDProject)
            {
                // Encoding.Unicode is UTF-16 little-endian, so every char takes two bytes and the
                // second byte of each pair is the high byte. Empty text returns early.
                byte[] stringArray = System.Text.Encoding.Unicode.GetBytes(textbox.Text);
                if (stringArray.Length != (textbox.Text.Length) * 2
                    || stringArray.Length == 0
                    || textbox.Text.Length == 0)
                    return;

                int byteCount = 0;
                int stringCount = 0;
                for (stringCount = 0; stringCount < textbox.Text.Length; stringCount++)
                {
                    // A char whose high byte is nonzero counts 2 bytes, otherwise 1. Example:
                    // "ABC" counts 3.
                    if (stringArray[stringCount * 2 + 1] > 0)
                        byteCount += 2;
                    else
                        byteCount++;

                    // Counting stops as soon as the total passes 10 bytes.
                    if (byteCount > 10)
                    {
                        break;
                    }
                }
            }
        }
        #endregion
	}
}
