/*
 * Drives the advanced menu-authoring page. It hosts an embedded menu editor control, shows the
 * project's menu hierarchy as a tree of UEDVDMenuTreeItemData nodes, and keeps the tree, the
 * editor and the project in step. SetupNotifications wires events from the DVDProjectManager
 * singleton and the application controller: project reloads, theme completions and editor
 * commands. The handlers rebuild parts of the tree, point the editor at a menu with ViewMenu, and
 * queue thumbnail loads that a thread-pool worker fills in by calling back to the UI dispatcher.
 * DisplayedMenuID, SelectedMenuTreeNode and loadThumbnailLaterList are shared by these paths, and
 * the list is also read by worker threads under a lock. SetDVDMenuEditor has to create the editor
 * control before any member that calls AxCDSMenuEditCtrl is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyrofen.MyDVDApp.Interfaces;
using System.Collections.ObjectModel;
using Cyrofen.MyDVDApp.Models;
using GraphBuilderLib;
using System.Windows.Interop;
using Cyrofen.MyDVDApp.Utility;
using System.ComponentModel;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Cyrofen.MyDVDApp.Models.DVDProject;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms.Integration;
using Cyrofen.MyDVDApp.Utility.General;
using AxDVDMenuEditor;
using VCUSelectionLib;
using System.Threading;
using System.Reflection;
using System.IO;
using System.Windows.Threading;
using System.Windows.Media;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// Adds to the base maker view model the hosting of the menu editor control, a navigable menu
    /// tree, per-menu background audio and the handlers for theme-application results. The
    /// constructor attaches its project and editor events at once. It also defers opening or
    /// creating a project until the application window has loaded.
    /// </summary>
    public class AdvancedDVDMakerViewModel : DVDMakerViewModelBase
    {
        #region Fields
        //** VCE's work command range is 0x3000 to 0x4000.
        //** We may add our own command as VCE works for logic. 
        //** MUST not use our defined command range for our own work independent to VCE!!!
        const uint DVDCMD_BASE = 0x1000;
        /// <summary>
        /// Compared against wParam in OnDVDMenuEditorMouseEvent; when it matches, lParam carries
        /// the id of the menu the editor should show.
        /// </summary>
        const uint DVDCMD_VIEW_MENU = DVDCMD_BASE + 55;
       /// <summary>
       /// Also compared against wParam in OnDVDMenuEditorMouseEvent; on a match the handler only
       /// queries the selection count for the DVD selection type.
       /// </summary>
       const uint DVDCMD_DELETE_BUTTON = DVDCMD_BASE + 24;

        /// <summary>
        /// Both reload methods clear this collection and then add exactly one top item, so
        /// GetRootNode and GetIntroNode can read index 0 after a reload.
        /// </summary>
        private ObservableCollection<UEDVDMenuTreeItemData> _DVDMenuTreeRootNode = null;
        private ICollectionView _ThemeList;

        // The Default theme item may not the first item after sorting, so here save a copy in case we need it
        private UEDVDThemeItem _DefaultThemeItem;

        //
        //  DVDMaker current status
        //
        private bool _bThemeToggleButtonChecked = false;
        private bool _bMediaToggleButtonChecked = true;
        private bool _bMovieToggleButtonChecked = true;
        private bool _bPhotoToggleButtonChecked = false;
        private bool _bMusicToggleButtonChecked = false;
        private bool _bShowMediaSelector = true;
        private bool _bChapterToggleButtonChecked = false;
        private bool _bkMusicMute = false;
        private string _ShowMenueTreeButtonTooltip;
        /// <summary>
        /// Keyed by menu id. SetMenuBackgroundAudio writes the entry for DisplayedMenuID and
        /// GetMenuBackgroundAudio reads it back, so both depend on DisplayedMenuID naming the menu
        /// the user is looking at.
        /// </summary>
        private Dictionary<uint, string> _MenuBackgroundAudios = new Dictionary<uint, string>();

        //
        //  UI: DVD Menu Editor related
        //
        private uint DisplayedMenuID;

        //
        //  COM: DVD Menu Editor related
        //
        private VCUSelectionLib.VCUSelectionClass VCUObjectSelection;

        /// <summary>
        /// The constructor sets this to true. While it is false, ShowDVDMenuEditor moves the editor
        /// to the requested menu, and the theme-completion handlers refresh the editor on the
        /// selected node's menu.
        /// </summary>
        private bool _bShowMenuTreeView = false;
        private bool _MakeDynamicMotion = false;
        private UEDVDMenuTreeItemData _selectedMenuTreeNode;

        /// <summary>
        /// Works on a 0 to 100 scale: the setter sends value / 100.0 to the project manager, so the
        /// default of 50 becomes an audio level of 0.5.
        /// </summary>
        private double _DVDVolume = 50.0;
        #endregion

        #region private properties

        /// <summary>
        /// OnProjectReloaded looks up a public method named UESetSelectedThemeItem on this control
        /// by reflection and calls it with the project's default theme. If the control is null or
        /// lacks that method, the step is skipped.
        /// </summary>
        public System.Windows.Controls.UserControl refThemeCtrl { get; set; }
        #endregion

        #region public properties

        /// <summary>
        /// SetProperty raises a change notification only when the collection object is replaced.
        /// The reload methods usually keep the same collection and clear and refill it, which
        /// bindings observe through the collection's own events.
        /// </summary>
        public ObservableCollection<UEDVDMenuTreeItemData> DVDMenuTreeRootNode
        {
            get
            {
                return _DVDMenuTreeRootNode;
            }
            set
            {
                SetProperty(ref _DVDMenuTreeRootNode, value);
            }
        }

        public ICollectionView ThemeList
        {
            get { return _ThemeList; }
            set { SetProperty(ref _ThemeList, value); }
        }

        public UEDVDThemeItem DefaultThemeItem
        {
            get
            {
                return _DefaultThemeItem;
            }
            set
            {
                SetProperty(ref _DefaultThemeItem, value);
            }
        }

        /// <summary>
        /// Computed afresh on every read from the controller's last project type. It is false only
        /// for AVCHD projects and true for every other type.
        /// </summary>
        public bool EnableIntroVideo
        {
            get
            {
                return _AppController.LastProjectType != MyDVDProjectType.AVCHDProject;
            }
        }
        //
        //  Record it because MyDVD keep some change (change menu position, text,...) that are not be reflected on ProjectDefaultThemeItem.
        //
        public UEDVDThemeItem CurrentAppliedTheme { get; set; }

        public bool ThemeToggleButtonChecked
        {
            get { return _bThemeToggleButtonChecked; }
            set { SetProperty(ref _bThemeToggleButtonChecked, value); }
        }

        public bool MediaToggleButtonChecked
        {
            get { return _bMediaToggleButtonChecked; }
            set { SetProperty(ref _bMediaToggleButtonChecked, value); }
        }

        public bool MovieToggleButtonChecked
        {
            get { return _bMovieToggleButtonChecked; }
            set { SetProperty(ref _bMovieToggleButtonChecked, value); }
        }

        public bool PhotoToggleButtonChecked
        {
            get { return _bPhotoToggleButtonChecked; }
            set { SetProperty(ref _bPhotoToggleButtonChecked, value); }
        }

        public bool MusicToggleButtonChecked
        {
            get { return _bMusicToggleButtonChecked; }
            set { SetProperty(ref _bMusicToggleButtonChecked, value); }
        }

        public bool ShowMediaSelector
        {
            get { return _bShowMediaSelector; }
            set { SetProperty(ref _bShowMediaSelector, value); }
        }

        public bool ChapterToggleButtonChecked
        {
            get { return _bChapterToggleButtonChecked; }
            set { SetProperty(ref _bChapterToggleButtonChecked, value); }
        }

        public bool bkMusicMute
        {
            get { return _bkMusicMute; }
            set { SetProperty(ref _bkMusicMute, value); }
        }

        public string ShowMenueTreeButtonTooltip
        {
            get { return _ShowMenueTreeButtonTooltip; }
            set { SetProperty(ref _ShowMenueTreeButtonTooltip, value); }
        }

        /// <summary>
        /// Read by ShowDVDMenuEditor and by the theme-completion handlers to decide whether they
        /// drive the editor to a menu themselves.
        /// </summary>
        public bool ShowMenuTreeView
        {
            get { return _bShowMenuTreeView; }
            set 
            {
                SetProperty(ref _bShowMenuTreeView, value); 
            }
        }

        /// <summary>
        /// The setter drives the editor graph before it stores the flag: true plays the graph,
        /// false pauses it. It calls the control on every set, even when the value does not change.
        /// That means AxCDSMenuEditCtrl must already exist, which SetDVDMenuEditor ensures.
        /// </summary>
        public bool MakeDynamicMotion
        {
            get { return _MakeDynamicMotion; }

            set
            {
                if (value)
                    AxCDSMenuEditCtrl.PlayGraph();
                else
                    AxCDSMenuEditCtrl.PauseGraph();

                SetProperty(ref _MakeDynamicMotion, value);
            }
        }

        /// <summary>
        /// Setting this does not change IsSelected on either the old or the new node. Every caller
        /// in this class clears the old node's IsSelected and sets the new one's by hand around the
        /// assignment.
        /// </summary>
        public UEDVDMenuTreeItemData SelectedMenuTreeNode
        {
            get { return _selectedMenuTreeNode; }
            set
            {
                SetProperty(ref _selectedMenuTreeNode, value);
            }
        }

        /// <summary>
        /// Moves the system volume for the app window up or down one step according only to the
        /// direction of the change, not its size. It then passes the new value as a fraction to the
        /// project manager.
        /// </summary>
        public double DVDVolume
        {
            get { return _DVDVolume; }
            set
            {
                if (_DVDVolume != value)
                {
                    if (_DVDVolume < value)
                        UtilityFunction.IncVolume(new WindowInteropHelper(_AppController.GetAppWnd()).Handle);
                    else
                        UtilityFunction.DecVolume(new WindowInteropHelper(_AppController.GetAppWnd()).Handle);

                    // Worked example: going from 50 to 80 calls IncVolume once and then
                    // SetAudioLevel(0.8). Setting the same value again skips both calls, although
                    // SetProperty still runs.
                    DVDProjectManager.Inst.SetAudioLevel(value / 100.0);
                }
                SetProperty(ref _DVDVolume, value);
            }
        }
        #endregion


        #region Construction   
        /// <summary>
        /// Created once with the view model and handed again on every ShowDVDMenuEditor call, both
        /// to the project manager and to the editor control's Initialize, so the two receive the
        /// same instance.
        /// </summary>
        private VCEGraphManagerClass gm = new VCEGraphManagerClass();
        /// <summary>
        /// Queue of nodes whose thumbnail files still need loading. UI-thread code appends to it
        /// under a lock. A thread-pool worker repeatedly peeks at the first entry and removes it
        /// under the same lock, so the list drains as thumbnails are processed.
        /// </summary>
        private IList<UEDVDMenuTreeItemData> loadThumbnailLaterList = new List<UEDVDMenuTreeItemData>();
        /// <summary>
        /// Attaches the notifications and turns the tree view on right away. If no project is
        /// loaded yet, it waits for the app window's loaded event and then opens or creates one,
        /// but only when the last work page was this advanced view.
        /// </summary>
        public AdvancedDVDMakerViewModel(IApplicationController appController)
            : base(appController)
        {
            SetupNotifications();

            ShowMenuTreeView = true;

            if (DVDProjectManager.Inst.ProjectDataObj == null)
            {
                _AppController.AppWndLoadedEvent += (sender, e) =>
                {
                    if (_AppController.LastWorkPageView == ViewMode.AdvancedDVDMaker)
                    {
                        // The window is disabled while the project opens. Calls with the opposite
                        // arguments, such as those at the end of OnProjectReloaded or of a
                        // thumbnail worker, enable it again.
                        _AppController.EnableAppWnd(false, false, true);

                        // The basic maker's notifications are detached so that the project load
                        // below does not fire its handlers.
                        DVDMakerViewModelBase basicMaker = _AppController.ViewManager.GetViewModel(ViewMode.MagicDVD) as DVDMakerViewModelBase;
                        if (basicMaker != null)
                        {
                            // turn off the 'Magic Theme thumbnail' property changing handlers
                            // to avoid causing nonbenigh change notificaion in DVDProjectManager
                            basicMaker.SetupNotifications(false);                                                    
                        }

                        //
                        // open project view: open existing or create default
                        //
                        if (IsOpenProjectFromCommandLine)
                        {
                            // For a TitleTransfer the path is chosen in steps. It stays empty when
                            // the transfer asks for a new project. Otherwise it is the composed
                            // project file name, then the last opened or saved project, and it is
                            // emptied again when neither file exists. An empty path leads to a new
                            // project whose disc type comes from the transfer.
                            var title = TransferVideoFromCommandLine as TitleTransfer;
                            string proj = string.Empty;
                            if (title != null)                            
                            {
                                if (!title.TransferToNewProject())
                                {
                                    proj = title.ComposeFullProjectFileName();
                                    if (string.IsNullOrEmpty(proj) || !File.Exists(proj))
                                    {
                                        // fallback to the last used project
                                        proj = _AppController.LastOpenedOrSavedProject;
                                    }
                                    // Checked again after the fallback because the last-used
                                    // project may be missing too. File.Exists returns false for an
                                    // empty or null path, which also resets proj to empty.
                                    if(!File.Exists(proj))
                                        proj = string.Empty;
                                }
                                if (string.IsNullOrEmpty(proj))
                                {
                                    // The theme path is built with null to get the default theme
                                    // folder for the default aspect ratio. The default theme name
                                    // and aspect flag are passed as well.
                                    DVDProjectManager.Inst.NewProjectAsync(GetDiscTypeFromTransferString(title.Project.DiscFormat),
                                                                                        UtilityFunction.CominbeDVDThemePathFromAppRoot(_AppController.AppRootPath,
                                                                                        _AppController.DefaultProjectAspectIs16x9,
                                                                                        null /* use default */),
                                                                                        _AppController.DefaultProjectTheme,
                                                                                        _AppController.DefaultProjectAspectIs16x9);
                                }
                                else
                                {
                                    // The chosen path is stored in ProjectFileName before the
                                    // asynchronous open starts, so other code reading
                                    // ProjectFileName sees the file being opened.
                                    ProjectFileName = proj;
                                    DVDProjectManager.Inst.OpenProjectAsync(ProjectFileName);
                                       
                                }
                                // Reset once the title transfer has been handled, so the
                                // command-line request applies only to this load.
                                IsOpenProjectFromCommandLine = false;
                            }
                            else
                            {
                                // Without a TitleTransfer, the project named by ProjectFileName,
                                // as set earlier, is opened directly.
                                DVDProjectManager.Inst.OpenProjectAsync(ProjectFileName);
                            }

                        }
                        else
                        {
                            // Normal start: a new project of the last used type, with the default
                            // theme folder, theme name and aspect ratio taken from the controller.
                            DVDProjectManager.Inst.NewProjectAsync(_AppController.LastProjectType,
                                                                            UtilityFunction.CominbeDVDThemePathFromAppRoot(_AppController.AppRootPath,
                                                                            _AppController.DefaultProjectAspectIs16x9,
                                                                            null /* use default */),
                                                                            _AppController.DefaultProjectTheme,
                                                                            _AppController.DefaultProjectAspectIs16x9);
                        }
                        //
                        // For app command line processing
                        //
                        if (!string.IsNullOrEmpty(ProjectFolderFromCommandLine))
                        {
                            // The stored command-line action runs only when a project folder came
                            // from the command line. The folder value is then cleared on the basic
                            // maker.
                            if (AppLoadedForCommandLineAction != null)
                            {
                                AppLoadedForCommandLineAction();
                            }
                            basicMaker.ProjectFolderFromCommandLine = string.Empty;
                        }
                    }
                };
            }
        }

        #endregion



        #region public methods
        /// <summary>
        /// Binds the editor control to the given project data. It creates fresh selection objects
        /// on every call, shares gm with the project manager, initializes the control with the app
        /// window handle and activates it. It navigates to menuId only when the tree view is
        /// hidden. DisplayedMenuID becomes menuId in every case, even if ViewMenu threw.
        /// </summary>
        public void ShowDVDMenuEditor(object projData, uint menuId)
        {
            VCUObjectSelection = new VCUSelectionLib.VCUSelectionClass();
            VCUSelectionLib.VCUMenuSelectionClass vcuMenuSelectClass = new VCUSelectionLib.VCUMenuSelectionClass();


            //
            //  The VCE graph manager is shared with MenuEditor and Show (Timeline)
            //
            DVDProjectManager.Inst.GraphManager = gm;

            // The WPF main window's native handle is read here and passed to the control as an
            // int.
            var windowInteropHelper = new WindowInteropHelper(_AppController.GetAppWnd());


            AxCDSMenuEditCtrl.Initialize(windowInteropHelper.Handle.ToInt32(), projData, gm, vcuMenuSelectClass, VCUObjectSelection);

            // Let MenuEditor know that only NavigationView and Project Edit Modes should
            // be valid.
            AxCDSMenuEditCtrl.Activate(1);
            // Exceptions from ViewMenu are swallowed so that a failed navigation does not abort
            // the editor setup.
            try
            {
                if (!_bShowMenuTreeView)
                    AxCDSMenuEditCtrl.ViewMenu((uint)menuId); //By default; MenuEditor shows root.
            }catch(Exception)
            {
            }
            DisplayedMenuID = menuId;

        }

        /// <summary>
        /// Unlike ShowDVDMenuEditor, this does not reinitialize the control, ignores
        /// ShowMenuTreeView and lets exceptions from ViewMenu propagate to the caller.
        /// </summary>
        public void RefreshDVDMenuEditor(uint menuId)
        {
            AxCDSMenuEditCtrl.ViewMenu((uint)menuId);
            DisplayedMenuID = menuId;
        }

        public void SetAppLoadedForCommandLineAction(Action action)
        {
            AppLoadedForCommandLineAction = action;
        }
      

        /// <summary>
        /// The first call creates the control, puts it into the host when the host is empty and
        /// subscribes to its text-edit and view-change events. Later calls only deinitialize the
        /// existing control. In both cases, when a project is loaded, the editor is then
        /// initialized on the project's root menu.
        /// </summary>
        public void SetDVDMenuEditor(WindowsFormsHost menuEditorHost)
        {
            if (AxCDSMenuEditCtrl == null)
            {
                AxCDSMenuEditCtrl = new AxCDSMenuEditCtrl();
                // A host that already has a child keeps it, and the new control is then not placed
                // into that host.
                if (menuEditorHost.Child == null)
                    menuEditorHost.Child = AxCDSMenuEditCtrl;


                MenuEditorHost = menuEditorHost;
                // Bug 2112527 : Add this handler to let ViewModel's application command to know that we are edit DVD menu title so command shouldn't process.
                AxCDSMenuEditCtrl.OnExitTextEditMode += new EventHandler(AxCDSMenuEditCtrl_OnExitTextEditMode);
                AxCDSMenuEditCtrl.OnEnterTextEditMode += new EventHandler(AxCDSMenuEditCtrl_OnEnterTextEditMode);
                // Keeps DisplayedMenuID in step when the control switches menus on its own, which
                // the background and audio methods rely on.
                AxCDSMenuEditCtrl.ViewChanged += (s, e) => DisplayedMenuID = e.dwId; // the menu the editor shows now
            }
            else
                AxCDSMenuEditCtrl.DeInitialize();

            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                ShowDVDMenuEditor(DVDProjectManager.Inst.ProjectDataObj, DVDProjectManager.Inst.GetRootMenuIDInProject());
            }
        }

        /// <summary>
        /// Bug 2112527 : Maybe user change text change. Keep it in project.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AxCDSMenuEditCtrl_OnEnterTextEditMode(object sender, EventArgs e)
        {
            // Marks the project changed as soon as text editing starts. The exit handler below
            // does nothing, so this is the only place in this class where a text edit flags the
            // project.
            DVDProjectManager.Inst.SetProjectChanged();
            EditDVDText(); // the text-editor agent exists while the control edits a text
        }

        /// <summary>
        /// Bug 2112527 : Add handler to handle when text editing finished. For example (button title change).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AxCDSMenuEditCtrl_OnExitTextEditMode(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// This method MUST be excuted on main UI thread with synchronization
        /// </summary>
        public  void ReloadDVDMenuTree()
        {
            // Chapter menus are resolved first. ReloadDVDMenuTreeInternal is passed as the action,
            // so the tree is rebuilt only through that call and never when no project is loaded.
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                DVDProjectManager.Inst.PreResolveChapterMenus(null, new Action(ReloadDVDMenuTreeInternal));                
            }
        }

        /// <summary>
        /// Builds the tree synchronously from the project, replaces the single top item and selects
        /// it. It then collects every node that has a thumbnail path into loadThumbnailLaterList
        /// and queues one thread-pool worker to load them.
        /// </summary>
        private void ReloadDVDMenuTreeInternal()
        {
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                UEDVDMenuTreeItemData root = DVDProjectManager.Inst.CreateDVDMenuTreeFromProject();
                //Load thumbnail one by one in another thread
                if (DVDMenuTreeRootNode == null)
                    DVDMenuTreeRootNode = new ObservableCollection<UEDVDMenuTreeItemData>();
                else
                    DVDMenuTreeRootNode.Clear();

                DVDMenuTreeRootNode.Add(root);

                // The top item becomes the selection. IsSelected is set by hand because the
                // SelectedMenuTreeNode setter does not touch it.
                SelectedMenuTreeNode = DVDMenuTreeRootNode.First();
                SelectedMenuTreeNode.IsSelected = true;

                // The assertion expects no earlier load to be pending. Any entries left over stay
                // in the list and are processed together with the new ones.
                Debug.Assert(loadThumbnailLaterList.Count == 0);
                CheckingNodeForLoadThumbnailLater(root);
                if (loadThumbnailLaterList != null)
                {
                    // The list and the controller are passed as the work item's state and read
                    // back from the array. The local _AppController inside the lambda hides the
                    // field of the same name.
                    ThreadPool.QueueUserWorkItem((state) =>
                    {
                        object[] args = (object[])state;
                        IList<UEDVDMenuTreeItemData> pendingResourceIDList = args.First() as IList<UEDVDMenuTreeItemData>;
                        IApplicationController _AppController = args.Last() as IApplicationController;

                        // The window stays disabled for the whole load and is enabled again only
                        // after the peek returns null.
                        _AppController.EnableAppWnd(false, false, true);
                        if (pendingResourceIDList != null)
                        {
                            UEDVDMenuTreeItemData node;
                            // Each pass takes the head under the lock without removing it, loads
                            // its image, then removes it. The loop ends when the list is empty.
                            while ((node = PeekPendingThumbnailNode(pendingResourceIDList)) != null)
                            {
                                if (!string.IsNullOrEmpty(node.NodeThumbnailFilePath))
                                {
                                    try
                                    {
                                        // Loading and assignment run on the UI thread through
                                        // Invoke, which blocks this worker until they finish. The
                                        // image is frozen so that it can be used across threads. A
                                        // source that cannot be frozen is not assigned, and the
                                        // node keeps its previous thumbnail.
                                        Application.Current.Dispatcher.Invoke(() =>
                                        {
                                            ImageSource imgSrc = DVDProjectManager.Inst.GetImageSourceByPath(node.NodeThumbnailFilePath);
                                            if (imgSrc.CanFreeze)
                                            {
                                                imgSrc.Freeze();
                                                node.NodeThumbnail = imgSrc;
                                            }
                                        });
                                    }
                                    catch (Exception)
                                    {
                                        // Dispatcher.Invoke rethrows exceptions raised inside the
                                        // delegate, so any load failure ends here and the node
                                        // falls back to the default thumbnail.
                                        node.NodeThumbnail = UEDVDMenuTreeItemData.GetDefaultNodeThumbnail();
                                    }
                                }

                                lock (pendingResourceIDList)
                                    pendingResourceIDList.Remove(node);
                                // Yields the rest of this thread's time slice between nodes.
                                Thread.Sleep(0);
                            }
                        }
                        _AppController.EnableAppWnd(true, true, false);
                    }, new object[] { loadThumbnailLaterList, _AppController });
                }
            }
        }

        /// <summary>
        /// Depth-first walk that appends a node before its children, so thumbnails load top-down in
        /// tree order. A node without a path is skipped, but its children are still visited. A node
        /// that is already in the list is appended again.
        /// </summary>
        private void CheckingNodeForLoadThumbnailLater(UEDVDMenuTreeItemData node)
        {
            if (!string.IsNullOrEmpty(node.NodeThumbnailFilePath))
            {
                lock (loadThumbnailLaterList)
                    loadThumbnailLaterList.Add(node);
            }
            foreach (UEDVDMenuTreeItemData subNode in node.SubMenus)
            {
                CheckingNodeForLoadThumbnailLater(subNode);
            }
        }

        /// <summary>
        /// Returns the head without removing it, or null when the list is empty. It locks the list
        /// object itself, as the add and remove sites do.
        /// </summary>
        private static UEDVDMenuTreeItemData PeekPendingThumbnailNode(IList<UEDVDMenuTreeItemData> list)
        {
            lock (list)
            {
                return list.Count > 0 ? list.First() : null;
            }
        }
        /// <summary>
        /// This method MUST be excuted on main UI thread with synchronization
        /// </summary>
        public async Task ReloadDVDMenuTreeAsync()
        {
            // Awaits the tree from the project manager and shows a deep copy of it. The copy
            // queues nodes that have thumbnail paths but starts no worker, so a caller must follow
            // with StartTasksToRetrieveTreeNodeThumbnails, as OnApplyThemeCompleted does.
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                UEDVDMenuTreeItemData root = await DVDProjectManager.Inst.CreateDVDMenuTreeFromProjectAsync();
                
                if (DVDMenuTreeRootNode == null)
                        DVDMenuTreeRootNode = new ObservableCollection<UEDVDMenuTreeItemData>();
                    else
                        DVDMenuTreeRootNode.Clear();

                    // The displayed tree is made of new node objects built by
                    // DeepCopyTreeNodeInternal, not the nodes the project manager returned.
                    DVDMenuTreeRootNode.Add(DeepCopyTreeNode(root));
                    SelectedMenuTreeNode = DVDMenuTreeRootNode.First();
                    SelectedMenuTreeNode.IsSelected = true;
            }
        }

        /// <summary>
        /// Recursive copy. The title is set without writing back to project data, expand and
        /// selection state are carried over, and the node data value and type are copied. A node
        /// with a thumbnail path gets no image yet and joins loadThumbnailLaterList, while other
        /// nodes share the source's image object. Each child is copied first, then linked to this
        /// copy as its parent and added.
        /// </summary>
        private UEDVDMenuTreeItemData DeepCopyTreeNodeInternal(UEDVDMenuTreeItemData node)
        {
            UEDVDMenuTreeItemData root = new UEDVDMenuTreeItemData();
            root.SetNodeTitleWithoutUpdateDVDData(node.NodeTitle);
            root.IsExpand = node.IsExpand;
            root.IsSelected = node.IsSelected;

            root.DSMenuNodeData = node.DSMenuNodeData;
            root.DSMenuNodeType = node.DSMenuNodeType;
            if (!string.IsNullOrEmpty(node.NodeThumbnailFilePath))
            {
                root.NodeThumbnailFilePath = node.NodeThumbnailFilePath;
                lock (loadThumbnailLaterList)
                    loadThumbnailLaterList.Add(root);
            }
            else
            {
                root.NodeThumbnail = node.NodeThumbnail;
            }
            foreach (UEDVDMenuTreeItemData subNode in node.SubMenus)
            {
                UEDVDMenuTreeItemData copySubNode = DeepCopyTreeNodeInternal(subNode);
                copySubNode.ParentNode = root;
                root.AddSubItem(copySubNode);
            }
            return root;
        }

        /// <summary>
        /// Public entry to the recursive copy. As a side effect it appends to
        /// loadThumbnailLaterList every copied node that has a thumbnail path.
        /// </summary>
        public UEDVDMenuTreeItemData DeepCopyTreeNode(UEDVDMenuTreeItemData node)
        {
            UEDVDMenuTreeItemData root = DeepCopyTreeNodeInternal(node);
            return root;
        }

        /// <summary>
        /// Queues one thread-pool worker over the shared loadThumbnailLaterList, running the same
        /// loop as ReloadDVDMenuTreeInternal. Every call queues a new worker, and workers
        /// coordinate only through the locked peek and remove steps.
        /// </summary>
        public void StartTasksToRetrieveTreeNodeThumbnails()
        {
            if (loadThumbnailLaterList != null)
            {
                ThreadPool.QueueUserWorkItem((state) =>
                {
                    object[] args = (object[])state;
                    IList<UEDVDMenuTreeItemData> pendingResourceIDList = args.First()  as IList<UEDVDMenuTreeItemData>;
                    IApplicationController _AppController = args.Last() as IApplicationController;                  
                    
                    // The window is disabled for the duration of the load and enabled again after
                    // the list empties.
                    _AppController.EnableAppWnd(false, false, true);
                    if (pendingResourceIDList != null)
                    {
                        UEDVDMenuTreeItemData node;
                        while ((node = PeekPendingThumbnailNode(pendingResourceIDList)) != null)
                        {
                            if (!string.IsNullOrEmpty(node.NodeThumbnailFilePath))
                            {
                                try
                                {
                                    // Runs on the UI thread and blocks the worker until done. Only
                                    // a freezable image is frozen and assigned.
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        ImageSource imgSrc = DVDProjectManager.Inst.GetImageSourceByPath(node.NodeThumbnailFilePath);
                                        if (imgSrc.CanFreeze)
                                        {
                                            imgSrc.Freeze();
                                            node.NodeThumbnail = imgSrc;
                                        }
                                    }
                                        );
                                }
                                catch (Exception ex)
                                {
                                    // Reached for any exception, including one rethrown from the
                                    // Invoke. The node then gets the default thumbnail.
                                    node.NodeThumbnail = UEDVDMenuTreeItemData.GetDefaultNodeThumbnail();
                                }
                            }

                            lock (pendingResourceIDList)
                                pendingResourceIDList.Remove(node);
                            Thread.Sleep(0);
                        }
                    }
                    _AppController.EnableAppWnd(true, true, false);  
                }
                , new object[] { loadThumbnailLaterList, _AppController});
            }
        }
        /// <summary>
        /// Apply theme (Recurive process the node if it is menu node)
        /// </summary>
        public void ApplyThemeForAllChapterMenuNodeOnUI(UEDVDMenuTreeItemData startNode, UEDVDThemeItem theme)
        {          
            // The flag test also accepts types that include the ChapterMenuNode bits. Recursion
            // stops at the first node without them, so on each path only the leading run of
            // chapter-menu nodes gets the theme's chapter thumbnail. Only the tree's display image
            // changes, not project data.
            if ((startNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
            {
                startNode.NodeThumbnail = theme.ChapterThumbnail;
            


                foreach (UEDVDMenuTreeItemData node in startNode.SubMenus)
                {
                    ApplyThemeForAllChapterMenuNodeOnUI(node, theme);
                }
            }
        }
        #endregion
        /// <summary>
        /// Records the file locally and in the project under the menu the editor last showed.
        /// DisplayedMenuID must therefore already be updated by ViewMenu or the ViewChanged event.
        /// </summary>
        public void SetMenuBackgroundAudio(string mediaFile)
        {
                _MenuBackgroundAudios[DisplayedMenuID] = mediaFile;
                DVDProjectManager.Inst.SetMenuBackgroundAudio(DisplayedMenuID, mediaFile);
        }
        /// <summary>
        /// TryGetValue leaves mediaFile null for a menu without a recorded file, so null is
        /// returned in that case.
        /// </summary>
        public string GetMenuBackgroundAudio()
        {
            string mediaFile;
            _MenuBackgroundAudios.TryGetValue(DisplayedMenuID, out mediaFile);
            return mediaFile;
        }
        public void SetMute(int bMute)
        {
            AxCDSMenuEditCtrl.SetMute(bMute);
        }
        /// <summary>
        /// Sets the background of the displayed menu in the project. One second later it grabs the
        /// editor window as the thumbnail of the selected menu node. For a title, chapter or
        /// title-navigation selection, the parent node receives the thumbnail instead.
        /// </summary>
        public void SetMenuBackground(string mediaFile)
        {
            DVDProjectManager.Inst.SetMenuBackground(DisplayedMenuID, mediaFile);
            UEDVDMenuTreeItemData selNode = SelectedMenuTreeNode;
            if (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode
                || selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNode
                || selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
            {
                selNode = selNode.ParentNode;
            }
            // The grab runs on the UI thread through a DispatcherTimer that stops itself on its
            // first tick, so it fires only once.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);
            timer.Tick += (s, a) =>
            {
                timer.Stop();
                // The current thumbnail's width-to-height ratio is passed along. For example, a
                // 160 by 90 image gives about 1.78, so the grabbed image keeps the node's aspect.
                selNode.NodeThumbnail = UtilityFunction.GrabWindowBitmapToSource(AxCDSMenuEditCtrl.Handle, selNode.NodeThumbnail.Width / selNode.NodeThumbnail.Height);
            };
            timer.Start();
        }

        /// <summary>
        /// Looks at most two levels deep: the top item, or the first child of the top item, for
        /// instance under a top IntroNode, which GetIntroNode looks for. Returns null when the tree
        /// is empty or neither node is a RootNode.
        /// </summary>
        public UEDVDMenuTreeItemData GetRootNode()
        {
            UEDVDMenuTreeItemData rootNode = null;
            if (DVDMenuTreeRootNode != null && DVDMenuTreeRootNode.Count > 0)
            {
                UEDVDMenuTreeItemData topNode = DVDMenuTreeRootNode[0];
                if (topNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                {
                    rootNode = topNode;
                }
                else
                {
                    topNode = topNode.SubMenus[0];
                    if (topNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode)
                    {
                        rootNode = topNode;
                    }
                }
            }
            return rootNode;
        }

        /// <summary>
        /// Only the top item is checked. Null is returned when the tree is empty or the top item
        /// has another type.
        /// </summary>
        public UEDVDMenuTreeItemData GetIntroNode()
        {
            UEDVDMenuTreeItemData introNode = null;
            if (DVDMenuTreeRootNode != null && DVDMenuTreeRootNode.Count > 0)
            {
                UEDVDMenuTreeItemData topNode = DVDMenuTreeRootNode[0];
                if (topNode.DSMenuNodeType == UEDVDMenuTreeNodeType.IntroNode)
                {
                    introNode = topNode;
                }
            }
            return introNode;
        }

        /// <summary>
        /// The editor is released only if SetDVDMenuEditor has created it.
        /// </summary>
        private void OnProjectClosed()
        {
            if (AxCDSMenuEditCtrl != null)
                AxCDSMenuEditCtrl.DeInitialize();
        }

        /// <summary>
        /// Called after a project is opened, and also by OnNewProjectCompleted. It updates the type
        /// label and the disc-space selection, rebinds the editor to the root menu, syncs the theme
        /// control, reloads the tree and notifies the controller. The window is enabled here only
        /// when the project manager reports the tree reload done.
        /// </summary>
        private void OnProjectReloaded()
        {
            var discTypes = DiscSpaceIndicatorCtrlVM.DiscTypes;

            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.AVCHDProject:
                    ProjectTypeLabel = _AppController.GetStringResource("Label_Of_AVCHD") + _AppController.GetStringResource("Label_Of_Video");
                    // A disc type of 0 selects a fixed entry of DiscTypes: index 1 for AVCHD and
                    // DVD, the first entry for Blu-ray. Any other value is looked up in
                    // DiscCapacities by the disc type.
                    if ((int)DVDProjectManager.Inst.ProjectDiscType == 0)
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = discTypes[1];
                    else
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType];
                    break;
                case MyDVDProjectType.BlurayProject:
                    ProjectTypeLabel = _AppController.GetStringResource("Label_Of_Bluray") + _AppController.GetStringResource("Label_Of_Video");
                    if ((int)DVDProjectManager.Inst.ProjectDiscType == 0)
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = discTypes.FirstOrDefault();
                    else
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType];
                    break;
                default:
                    ProjectTypeLabel = _AppController.GetStringResource("Label_Of_DVD") + _AppController.GetStringResource("Label_Of_Video");
                    if ((int)DVDProjectManager.Inst.ProjectDiscType == 0)
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = discTypes[1];
                    else
                        DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType];
                    break;
            }
            // Raised by hand so that bindings re-read the volume name of the newly loaded project.
            OnPropertyChanged("DiscVolumeName");


            //
            //  Make menu editor reload project file for necessary menu information.
            //
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                // The editor is reinitialized on the new project's root menu, and ShowMenuTreeView
                // decides whether it navigates there.
                ShowDVDMenuEditor(DVDProjectManager.Inst.ProjectDataObj, DVDProjectManager.Inst.GetRootMenuIDInProject());
            }


            if (refThemeCtrl != null)
            {
                // Reflection finds the method by name on the control's runtime type. A missing
                // method is skipped without an error.
                MethodInfo mf = refThemeCtrl.GetType().GetMethod("UESetSelectedThemeItem");

                if (mf != null)
                {
                    mf.Invoke(refThemeCtrl, new object[] { DVDProjectManager.Inst.ProjectDefaultThemeItem });
                }
            }
            // The tree rebuild happens through PreResolveChapterMenus, after the editor and theme
            // control have been updated.
            ReloadDVDMenuTree();
            _AppController.NotifyProjectChanged();

            if (DVDProjectManager.Inst.ReloadTreeNodeDone())
            {
                _AppController.EnableAppWnd(true, true, false);
            }
        }

        /// <summary>
        /// Both parameters are ignored, and all of the work is done by OnProjectReloaded.
        /// </summary>
        private void OnNewProjectCompleted(IntPtr wParam, IntPtr lParam)
        {
            //
            // onproject reload shuold suffice here for job of new & open
            //
            OnProjectReloaded();
        }


        /// <summary>
        /// Ideally this wouldn't be needed and we would put this interoperability between DVDProjectManager and ... somewhere else.
        /// This tree data should not be prepared in project manager, cuz the platform-specific data class (the UE ...Data object) should not be seen in project manager.
        /// This place isn't the perfect place to call DVDProjectManager, project object. as we may not hold project here. But convenient now.
        /// </summary>
        private async void OnApplyThemeCompleted(IntPtr wParam, IntPtr lParam)
        {

            //Reload tree node
            if (!ShowMenuTreeView)
            {
                // With the tree hidden, the editor moves to the menu of the selected node's
                // button. It falls back to the root menu when the node has no button data or no
                // menu is found. A menu id of 0 is never shown.
                object menu = null;
                if (SelectedMenuTreeNode.DSMenuNodeData != 0)
                    menu = DVDProjectManager.Inst.GetMenuFromMenuButton(SelectedMenuTreeNode.DSMenuNodeData);
                if (menu == null)
                    menu = DVDProjectManager.Inst.GetRootMenu();
                if (menu != null )
                {
                    uint menuId = DVDProjectManager.Inst.GetMenuIDFromMenu(menu);
                    if (menuId != 0)
                    {
                        RefreshDVDMenuEditor(menuId);  
                    }
                    
                }
            }
            // Runs after the editor refresh, so SelectedMenuTreeNode above still refers to the old
            // tree. The reload then selects the new top item.
            await ReloadDVDMenuTreeAsync();
            
            if (!ShowMenuTreeView)
                ShowFakePic(false, null);            
           
            // Starts the worker for the nodes that the deep copy in ReloadDVDMenuTreeAsync queued.
            StartTasksToRetrieveTreeNodeThumbnails();

            // The worker started above disables the window again while it loads and enables it
            // when its list is empty.
            _AppController.EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Handles a theme applied to one menu, whose id arrives in wParam. It refreshes the
        /// editor, climbs from the selection to its owning menu node, and compares that node's
        /// child count with the menu's button count. On a mismatch the branch is rebuilt from the
        /// project; otherwise only thumbnails switch to the current theme's images.
        /// </summary>
        private void OnApplyThemeOnSingleMenuCompleted(IntPtr wParam, IntPtr lParam)
        {
            // this tells the Dispatcher Queue not to go back up to priority to normal yet
            bool bHoldOffChangeDispatcherQuePriority = true;


            if (!ShowMenuTreeView)
            {
                object menu = null;
                if (SelectedMenuTreeNode.DSMenuNodeData != 0)
                    menu = DVDProjectManager.Inst.GetMenuFromMenuButton(SelectedMenuTreeNode.DSMenuNodeData);
                else
                    menu = DVDProjectManager.Inst.GetRootMenu();
                if (menu != null)
                {
                    RefreshDVDMenuEditor(DVDProjectManager.Inst.GetMenuIDFromMenu(menu));
                }
            }
            
            if (SelectedMenuTreeNode != null)
            {
                // wParam must be the nonzero id of the menu that was just themed.
                Debug.Assert(wParam.ToInt32() != 0);

                UEDVDMenuTreeItemData selNode = SelectedMenuTreeNode;

                           
                // A chapter-menu or navigation selection climbs while its type has the
                // NavigationNode bits, so selNode ends at the first ancestor without them.
                if (((selNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode) ||
                    (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode))
                {
                    UEDVDMenuTreeItemData tmp = selNode;
                    while ((tmp.DSMenuNodeType & UEDVDMenuTreeNodeType.NavigationNode) == UEDVDMenuTreeNodeType.NavigationNode)
                    {
                        tmp = tmp.ParentNode;
                    }
                    Debug.Assert(tmp != null);
                    selNode = tmp;
                }
                // Only a plain chapter menu, menu or root node goes further. For any other type
                // the method only resets the cursor and enables the window.
                if ((selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode) ||
                    (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode) ||
                    (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode))
                {
                    // The count leaves out one navigation child, other than a title navigation.
                    // Example: five children, one of them navigation, gives 4. If the menu now has
                    // 6 buttons, the branch is rebuilt.
                    int originalCount = selNode.SubMenus.Count();
                    UEDVDMenuTreeItemData oriNavigation = selNode.SubMenus.FirstOrDefault(p => p.DSMenuNodeType != UEDVDMenuTreeNodeType.TitleNavigationNode &&
                       (p.DSMenuNodeType & UEDVDMenuTreeNodeType.NavigationNode) == UEDVDMenuTreeNodeType.NavigationNode);
                    if (oriNavigation!=null)
                    {
                        originalCount--;//Don't count the navigation node
                    }
                    int currentSubCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(wParam.ToInt32());
                    if (originalCount != currentSubCount)
                    {
                        //Reconstruct the whole tree line from the selected node
                        UEDVDMenuTreeItemData newNode = null;

                        // All children of the chapter menu's parent are replaced by the single new
                        // node. The parent's whole subtree, the parent included, is then queued
                        // for thumbnails.
                        if ((selNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
                        {
                            newNode = DVDProjectManager.Inst.CreateChapterMenuNode(selNode.DSMenuNodeData);
                            if (newNode != null)
                            {
                                bHoldOffChangeDispatcherQuePriority = false;

                                UEDVDMenuTreeItemData tmpNode = selNode.ParentNode;
                                tmpNode.SubMenus.Clear();
                                tmpNode.SubMenus.Add(newNode);
                                newNode.ParentNode = tmpNode;

                                //HACK! this should be a replacement and no need to reload the ArrayList
                                CheckingNodeForLoadThumbnailLater(tmpNode);
                              
                                StartTasksToRetrieveTreeNodeThumbnails();
                                selNode = newNode;
                            }
                        }
                        else
                        {
                            // Every other type rebuilds the menu whose id is in wParam fresh from
                            // the project.
                            newNode = DVDProjectManager.Inst.CreateDVDMenuTreeFromProject(null, 0, wParam.ToInt32());
                            if (newNode != null)
                            {
                                bHoldOffChangeDispatcherQuePriority = false;

                                UEDVDMenuTreeItemData parentNode = selNode.ParentNode;
                                // A MenuNode is swapped at the same index in its parent, which
                                // keeps sibling order. A RootNode keeps its object and takes over
                                // the new node's children, thumbnail and path.
                                if (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode)
                                {
                                    int pos = parentNode.SubMenus.IndexOf(selNode);
                                    parentNode.SubMenus[pos] = newNode;
                                    newNode.ParentNode = parentNode;

                                    selNode = newNode;
                                    //Fix for preview button menu.
                                    if (newNode.DSMenuNodeData == 0)
                                    {
                                        // A rebuilt menu without button data takes the id of the
                                        // button, on the parent's menu, that links to this menu
                                        // id.
                                        newNode.DSMenuNodeData = DVDProjectManager.Inst.GetLinkedButtonIDFromMenuID(parentNode.DSMenuNodeData, wParam.ToInt32());
                                    }
                                    CheckingNodeForLoadThumbnailLater(parentNode);
                                }
                                else
                                {
                                    selNode.SubMenus.Clear();
                                    selNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(newNode.SubMenus);
                                    foreach (UEDVDMenuTreeItemData subNode in selNode.SubMenus)
                                    {
                                        subNode.ParentNode = selNode;
                                    }
                                    selNode.NodeThumbnail = newNode.NodeThumbnail;
                                    selNode.NodeThumbnailFilePath = newNode.NodeThumbnailFilePath;

                                    CheckingNodeForLoadThumbnailLater(selNode);
                                }

                                StartTasksToRetrieveTreeNodeThumbnails();
                            }//If newnode
                        }
                        //Make the selected node to the top parent node, such as chapter then chapter needs to be selected.
                        if (SelectedMenuTreeNode != null)
                        {
                            // Selection moves to the rebuilt node, or to the node that took over
                            // the new contents, after the old node's flag is cleared.
                            SelectedMenuTreeNode.IsSelected = false;

                        }
                        SelectedMenuTreeNode = selNode;
                        SelectedMenuTreeNode.IsSelected = true;

                    }
                    else
                    {
                        //Same count
                        //Need to go to a proper father node.
                        UEDVDMenuTreeItemData tmpNode = selNode;
                        // With unchanged counts, the walk goes down from selNode through the first
                        // navigation child that is not a title navigation. Exact ChapterMenuNode
                        // and ChapterNavigationNode types get the chapter thumbnail, and every
                        // other node on the path gets the main menu thumbnail.
                        while (tmpNode != null)
                        {
                            if ((tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode) ||
                                            (tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterNavigationNode))
                            {
                                /////////////////////////////////////////////////////////
                                // MyDVD seems just to load some thumbnail when appying on other menu, 
                                // but not grab the screen from menu editor.
                                tmpNode.NodeThumbnail = CurrentAppliedTheme.ChapterThumbnail;//This should be this way now.
                                /////////////////////////////////////////////////////////
                            }
                            else
                            {
                                tmpNode.NodeThumbnail = CurrentAppliedTheme.MainMenuThumbnail;                                 
                            }
                            tmpNode = tmpNode.SubMenus.FirstOrDefault(p => ((p.DSMenuNodeType & UEDVDMenuTreeNodeType.NavigationNode) == UEDVDMenuTreeNodeType.NavigationNode
                                        && p.DSMenuNodeType != UEDVDMenuTreeNodeType.TitleNavigationNode));
                        }
                    }

                }
            }

            // The arrow cursor is restored on every path through this method.
            System.Windows.Application.Current.MainWindow.Cursor = Cursors.Arrow;
            if (bHoldOffChangeDispatcherQuePriority)
                _AppController.EnableAppWnd(true, true, false);

        }

        /// <summary>
        /// Handles the same single-menu result in another way. Counts come from the selected node
        /// itself, and chapter, navigation and other selections are rebuilt by three separate
        /// branches, with the same bHoldOff rule for enabling the window.
        /// </summary>
        private void OnApplyThemeOnSingleMenuCompleted12(IntPtr wParam, IntPtr lParam)
        {
            // this tells the Dispatcher Queue not to go back up to priority to normal yet
            bool bHoldOffChangeDispatcherQuePriority = true;

            //Reload tree node
            if (!ShowMenuTreeView)
            {
                object menu = null;
                if (SelectedMenuTreeNode.DSMenuNodeData != 0)
                    menu = DVDProjectManager.Inst.GetMenuFromMenuButton(SelectedMenuTreeNode.DSMenuNodeData);
                else
                    menu = DVDProjectManager.Inst.GetRootMenu();
                if (menu != null)
                {
                    RefreshDVDMenuEditor(DVDProjectManager.Inst.GetMenuIDFromMenu(menu));
                }
            }
            
            if (SelectedMenuTreeNode != null)
            {
                // Here any navigation child, including a title navigation, is left out of the
                // count.
                int originalCount = SelectedMenuTreeNode.SubMenus.Count();
                UEDVDMenuTreeItemData oriNavigation = SelectedMenuTreeNode.SubMenus.FirstOrDefault(p => (p.DSMenuNodeType & UEDVDMenuTreeNodeType.NavigationNode) == UEDVDMenuTreeNodeType.NavigationNode);
                if (oriNavigation != null)
                {
                    originalCount--;//Don't count the navigation node
                }
                Debug.Assert(wParam.ToInt32()!=0);

                int currentSubCount = 0;
                // For a chapter-menu selection, the button count comes from the nearest node,
                // itself or an ancestor, whose type is exactly ChapterMenuNode. The climb stops at
                // the top if there is none. Other selections use the menu id in wParam.
                if ((SelectedMenuTreeNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
                {
                    UEDVDMenuTreeItemData chapterTmp = SelectedMenuTreeNode;
                    while(chapterTmp.DSMenuNodeType != UEDVDMenuTreeNodeType.ChapterMenuNode)
                    {
                        if(chapterTmp.ParentNode != null)
                        {
                            chapterTmp = chapterTmp.ParentNode;
                        }
                        else
                        {
                            break;
                        }
                    }
                    currentSubCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(chapterTmp.DSMenuNodeData);
                }
                else
                {
                    currentSubCount = DVDProjectManager.Inst.GetMaxButtonCountOnMenu(wParam.ToInt32());
                }
                if (originalCount != currentSubCount)
                {
                    UEDVDMenuTreeItemData newNode = null;
                    UEDVDMenuTreeItemData selNode = SelectedMenuTreeNode;
                    /////Reconstruct the whole tree line from the selected node
                    if ((SelectedMenuTreeNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
                    {
                        Debug.Assert(null != SelectedMenuTreeNode.ParentNode);
                        UEDVDMenuTreeItemData chapterTmp = SelectedMenuTreeNode;
                        while (chapterTmp.DSMenuNodeType != UEDVDMenuTreeNodeType.ChapterMenuNode)
                        {
                            if (chapterTmp.ParentNode != null)
                            {
                                chapterTmp = chapterTmp.ParentNode;
                            }
                            else
                            {
                                break;
                            }
                        }
                        Debug.Assert((selNode != null) && (chapterTmp.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode));
                        // The rebuilt chapter menu replaces the first child of that chapter menu's
                        // parent. The selection moves to it only when the selection was below the
                        // chapter menu.
                        newNode = DVDProjectManager.Inst.CreateChapterMenuNode(chapterTmp.DSMenuNodeData);
                        selNode = chapterTmp.ParentNode;
                        if (newNode != null)
                        {
                            bHoldOffChangeDispatcherQuePriority = false;

                            selNode.SubMenus[0] = newNode;
                            newNode.ParentNode = selNode;
                            

                            CheckingNodeForLoadThumbnailLater(newNode);
                            StartTasksToRetrieveTreeNodeThumbnails();
                            if (chapterTmp != SelectedMenuTreeNode)
                            {

                                if (SelectedMenuTreeNode != null)
                                {
                                    SelectedMenuTreeNode.IsSelected = false;

                                }

                                SelectedMenuTreeNode = newNode;
                                newNode.IsSelected = true;

                          }
                        }
                    }
                    else if (selNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                    {
                        // A navigation selection climbs while its type is exactly NavigationNode.
                        // The menu in wParam is rebuilt and swapped into that ancestor's parent at
                        // the same index, or, at the top, its children and thumbnail are copied
                        // onto the existing node.
                        UEDVDMenuTreeItemData tmpNode = selNode;

                        while (tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                        {
                            tmpNode = tmpNode.ParentNode;
                        }
                        Debug.Assert(tmpNode != null);
                        selNode = tmpNode;


                        ////////Such as chapter => navigation.                        
                        newNode = DVDProjectManager.Inst.CreateDVDMenuTreeFromProject(null, 0, wParam.ToInt32());
                        if (newNode != null)
                        {
                            bHoldOffChangeDispatcherQuePriority = false;

                            if (selNode.ParentNode != null)
                            {
                                int pos = selNode.ParentNode.SubMenus.IndexOf(selNode);
                                selNode.ParentNode.SubMenus[pos] = newNode;
                                newNode.ParentNode = selNode.ParentNode;                                
                                CheckingNodeForLoadThumbnailLater(newNode);
                                StartTasksToRetrieveTreeNodeThumbnails();
                            }
                            else
                            {
                                selNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(newNode.SubMenus);
                                foreach (UEDVDMenuTreeItemData subNode in selNode.SubMenus)
                                {
                                    subNode.ParentNode = selNode;
                                }
                                selNode.NodeThumbnail = newNode.NodeThumbnail;
                                selNode.NodeThumbnailFilePath = newNode.NodeThumbnailFilePath;

                                CheckingNodeForLoadThumbnailLater(selNode);
                                StartTasksToRetrieveTreeNodeThumbnails();
                            }
                            SelectedMenuTreeNode.IsSelected = false;
                            SelectedMenuTreeNode = selNode;
                            SelectedMenuTreeNode.IsSelected = true;
                        }
                    }
                    else
                    {
                        // Any other menu is rebuilt from the node's own button data. Children,
                        // data and thumbnail are copied onto the existing node, so its place in
                        // the tree and its selection stay unchanged.
                        newNode = DVDProjectManager.Inst.CreateDVDMenuTreeFromProjectNode(null, selNode.DSMenuNodeData);
                        if (newNode != null)
                        {
                            bHoldOffChangeDispatcherQuePriority = false;

                            selNode.SubMenus = new ObservableCollection<UEDVDMenuTreeItemData>(newNode.SubMenus);
                            selNode.DSMenuNodeData = newNode.DSMenuNodeData;
                            selNode.NodeThumbnail = newNode.NodeThumbnail;
                            selNode.NodeThumbnailFilePath = newNode.NodeThumbnailFilePath;

                            foreach (UEDVDMenuTreeItemData subNode in selNode.SubMenus)
                            {
                                subNode.ParentNode = selNode;
                            }
                            CheckingNodeForLoadThumbnailLater(newNode);
                            StartTasksToRetrieveTreeNodeThumbnails();
                        }
                    }
                }
                else//Same count: need apply to new file
                {
                    // With unchanged counts, a chapter selection climbs to the exact
                    // ChapterMenuNode and applies chapter thumbnails recursively, while menu and
                    // root nodes get only the main menu thumbnail.
                    UEDVDMenuTreeItemData tmpNode = SelectedMenuTreeNode;
                    if ((tmpNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
                    {
                        
                        while (tmpNode.DSMenuNodeType != UEDVDMenuTreeNodeType.ChapterMenuNode)
                        {
                            if (tmpNode.ParentNode != null)
                            {
                                tmpNode = tmpNode.ParentNode;
                            }
                            else
                            {
                                break;
                            }
                        }
                        Debug.Assert((tmpNode != null) && (tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode));
                        ApplyThemeForAllChapterMenuNodeOnUI(tmpNode, CurrentAppliedTheme);
                    }
                    else if (tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                    {
                        while (tmpNode.DSMenuNodeType != UEDVDMenuTreeNodeType.NavigationNode)
                        {
                            tmpNode = tmpNode.ParentNode;
                        }

                        Debug.Assert(tmpNode != null);
                        // Sets the main menu thumbnail along the chain of last children. It stops
                        // before the first child that is not a navigation node, or when a node has
                        // no children.
                        while (tmpNode != null)
                        {
                            tmpNode.NodeThumbnail = CurrentAppliedTheme.MainMenuThumbnail;
                            tmpNode = tmpNode.SubMenus.LastOrDefault();
                            if (tmpNode != null && tmpNode.DSMenuNodeType != UEDVDMenuTreeNodeType.NavigationNode)
                                break;
                        }
                      
                    }
                    else if ((tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode) 
                                || (tmpNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode))
                    {
                        tmpNode.NodeThumbnail = CurrentAppliedTheme.MainMenuThumbnail;                                                
                    }
                }
            }

            // The arrow cursor is restored, and the window is enabled only if no branch was
            // rebuilt.
            System.Windows.Application.Current.MainWindow.Cursor = Cursors.Arrow;
            if (bHoldOffChangeDispatcherQuePriority)
                _AppController.EnableAppWnd(true, true, false);
        }
        /// <summary>
        /// VCE sent message about menu editor
        /// 
        /// Revisit: supposed to have an unmanaged HRESULT return code give some better context for these events
        /// </summary>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        public void OnDVDMenuEditorMouseEvent(IntPtr wParam, IntPtr lParam)
        {
            // A view-menu command takes the menu id from lParam, finds its tree node, moves the
            // selection there and expands the parent. It then shows that menu in the editor, which
            // happens even when no node is found.
            if ((wParam.ToInt32() == DVDCMD_VIEW_MENU))
            {
                DisplayedMenuID = (uint)lParam.ToInt32();
                UEDVDMenuTreeItemData node = GetNodeByMenuIDFromSelectedNode((int)DisplayedMenuID);
                if (node != null)
                {
                    SelectedMenuTreeNode.IsSelected = false;
                    node.IsSelected = true;

                    if (node.ParentNode != null && !node.ParentNode.IsExpand)
                        node.ParentNode.IsExpand = true;
                    SelectedMenuTreeNode = node;
                }
                AxCDSMenuEditCtrl.ViewMenu((uint)DisplayedMenuID);
            }
            else if ((wParam.ToInt32() == DVDCMD_DELETE_BUTTON))
            {
                // it's a hard call to know if the selected item is deleted here, the delete maybe be cancelled by
                // user at MenuEdit.
                VCUObjectSelection.get_SelectionCount((uint)VCUSelectionType.VCST_DVD);
            }
        }

        /// <summary>
        /// lParam carries an id whose display name is fetched from the project. The tree search
        /// compares this id with the menu ids linked from each node. The title is set on the
        /// matching node without writing back to project data.
        /// </summary>
        public void OnTextElementTitleChangedEvent(IntPtr wParam, IntPtr lParam)
        {
            int btnID = lParam.ToInt32();

            string title = DVDProjectManager.Inst.GetDisplayNameOnDSObjectByID(btnID);
            UEDVDMenuTreeItemData node = Internal_SearchTreeByMenuId(GetRootNode(), btnID);
            Debug.Assert(node != null);
            node.SetNodeTitleWithoutUpdateDVDData(title);
        }

        /// <summary>
        /// Switches back to the basic page only when a BeforeSwitchWorkViewDelegate is set. It
        /// detaches this view model's events and hides the window, then saves: always when autosave
        /// is on, otherwise after a yes/no prompt if the project changed. Next it switches view,
        /// re-attaches the basic maker's events and starts a new basic project unless the switch is
        /// silent, and finally shows the window.
        /// </summary>
        public override void SwitchWorkView(bool inSilent, bool needRefreshMenuTree)
        {
            // do the beforeSwitch delegate check
            Func<bool> beforeSwitchCheck = BeforeSwitchWorkViewDelegate;
            if (beforeSwitchCheck != null)
            {
                // The short-circuit skips the delegate call entirely for a silent switch.
                if (inSilent || beforeSwitchCheck())
                {
                    SetupNotifications(false);
                    Window appWnd = _AppController.GetAppWnd();
                    if (appWnd != null)
                    {
                        appWnd.Hide();
                        AppWindowViewModel appVM = appWnd.DataContext as AppWindowViewModel;
                        if (appVM != null)
                        {
                            if (!appVM.EnableAutoSave)
                            {
                                if (DVDProjectManager.Inst.IsProjectChanged)
                                {
                                    MessageBoxResult result = MessageBox.Show(_AppController.GetStringResource("Save_Confirm"),
                                                    "", MessageBoxButton.YesNo);
                                    if (result == MessageBoxResult.Yes)
                                        appVM.SaveProjectCommand.Execute(null);
                                }
                            }
                            else
                            {
                                appVM.SaveProjectCommand.Execute(null);
                            }
                            _AppController.SwitchView(ViewMode.MagicDVD);
                            // turn on the 'Magic Theme thumbnail' property changing handlers
                            // to re-sync the BasicMakerVM w/ prop data in DVDProjectManager
                            DVDMakerViewModelBase basicMaker = _AppController.ViewManager.GetViewModel(_AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                            if (basicMaker != null)
                                basicMaker.SetupNotifications(true);

                            // A silent switch leaves the current project in place instead of
                            // running the new-project command.
                            if (!inSilent)
                                appVM.NewMyDVDProjectCommand.Execute("fromAdvanced");
                            appWnd.Show();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Previews the currently loaded project with the play-motion flag from the base class.
        /// </summary>
        public override void PreviewDVDProject()
        {
            PreviewDVDProject(DVDProjectManager.Inst.ProjectDataObj, EnablePlayMotion);
        }

        /// <summary>
        /// Attach and detach must be called in pairs. Removing a newly created delegate works
        /// because removal matches on target and method. Attaching twice subscribes every handler
        /// twice, and each event would then run it twice.
        /// </summary>
        public override void SetupNotifications(bool bAttach = true)
        {
            base.SetupNotifications(bAttach);

            if (bAttach)
            {
                _AppController.OnProjectReloaded += new ProjectEventHandler(OnProjectReloaded);
                _AppController.OnProjectClosed += new ProjectEventHandler(OnProjectClosed);
                DVDProjectManager.Inst.ApplyThemeCompleted += new DVDProjectManager.ProxyEventHandler(OnApplyThemeCompleted);
                DVDProjectManager.Inst.NewProjectCompletedEvent += new DVDProjectManager.ProxyEventHandler(OnNewProjectCompleted);
                DVDProjectManager.Inst.ApplyThemeOnSingleMenuCompleted += new DVDProjectManager.ProxyEventHandler(OnApplyThemeOnSingleMenuCompleted);

                _AppController.DVDMenuEditorMouseEvent += new DVDMenuEditorMouseEventHandler(OnDVDMenuEditorMouseEvent);
            }
            else
            {
                _AppController.OnProjectReloaded -= new ProjectEventHandler(OnProjectReloaded);
                _AppController.OnProjectClosed -= new ProjectEventHandler(OnProjectClosed);
                DVDProjectManager.Inst.ApplyThemeCompleted -= new DVDProjectManager.ProxyEventHandler(OnApplyThemeCompleted);
                DVDProjectManager.Inst.NewProjectCompletedEvent -= new DVDProjectManager.ProxyEventHandler(OnNewProjectCompleted);
                DVDProjectManager.Inst.ApplyThemeOnSingleMenuCompleted -= new DVDProjectManager.ProxyEventHandler(OnApplyThemeOnSingleMenuCompleted);

                _AppController.DVDMenuEditorMouseEvent -= new DVDMenuEditorMouseEventHandler(OnDVDMenuEditorMouseEvent);
            }
        }

        /// <summary>
        /// The root menu id maps straight to the root node. Other ids are searched from the root
        /// node, not from the selection. A TitleNavigationNode hit is replaced by its first child,
        /// or by null when it has none.
        /// </summary>
        private UEDVDMenuTreeItemData GetNodeByMenuIDFromSelectedNode(int menuid)
        {
            UEDVDMenuTreeItemData selectRootNode = GetRootNode();
            uint rootId = DVDProjectManager.Inst.GetMenuIDFromMenu(DVDProjectManager.Inst.GetRootMenu());
            if (menuid == rootId)
            {
                return selectRootNode;
            }
            else
            {
                UEDVDMenuTreeItemData found = Internal_SearchTreeByMenuId(selectRootNode, menuid);
                if (found != null && found.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
                {
                    found = found.SubMenus.FirstOrDefault(); //We need to find the menu (it's the menu node).
                }
                return found;
            }
        }

        /// <summary>
        /// Depth-first pre-order search. Only menu, navigation, chapter-menu and title-navigation
        /// nodes are tested: each node's button data is mapped to a menu, and that menu's id is
        /// compared to menuid. The search descends only into children of those same types, so menus
        /// below title or chapter nodes are not reached.
        /// </summary>
        private UEDVDMenuTreeItemData Internal_SearchTreeByMenuId(UEDVDMenuTreeItemData node, int menuid)
        {
            if (node != null)
            {
                if ((node.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode) || (node.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode)
                    || (node.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode
                    || node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode)
                {
                    object obj = DVDProjectManager.Inst.GetMenuFromMenuButton(node.DSMenuNodeData);
                    if (obj != null)
                    {
                        uint id = DVDProjectManager.Inst.GetMenuIDFromMenu(obj);
                        // The uint and int operands are both converted to long for this
                        // comparison, so a negative menuid never matches.
                        if (id == menuid)
                        {
                            return node;
                        }
                    }


                }

                IEnumerable<UEDVDMenuTreeItemData> subs = node.SubMenus.Where(p => p.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode || p.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode || ((p.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode)
                    || p.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNavigationNode);
                foreach (UEDVDMenuTreeItemData subnode in subs)
                {
                    UEDVDMenuTreeItemData item = Internal_SearchTreeByMenuId(subnode, menuid);
                    if (item != null)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// VCST_DVD is cast to uint and passed to get_SelectionCount in the delete-button branch of
        /// OnDVDMenuEditorMouseEvent.
        /// </summary>
        private enum VCUSelectionType { VCST_DVD = 1 };
    }
}
