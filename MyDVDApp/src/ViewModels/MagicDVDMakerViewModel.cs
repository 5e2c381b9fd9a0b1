/*
 * Drives the simple disc-making page: on first window load it opens or creates a project, then
 * keeps the theme picker, disc type, volume name and type label in step with project events. Long
 * operations first disable the app window with EnableAppWnd(false, false, true), and the matching
 * completion handler (new project, reload, theme applied) re-enables it with EnableAppWnd(true,
 * true, false). SetupNotifications attaches or detaches the project and theme handlers, and the
 * load handler and SwitchWorkView detach one page before attaching the other, so only one reacts.
 * Before preview, burning or switching, the movie list is pushed into the project through
 * PrepareProjectForBurnOrPreviewOr2AdvancedMode with modes 1, 2 and 3.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;

using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.Utility.General;
using Cyrofen.MyDVDApp.Utility;
using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class MagicDVDMakerViewModel : DVDMakerViewModelBase
    {
        /// <summary>
        /// Created on first read of DraggableMovieCtrlVM; until then it is null, and
        /// SetupNotifications skips it.
        /// </summary>
        private DraggableMovieListControlViewModel _DraggableMovieCtrlVM;
        private ThemeSelectionControlViewModel _ThemeSelectionCtrlVM;

        #region Interface and Properties
        public DraggableMovieListControlViewModel DraggableMovieCtrlVM
        {
            get
            {
                if (this._DraggableMovieCtrlVM == null)
                {
                    this._DraggableMovieCtrlVM = new DraggableMovieListControlViewModel(this._AppController);
                }

                return this._DraggableMovieCtrlVM;
            }
        }

        public ThemeSelectionControlViewModel ThemeSelectionCtrlVM
        {
            get
            {
                return _ThemeSelectionCtrlVM;
            }
            // Assigning subscribes OnThemeSelectedChanged to the new instance, so a null value
            // throws here.
            set
            {
                _ThemeSelectionCtrlVM = value;
                _ThemeSelectionCtrlVM.ThemeSelectedEvent += new ThemeSelectionControlViewModel.ThemeSelectedEventHandler(OnThemeSelectedChanged);
            }
        }
        #endregion

        /// <summary>
        /// Notifications are attached at once; the load handler is registered only when no project
        /// data exists yet, so an already loaded project is not replaced.
        /// </summary>
        public MagicDVDMakerViewModel(IApplicationController appController)
            : base(appController)
        {
            this.SetupNotifications(true);
            if (DVDProjectManager.Inst.ProjectDataObj == null)
            {
                _AppController.AppWndLoadedEvent += (sender, e) =>
                {
                    // Acts only when the page last used was this one; the window stays disabled
                    // until OnNewProjectCompleted or OnProjectReloaded re-enables it.
                    if (this._AppController.LastWorkPageView == ViewMode.MagicDVD)
                    {
                        _AppController.EnableAppWnd(false, false, true);

                        // Detaches the advanced page so its handlers don't also react to the
                        // project about to be opened or created.
                        DVDMakerViewModelBase ctrlViewModelBase = this._AppController.ViewManager.GetViewModel(ViewMode.AdvancedDVDMaker) as DVDMakerViewModelBase;
                        if (ctrlViewModelBase != null)
                        {
                            ctrlViewModelBase.SetupNotifications(false);
                        }

                        if (this.IsOpenProjectFromCommandLine)
                        {
                            // A TitleTransfer from the command line decides between reusing a
                            // project file and starting a new one.
                            TitleTransfer titleTransfer = null;
                            if (this.TransferVideoFromCommandLine != null)
                            {
                                titleTransfer = this.TransferVideoFromCommandLine as TitleTransfer;
                            }

                            string projectFile = string.Empty; ;
                            if (titleTransfer != null)
                            {
                                // When the transfer doesn't ask for a new project, the file is
                                // picked in order: the composed project name if it exists, else
                                // the last opened or saved project, else empty, which falls
                                // through to creating a new project below.
                                if (!titleTransfer.TransferToNewProject())
                                {
                                    projectFile = titleTransfer.ComposeFullProjectFileName();
                                    if (string.IsNullOrEmpty(projectFile) || !File.Exists(projectFile))
                                    {
                                        projectFile = this._AppController.LastOpenedOrSavedProject;
                                    }
                                    if (!File.Exists(projectFile))
                                    {
                                        projectFile = string.Empty;
                                    }
                                }

                                if (string.IsNullOrEmpty(projectFile))
                                {
                                    // The disc type comes from the transfer's disc format string;
                                    // theme path, theme and aspect use the controller's defaults.
                                    DVDProjectManager.Inst.NewProjectAsync(this.GetDiscTypeFromTransferString(titleTransfer.Project.DiscFormat), UtilityFunction.CominbeDVDThemePathFromAppRoot(this._AppController.AppRootPath, this._AppController.DefaultProjectAspectIs16x9), this._AppController.DefaultProjectTheme, this._AppController.DefaultProjectAspectIs16x9);
                                }
                                else
                                {
                                    this.ProjectFileName = projectFile;
                                    DVDProjectManager.Inst.OpenProjectAsync(this.ProjectFileName);
                                }

                                // Cleared only on this branch, so the command-line transfer is
                                // handled once.
                                this.IsOpenProjectFromCommandLine = false;
                            }
                            else
                            {
                                // Without a transfer, the ProjectFileName already set is opened.
                                DVDProjectManager.Inst.OpenProjectAsync(this.ProjectFileName);
                            }
                        }
                        else
                        {
                            // Normal start: a new project of the type used last, with the default
                            // theme and aspect.
                            DVDProjectManager.Inst.NewProjectAsync(this._AppController.LastProjectType,UtilityFunction.CominbeDVDThemePathFromAppRoot(this._AppController.AppRootPath, this._AppController.DefaultProjectAspectIs16x9), this._AppController.DefaultProjectTheme, this._AppController.DefaultProjectAspectIs16x9);
                        }
                        // The stored action runs after the open or create call has been started;
                        // the folder is then cleared on the advanced page's view model, not on
                        // this one.
                        if (!string.IsNullOrEmpty(this.ProjectFolderFromCommandLine))
                        {
                            if (this.AppLoadedForCommandLineAction != null)
                            {
                                this.AppLoadedForCommandLineAction();
                            }

                            ctrlViewModelBase.ProjectFolderFromCommandLine = string.Empty;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Stores the action that the window-loaded handler runs when a project folder came from
        /// the command line.
        /// </summary>
        public void SetAppLoadedForCommandLineAction(Action action)
        {
            this.AppLoadedForCommandLineAction = action;
        }

        #region ViewModelBase's Implementation

        #region Methods
        /// <summary>
        /// Acts only with a project open and when the selected item's style name differs from the
        /// project's theme, so re-selecting the current theme does nothing; the window stays
        /// disabled until OnApplyThemeCompleted.
        /// </summary>
        private void OnThemeSelectedChanged(string themePath)
        {
            if (DVDProjectManager.Inst.ProjectDataObj != null)
            {
                if (DVDProjectManager.Inst.GetThemeFromProject().CompareTo(_ThemeSelectionCtrlVM.SelectedThemeItem.ThemeStyleName) != 0)
                {
                    _AppController.EnableAppWnd(false, false, true);
                    this.ChangeDVDTheme(DVDProjectManager.Inst.ProjectDataObj, themePath);
                }
            }
        }

        /// <summary>
        /// Brings the page in line with a reloaded project: theme picker, type label, disc type and
        /// a re-enabled window.
        /// </summary>
        private void OnProjectReloaded()
        {
            this.UpdateThemeSelection();
            ObservableCollection<String> DiscTypes = this.DiscSpaceIndicatorCtrlVM.DiscTypes;
            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.AVCHDProject:
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_AVCHD") + _AppController.GetStringResource("Label_Of_Video");
                    // A stored disc type other than zero is looked up in DiscCapacities; zero
                    // falls back to the second entry of DiscTypes, so the list must hold at least
                    // two.
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = (int)DVDProjectManager.Inst.ProjectDiscType != 0 ? this.DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType] : DiscTypes[1];
                    break;
                case MyDVDProjectType.BlurayProject:
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_Bluray") + _AppController.GetStringResource("Label_Of_Video");
                    // Blu-ray falls back to the first entry instead, or null when DiscTypes is
                    // empty.
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = (int)DVDProjectManager.Inst.ProjectDiscType != 0 ? this.DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType] : DiscTypes.FirstOrDefault();
                    break;
                case MyDVDProjectType.DVDProject:
                default:
                    // Unlike OnNewProjectCompleted, the label gets no trailing colon here.
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_DVD") + _AppController.GetStringResource("Label_Of_Video");
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = (int)DVDProjectManager.Inst.ProjectDiscType != 0 ? this.DiscSpaceIndicatorCtrlVM.DiscCapacities[DVDProjectManager.Inst.ProjectDiscType] : DiscTypes[1];
                    break;
            }

            // The title list is flagged as changed only when it holds movies, so an empty list is
            // left alone.
            if (this.DraggableMovieCtrlVM.MovieContainerList.Count > 0)
            {
                this.DraggableMovieCtrlVM.IsTitleListChanged = true;
            }
            // DiscVolumeName is not assigned here; raising the change makes bindings re-read the
            // current value.
            this.OnPropertyChanged("DiscVolumeName");
            this._AppController.EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Syncs the theme picker to the project's theme, and returns early while the picker has no
        /// theme list.
        /// </summary>
        public void UpdateThemeSelection()
        {
            if(_ThemeSelectionCtrlVM.ThemeList == null)
                return;
            UEMenuStyle themeStyle = this.CheckMenuStyleByName(DVDProjectManager.Inst.GetThemeFromProject());
            string themedName;
            DSProjectData.IDSMenu ds_rootMenu, ds_menuTemplate;
            UEDVDThemeItem themeStyleItem;

            // With the same menu style only the selected item may need changing; otherwise the
            // style is switched as well.
            if (themeStyle == _ThemeSelectionCtrlVM.SelectedMenutStyleValue)
            {
                themedName = DVDProjectManager.Inst.GetThemeFromProject();
                // A project with no theme name uses the label of its root menu's template instead.
                if (themedName == null || themedName.Length == 0)
                {
                    ds_rootMenu = DVDProjectManager.Inst.GetRootMenu() as DSProjectData.IDSMenu;
                    ds_menuTemplate = DVDProjectManager.Inst.FindObjectByID(ds_rootMenu.TemplateID) as DSProjectData.IDSMenu;
                    themedName = ds_menuTemplate.Label;
                }

                // CompareTo returning zero means equal; the loop has no break, so if several items
                // share the name the last one is selected.
                if (_ThemeSelectionCtrlVM.SelectedThemeItem == null || themedName.CompareTo(_ThemeSelectionCtrlVM.SelectedThemeItem.ThemeStyleName) != 0)
                {
                    foreach (object curr in _ThemeSelectionCtrlVM.ThemeList)
                    {
                        themeStyleItem = (UEDVDThemeItem)curr;
                        if (themeStyleItem.ThemeStyleName.CompareTo(themedName) == 0)
                            _ThemeSelectionCtrlVM.SelectedThemeItem = themeStyleItem;
                    }
                }
            }
            else
            {
                // Detached while the picker is changed in code, so the selections below don't
                // reach OnThemeSelectedChanged and apply the theme again.
                _ThemeSelectionCtrlVM.ThemeSelectedEvent -= new ThemeSelectionControlViewModel.ThemeSelectedEventHandler(OnThemeSelectedChanged);
                _ThemeSelectionCtrlVM.SelectedMenutStyleValue = themeStyle;
                foreach (object curr in _ThemeSelectionCtrlVM.ThemeList)
                {
                    themeStyleItem = (UEDVDThemeItem)curr;
                    if (themeStyleItem.ThemeStyleName.CompareTo(DVDProjectManager.Inst.GetThemeFromProject()) == 0)
                        _ThemeSelectionCtrlVM.SelectedThemeItem = themeStyleItem;
                }
                _ThemeSelectionCtrlVM.ThemeSelectedEvent += new ThemeSelectionControlViewModel.ThemeSelectedEventHandler(OnThemeSelectedChanged);
            }
        }

        /// <summary>
        /// Empties the movie list before telling the controller the project changed.
        /// </summary>
        private void OnProjectClosed()
        {
            this.DraggableMovieCtrlVM.Reset();
            this._AppController.NotifyProjectChanged();
        }

        /// <summary>
        /// Re-enables the window that OnThemeSelectedChanged disabled before changing the theme;
        /// the message parameters are unused.
        /// </summary>
        private void OnApplyThemeCompleted(IntPtr wParam, IntPtr lParam)
        {
            this._AppController.EnableAppWnd(true, true, false);
        }

        /// <summary>
        /// Fills the default volume name, a type label with a trailing colon and the disc type for
        /// a fresh project: DVD and AVCHD pick DiscTypes[1], the second entry, and Blu-ray the
        /// first or null.
        /// </summary>
        private void OnNewProjectCompleted(IntPtr wParam, IntPtr lParam)
        {
            ObservableCollection<String> DiscTypes = this.DiscSpaceIndicatorCtrlVM.DiscTypes;
            switch (DVDProjectManager.Inst.ProjectType)
            {
                case MyDVDProjectType.AVCHDProject:
                    this.DiscVolumeName = _AppController.GetStringResource("Default_AVCHD_Title");
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_AVCHD") + _AppController.GetStringResource("Label_Of_Video") + ":";
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscTypes[1];
                    break;
                case MyDVDProjectType.BlurayProject:
                    this.DiscVolumeName = _AppController.GetStringResource("Default_BD_Title");
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_Bluray") + _AppController.GetStringResource("Label_Of_Video") + ":";
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscTypes.FirstOrDefault();
                    break;
                case MyDVDProjectType.DVDProject:
                default:
                    this.DiscVolumeName = _AppController.GetStringResource("Default_DVD_Title");
                    this.ProjectTypeLabel = _AppController.GetStringResource("Label_Of_DVD") + _AppController.GetStringResource("Label_Of_Video") + ":";
                    this.DiscSpaceIndicatorCtrlVM.SelectedDiscType = DiscTypes[1];
                    break;
            }
            
            // Selects the project's default theme item in the picker before the window is
            // re-enabled.
            _ThemeSelectionCtrlVM.SelectedThemeItem = DVDProjectManager.Inst.ProjectDefaultThemeItem;
            this._AppController.EnableAppWnd(true, true, false);
        }

        internal override void PrepareBurning()
        {
            // Mode 2 pushes the movie list into the project for burning before the base class
            // burns; the field is used directly, so DraggableMovieCtrlVM must have been read once.
            _DraggableMovieCtrlVM.PrepareProjectForBurnOrPreviewOr2AdvancedMode(2);
            base.PrepareBurning();
        }

        public override void SwitchWorkView(bool inSilent, bool needRefreshMenuTree)
        {
            // Marked changed before anything else, so this holds even when the switch is refused;
            // nothing more happens unless BeforeSwitchWorkViewDelegate is set.
            DVDProjectManager.Inst.SetProjectChanged();
            if (this.BeforeSwitchWorkViewDelegate != null)
            {
                bool bIsValidToSwitch = this.BeforeSwitchWorkViewDelegate();
                // A refused check drops the command-line transfer; a silent switch still goes
                // ahead, skipping the movie-list preparation.
                if (!bIsValidToSwitch)
                {
                    this.TransferVideoFromCommandLine = null;
                }
                if (inSilent || bIsValidToSwitch)
                {
                    if (!inSilent)
                    {
                        _DraggableMovieCtrlVM.PrepareProjectForBurnOrPreviewOr2AdvancedMode(3);
                    }
                    // This page detaches before the view changes and the new page attaches after,
                    // so only one page reacts to project events.
                    this.SetupNotifications(false);
                    this._AppController.SwitchView(ViewMode.AdvancedDVDMaker);
                    
                    DVDMakerViewModelBase ctrlViewModelBase = this._AppController.ViewManager.GetViewModel(this._AppController.CurrentWorkPageView) as DVDMakerViewModelBase;
                    if (ctrlViewModelBase != null)
                    {
                        ctrlViewModelBase.SetupNotifications(true);
                        ctrlViewModelBase.DiscVolumeName = this.DiscVolumeName;
                        if (this.ProjectTypeLabel != null)
                        {
                            // The colon added in OnNewProjectCompleted becomes a space, so a label
                            // ending in ':' ends in ' ' on the advanced page.
                            ctrlViewModelBase.ProjectTypeLabel = this.ProjectTypeLabel.Replace(':', ' ');
                        }
                        // Disc types are refreshed first so the copied selection is set against
                        // the advanced page's current list.
                        ctrlViewModelBase.DiscSpaceIndicatorCtrlVM.RefreshDiscTypes();
                        ctrlViewModelBase.DiscSpaceIndicatorCtrlVM.SelectedDiscType = this.DiscSpaceIndicatorCtrlVM.SelectedDiscType;
                        ctrlViewModelBase.ProjectFileName = this.ProjectFileName;
                        // The transfer is handed over and then cleared here, so only the advanced
                        // page holds it.
                        ctrlViewModelBase.TransferVideoFromCommandLine = this.TransferVideoFromCommandLine;
                        this.TransferVideoFromCommandLine = null;
                        // The cast assumes the current page's view model is an
                        // AdvancedDVDMakerViewModel; any other type gives null and throws.
                        if(needRefreshMenuTree)
                            (ctrlViewModelBase as AdvancedDVDMakerViewModel).ReloadDVDMenuTree();
                    }

                }
            }
        }

        public override void PreviewDVDProject()
        {
            // Mode 1 pushes the movie list into the project for preview before the base preview
            // runs with the play-motion setting.
            _DraggableMovieCtrlVM.PrepareProjectForBurnOrPreviewOr2AdvancedMode(1);

            PreviewDVDProject(DVDProjectManager.Inst.ProjectDataObj, this.EnablePlayMotion);
        }

        public override void SetupNotifications(bool bAttach = true)
        {
            // The base handlers are switched first, and the child view models only if already
            // created. Removal with new delegate instances works because delegates compare by
            // target and method; each attach adds another subscription, so attach and detach calls
            // must alternate.
            base.SetupNotifications(bAttach);

            if (bAttach)
            {
                this._AppController.OnProjectReloaded += new ProjectEventHandler(OnProjectReloaded);
                this._AppController.OnProjectClosed += new ProjectEventHandler(OnProjectClosed);
                DVDProjectManager.Inst.ApplyThemeCompleted += new DVDProjectManager.ProxyEventHandler(OnApplyThemeCompleted);
                DVDProjectManager.Inst.NewProjectCompletedEvent += new DVDProjectManager.ProxyEventHandler(OnNewProjectCompleted);
                if (this._ThemeSelectionCtrlVM != null) this._ThemeSelectionCtrlVM.ThemeSelectedEvent += new ThemeSelectionControlViewModel.ThemeSelectedEventHandler(OnThemeSelectedChanged);
                if (this._DraggableMovieCtrlVM != null)
                {
                    this._DraggableMovieCtrlVM.SetupNotifications(bAttach);
                }
            }
            else
            {
                this._AppController.OnProjectReloaded -= new ProjectEventHandler(OnProjectReloaded);
                this._AppController.OnProjectClosed -= new ProjectEventHandler(OnProjectClosed);
                DVDProjectManager.Inst.ApplyThemeCompleted -= new DVDProjectManager.ProxyEventHandler(OnApplyThemeCompleted);
                DVDProjectManager.Inst.NewProjectCompletedEvent -= new DVDProjectManager.ProxyEventHandler(OnNewProjectCompleted);
                if (this._ThemeSelectionCtrlVM != null) this._ThemeSelectionCtrlVM.ThemeSelectedEvent -= new ThemeSelectionControlViewModel.ThemeSelectedEventHandler(OnThemeSelectedChanged);
                if (this._DraggableMovieCtrlVM != null)
                {
                    this._DraggableMovieCtrlVM.SetupNotifications(bAttach);
                }
            }
        }
        #endregion

        #endregion ViewModelBase's Implementation
    }
}
