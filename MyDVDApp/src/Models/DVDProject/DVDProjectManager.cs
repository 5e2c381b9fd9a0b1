/*
 * Keeps one shared project object, held by a COM utilities proxy, and turns UI requests into edits
 * of its titles, menus, buttons, chapters and themes. New, open, save, theme and chapter-menu work
 * starts here and finishes in HandleProxyEvent, which installs ProjectDataObj and MenuObj, runs
 * stored completion handlers and raises the matching events. Objects are passed around by integer
 * ID and resolved through FindObjectByID; ID 0 never resolves, so callers use it to mean the root
 * menu or no object. Edits stop the preview graph first, then set IsProjectChanged and usually
 * notify the application controller. Menu trees for the UI are built recursively from the menu
 * graph, either synchronously or on thread-pool tasks.
 */
namespace Cyrofen.MyDVDApp.Models.DVDProject {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;
    using DSProjectData;
    using GraphBuilderLib;
    using DSBurner;
    using DSProjectUtilitiesCOMLib;
    using Cyrofen.MyDVDApp.Utility.General;
    using Cyrofen.MyDVDApp.Utility;
    using Cyrofen.MyDVDApp.Interfaces;
    using Microsoft.WindowsAPICodePack.Shell;
    using DSChapterDetectDialogLib;
    using System.Runtime.Versioning;
    using Cyrofen.MyDVDApp.Utility.General.TransferPackage;
    using SbdDataLib;

    /// <summary>
    /// Sealed singleton: every caller reaches the same instance through Inst, so the project, root
    /// menu, pending handlers and dirty flag are shared by the whole application.
    /// </summary>
    public sealed class DVDProjectManager {
        #region Internal Fields
        /// <summary>
        /// Created on first read of Inst and never replaced; CloseProject clears the project
        /// references but keeps this instance and its proxy.
        /// </summary>
        private static DVDProjectManager _inst;
        /// <summary>
        /// Lock object for the double-checked creation in Inst.
        /// </summary>
        private static object syncRoot = new object();
        /// <summary>
        /// The COM project object, typed as object and cast to IDSProjectData at each use. It is
        /// null until a new or open completes in HandleProxyEvent and again after CloseProject;
        /// most members cast and use it without a null check.
        /// </summary>
        private object _ProjectDataObj;
        /// <summary>
        /// Backing field for ProjectDefaultThemeItem; it stays null until HandleProxyEvent or
        /// ApplyThemeToProject assigns it.
        /// </summary>
        private UEDVDThemeItem _ProjectDefaultThemeItem;
        /// <summary>
        /// Set once in Inst from Application.Current; it is null if the running application does
        /// not implement IApplicationController.
        /// </summary>
        private IApplicationController _AppController;
        public Cyrofen.MyDVDApp.Models.Burn.Burner _Burner;
        /// <summary>
        /// Dirty flag: set by SetProjectChanged, cleared by the new, open and save completion
        /// branches of HandleProxyEvent, by SaveProjecSync and by CloseProject.
        /// </summary>
        private bool _IsProjectChanged;
        #endregion
        /// <summary>
        /// Mask for the four top bits of the project's Options. Saving sets all four when the
        /// controller shows the MagicDVD page, and IsMagicProject tests that all four are set.
        /// </summary>
        public static uint IS_MAGIC_PROJECT_TYPE = 0xF0000000;

        #region Ctor
        /// <summary>
        /// Private so only Inst builds it; the proxy is created and its skin initialised once, for
        /// the lifetime of the singleton.
        /// </summary>
        [ResourceConsumption(ResourceScope.Machine)]
        private DVDProjectManager() {
            this.projectUtilitiesProxy = new CDSProjectUtilitiesProxyClass();
            this.projectUtilitiesProxy.InitVideoUISkin();
        }
        #endregion Ctor

        /// <summary>
        /// 工程管理单例对象
        /// </summary>
        public static DVDProjectManager Inst {
            get {
                // First check skips the lock on every later read once the instance exists.
                if (_inst == null) {
                    lock (syncRoot) {
                        // Second check inside the lock stops a thread that waited on the lock from
                        // building a second instance.
                        if (_inst == null) {
                            _inst = new DVDProjectManager();
                            // The controller is taken from the running WPF application; every
                            // later member that uses _AppController relies on this assignment.
                            _inst._AppController = Application.Current as IApplicationController;
                        }
                    }
                }
                return _inst;
            }
        }

        #region Private
        /// <summary>
        /// Callback stored by PreResolveChapterMenus while the proxy resolves chapter menus; the
        /// 0xB006 branch of HandleProxyEvent runs it once and sets it back to null, which
        /// ReloadTreeNodeDone reports.
        /// </summary>
        private Action PreResolveChapterMenuHandler;
        /// <summary>
        /// Callback stored by OnChapterEditingFinished while the proxy makes a chapter menu; the
        /// 0xB004 branch of HandleProxyEvent runs it once, then clears it.
        /// </summary>
        private Action MakeChapterMenuDoneHandler;

        #endregion
        #region Internal Properties

        /// <summary>
        /// Root menu of the current project, set in HandleProxyEvent when a project is created or
        /// opened and after a theme is applied; GetRootMenu returns it.
        /// </summary>
        public object MenuObj {
            get;
            set;
        }
        public object ProjectDataObj {
            get {
                return _ProjectDataObj;
            }
            set {
                _ProjectDataObj = value;
            }
        }
        /// <summary>
        /// 工程默认皮肤
        /// </summary>
        public UEDVDThemeItem ProjectDefaultThemeItem {
            get {
                return _ProjectDefaultThemeItem;
            }
            set {
                // The setter also writes the theme's style name into the project's ThemeSource, so
                // both ProjectDataObj and the new value must be non-null; the new and open
                // branches of HandleProxyEvent assign the project before they assign this.
                _ProjectDefaultThemeItem = value;
                (ProjectDataObj as IDSProjectData).ThemeSource = value.ThemeStyleName;
            }
        }
        public Boolean Is16x9Project {
            get {
                // Derived from ProjectAspectRatio, so with no project loaded it reads true because
                // that property falls back to 16:9.
                return ProjectAspectRatio == MyDVDAspectRatio.aspectratio_16x9;
            }
            set {
                // False selects 4:3; there is no third choice through this property.
                ProjectAspectRatio = value ? MyDVDAspectRatio.aspectratio_16x9 : MyDVDAspectRatio.aspectratio_4x3;
            }
        }

        /// <summary>
        /// Preview playback graph; TryToStopGraphManager stops it before project edits, and the
        /// chapter tools receive it for seeking and thumbnails.
        /// </summary>
        public VCEGraphManager GraphManager {
            get;
            set;
        }

        public DiscFormat DiscFormatType {
            get {
                // With no project the getter falls back to DVD_Video; the setter has no such guard
                // and needs a loaded project.
                if (ProjectDataObj != null) {
                    IDSProjectData spProjData = ProjectDataObj as IDSProjectData;
                    return (DiscFormat)spProjData.DiscFormat;
                }
                return DiscFormat.DVD_Video;
            }
            set {
                IDSProjectData spProjData = ProjectDataObj as IDSProjectData;
                spProjData.DiscFormat = value;
            }
        }
        /// <summary>
        /// Set by NewProjectAsync from the caller's choice and by the open branch of
        /// HandleProxyEvent from the stored disc format.
        /// </summary>
        private MyDVDProjectType _ProjectType;
        public MyDVDProjectType ProjectType {
            get {
                return _ProjectType;
            }
            set { _ProjectType = value; }

        }
        public MyDVDAspectRatio ProjectAspectRatio {
            get {
                if (ProjectDataObj != null) {
                    // Aspect ratio lives on the encoding-parameters interface of the same COM
                    // object, reached by casting the project data a second time.
                    IDSEncodingParams spEncoding = ProjectDataObj as IDSProjectData as IDSEncodingParams;
                    return (MyDVDAspectRatio)spEncoding.AspectRatio;
                }
                // Default when no project is loaded, which also makes Is16x9Project read true
                // then.
                return MyDVDAspectRatio.aspectratio_16x9;
            }
            set {
                IDSEncodingParams spEncoding = ProjectDataObj as IDSProjectData as IDSEncodingParams;
                spEncoding.AspectRatio = (AspectRatio)value;
            }
        }
        public Boolean IsProjectChanged {
            get {
                return _IsProjectChanged;
            }
            private set {
                _IsProjectChanged = value;
            }
        }
        /// <summary>
        /// Cache that the ProjectDiscType setter compares against; it starts at DVD47 and only the
        /// setter changes it, while the getter reads the DiscSize stored in the project.
        /// </summary>
        private DiscType _ProjectDiscType = DiscType.DVD47;
        public DiscType ProjectDiscType {
            get {
                IDSProjectData spProjData = ProjectDataObj as IDSProjectData;
                // Maps the project's DiscSize to DiscType one to one for the five known sizes; any
                // other size reads as UNKNOWN.
                if (spProjData.DiscSize == DiscSizeEnum.SZ_DVD85) {
                    return DiscType.DVD85;
                } else if (spProjData.DiscSize == DiscSizeEnum.SZ_DVD47) {
                    return DiscType.DVD47;
                } else if (spProjData.DiscSize == DiscSizeEnum.SZ_DVD14) {
                    return DiscType.DVD14;
                } else if (spProjData.DiscSize == DiscSizeEnum.SZ_BD25) {
                    return DiscType.BD25;
                } else if (spProjData.DiscSize == DiscSizeEnum.SZ_BD50) {
                    return DiscType.BD50;
                } else {
                    return DiscType.UNKNOWN;
                }
            }
            set {
                // A value equal to the cache writes nothing. UNKNOWN matches no branch, so
                // DiscSize is left alone but the cache still takes the value.
                if (value != _ProjectDiscType) {
                    IDSProjectData spProjData = ProjectDataObj as IDSProjectData;
                    if (value == DiscType.DVD85) {
                        spProjData.DiscSize = DiscSizeEnum.SZ_DVD85;
                    } else if (value == DiscType.DVD47) {
                        spProjData.DiscSize = DiscSizeEnum.SZ_DVD47;
                    } else if (value == DiscType.DVD14) {
                        spProjData.DiscSize = DiscSizeEnum.SZ_DVD14;
                    } else if (value == DiscType.BD25) {
                        spProjData.DiscSize = DiscSizeEnum.SZ_BD25;
                    } else if (value == DiscType.BD50) {
                        spProjData.DiscSize = DiscSizeEnum.SZ_BD50;
                    }

                    _ProjectDiscType = value;
                }
            }
        }
        #endregion

        #region Project Change Rerlated
        public void SetProjectChanged() {
            // Only marks the project dirty; telling the controller is a separate
            // NotifyProjectChanged call that each edit makes or skips on its own.
            IsProjectChanged = true;
        }
        #endregion

        #region New & Open Related
        /// <summary>
        /// Proxy through which all project, menu, title and chapter operations run; created in the
        /// constructor and kept for the instance's lifetime.
        /// </summary>
        private ICDSProjectUtilitiesProxy projectUtilitiesProxy;
        [ResourceConsumption(ResourceScope.Machine)]
        public void NewProjectAsync(MyDVDProjectType projType, String strThemeRootPath, String strThemeName, Boolean is16x9) {
            object project = null;
            // The type is stored before the proxy call, so it is in place when the new-project
            // branch of HandleProxyEvent installs the project.
            ProjectType = projType;

            DiscFormat fmt;
            // AVCHD projects get the AVCHD format, Blu-ray projects H_BDMV, and every other type
            // DVD_Video.
            if (projType == MyDVDProjectType.AVCHDProject) {
                fmt = DiscFormat.AVCHD;
            } else {
                if (projType == MyDVDProjectType.BlurayProject)
                    fmt = DiscFormat.H_BDMV;
                else
                    fmt = DiscFormat.DVD_Video;
            }
            project = projectUtilitiesProxy.NewProject((int)fmt, 2, 0, 1);

        }
        [ResourceConsumption(ResourceScope.Machine)]
        public void OpenProjectAsync(string projPath) {
            // The opened project reaches this class through the HandleProxyEvent branch that
            // raises OpenProjectCompletedEvent, which also derives ProjectType from the stored
            // disc format.
            this.projectUtilitiesProxy.OpenProject(projPath);
        }
        #endregion

        #region 外壳交互命令
        /// <summary>
        /// 通知项目管理，任务发生变化，这会引起MyDVD复制按纽的打开关闭
        /// </summary>
        public void NotifyTitlesChanged() {
            // Raises one "add" event per title that GetAllTitles returns, so private titles are
            // never announced; nothing happens with no titles or no subscribers.
            var titles = GetAllTitles();
            if (titles != null) {
                foreach (var title in titles) {
                    // The handler is read on every pass, so subscribers added or removed during
                    // the loop take effect for the next title.
                    EventHandler<TitleChangedEventArgs> handler = UEDVDTitleChangedEvent;
                    if (handler != null) {
                        // Uses the title's stored source path when non-empty, otherwise asks the
                        // title for its production's source; that path becomes both NewValue and
                        // the wrapper's Source.
                        string source = (title.Source != null && title.Source.Length > 0) ? title.Source : title.GetSourceFromProd();
                        UEDVDTitle dvdTitle = new UEDVDTitle(title);
                        dvdTitle.Source = source;

                        handler(this, new TitleChangedEventArgs { ChangedAction = "add", NewValue = source, TitleObject = dvdTitle });
                    }
                }
            }
        }
        [ResourceConsumption(ResourceScope.Machine)]
        private void InternalReleaseComObject(IntPtr ptr, String objId) {
            // Marshal.Release returns the count left after one release. The loop keeps releasing
            // until the count reaches zero or a release leaves it unchanged. Example: a pointer at
            // 3 gives 2 here, then 1, then 0, and the loop ends.
            int refCount = Marshal.Release(ptr);
            Debug.WriteLine("Reference Count before release " + refCount + " for Object with id : " + objId); ;
            int curReferenceCount = refCount;
            while (curReferenceCount > 0) {
                curReferenceCount = Marshal.Release(ptr);
                if (refCount == curReferenceCount) {
                    return;
                }
                refCount = curReferenceCount;
            }
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public void CloseProject() {
            // Order matters: the controller is told first, the preview graph is stopped while it
            // can still reach the production, and subscribers of ProjectWillBeClosedEvent run
            // while ProjectDataObj and MenuObj are still set.
            _AppController.NotifyProjectClosed();
            TryToStopGraphManager();

            EventHandler handler = ProjectWillBeClosedEvent;
            if (handler != null) {
                handler(this, new EventArgs());
            }

            // Dropping the references leaves the runtime callable wrappers unreachable; the forced
            // collection below lets them be finalised so their COM references are released.
            ProjectDataObj = null;
            MenuObj = null;
            IsProjectChanged = false;
            GC.Collect();
        }
        [ResourceConsumption(ResourceScope.Machine, ResourceScope.Machine)]
        public void SaveProjecSync(string path) {
            // Saves only when a file already exists at the path; for a new path nothing is written
            // and the dirty flag stays set.
            if (File.Exists(path)) {
                IDSProjectData proj = ProjectDataObj as IDSProjectData;
                // The AND keeps the low 24 bits, which drops the magic bits among others, and the
                // OR sets them again for MagicDVD work. Example: Options 0xF0000005 becomes
                // 0x00000005, then 0xF0000005 while on the MagicDVD page.
                proj.Options = proj.Options & 0x0FFFFFF;
                if (this._AppController.CurrentWorkPageView == ViewMode.MagicDVD) {
                    proj.Options = proj.Options | DVDProjectManager.IS_MAGIC_PROJECT_TYPE;
                }
                projectUtilitiesProxy.SaveProjectSync(ProjectDataObj, path);
                // Cleared here because the synchronous save has finished when the proxy call
                // returns.
                IsProjectChanged = false;
            }
        }
        public void SaveProject(string path) {
            // Same Options handling as SaveProjecSync, without the file-exists check;
            // IsProjectChanged is cleared later, when the 0xB007 branch of HandleProxyEvent runs.
            IDSProjectData proj = ProjectDataObj as IDSProjectData;
            proj.Options = proj.Options & 0x0FFFFFF;
            if (_AppController.CurrentWorkPageView == ViewMode.MagicDVD) {
                proj.Options = proj.Options | DVDProjectManager.IS_MAGIC_PROJECT_TYPE;
            }
            projectUtilitiesProxy.SaveProject(ProjectDataObj, path);
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public String GetCachedProjectPath() {
            // The roaming application-data folder joined by plain string concatenation with a
            // fixed file name; the method only builds the path and neither creates nor checks the
            // file.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Temp.dmsd";
            return path;
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public void ValidateProject(object projData) {
            DVDBValidateDlg.IDVDBValidateDlgObj validateDlg = new DVDBValidateDlg.CDVDBValidateDlgObjClass();
            // The validation dialog is owned by the main window, whose handle is passed as a
            // 32-bit integer.
            validateDlg.Validate(((IntPtr)UtilityFunction.GetAppWndHWnd()).ToInt32(), projData, 1);
        }
        public Boolean IsMagicProject() {
            // True only when all four bits of IS_MAGIC_PROJECT_TYPE are set; a project whose
            // Options has just some of them reads false.
            return (((IDSProjectData)ProjectDataObj).Options & DVDProjectManager.IS_MAGIC_PROJECT_TYPE) == DVDProjectManager.IS_MAGIC_PROJECT_TYPE;
        }
        public void GetProjectConfig(out bool maintainBtnAspectRatio, out bool defaultForNewProd, out bool isNTSCStandard) {
            // Reads the proxy's project settings into the three out values; PutProjectConfig below
            // writes the same three back.
            projectUtilitiesProxy.GetProjectConfig(out maintainBtnAspectRatio, out defaultForNewProd, out isNTSCStandard);
        }
        public void PutProjectConfig(bool maintainBtnAspectRatio, bool defaultForNewProd, bool isNTSCStandard) {
            projectUtilitiesProxy.PutProjectConfig(maintainBtnAspectRatio, defaultForNewProd, isNTSCStandard);
        }
        #endregion

        #region Internal Operations
        /// <summary>
        /// 添加任务到工程
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="dsMenuButtonObjID">0 作为父菜单的索引按纽添加</param>
        /// <returns></returns>
        public object AddTitleToProject(string fileName, int dsMenuButtonObjID, bool notifyProjectChanged, bool bAutoCreateSubMenu = true, bool bNotifyTitleAdded = true) {
            // Refuses a new title once the project holds 98, so the 99th add throws
            // UETitlesReachLimitedException with a localised message and nothing is changed.
            int titleCount = (this.ProjectDataObj as IDSProjectData).TitleCount;
            if (titleCount >= 98) {
                string strMsg = _AppController.GetStringResource("Outof_Titles_Message");
                throw new UETitlesReachLimitedException(strMsg);
            }

            // Stops preview playback before the project is edited.
            TryToStopGraphManager();

            object title = null;
            try {
                title = projectUtilitiesProxy.AddTitle(ProjectDataObj, fileName, 0);
            }
            catch (Exception ) {
                if (String.Compare(System.IO.Path.GetExtension(fileName), ".mov", true) == 0)
                    MessageBox.Show(Application.Current.MainWindow, _AppController.GetStringResource("AddTitle_MovFormatNotSupport"));
                return null;
            }
            var spTitle = title as IDSTitle;
            // The title's display name is the file name without extension, so
            // "D:\clips\Holiday.mp4" shows as "Holiday".
            projectUtilitiesProxy.SetDisplayName(title, Path.GetFileNameWithoutExtension(fileName));
            // The button ID picks the parent menu: an ID that finds nothing, such as 0, puts the
            // title on the root menu, otherwise the menu linked to that object is used.
            object menuBtnOject = FindObjectByID(dsMenuButtonObjID);
            object parentMenu = null;
            if (menuBtnOject == null)
                parentMenu = GetRootMenu();
            else {
                parentMenu = projectUtilitiesProxy.GetLinkedMenu(menuBtnOject);
            }
            object linkedSubMenu = null;
            object subMenuLinkedButton = null;
            ///create menu
            object linkedButton = projectUtilitiesProxy.AddLinkButton(parentMenu, title, bAutoCreateSubMenu ? 1 : 0, out linkedSubMenu);
            var spButton = linkedButton as IDSMenuButton;
            // Despite the names, linkedSubMenu is later read as an IDSMenuButton and
            // subMenuLinkedButton as the IDSMenu that button links to.
            if (linkedSubMenu != null) {
                subMenuLinkedButton = projectUtilitiesProxy.GetLinkedMenu(linkedSubMenu) as IDSMenu;
                var spSubMenu = subMenuLinkedButton as IDSMenu;
                var sss = spSubMenu.Tag;
                //sub menu of this button generated, position it
                if (IsButtonPositionDefined(subMenuLinkedButton))
                    SetPositionOfButton(linkedButton, subMenuLinkedButton);
                else
                    projectUtilitiesProxy.LayoutArrangeButtons(subMenuLinkedButton, false);
            }
            else {
                //position newly added button
                if (IsButtonPositionDefined(parentMenu))
                    SetPositionOfButton(linkedButton, parentMenu);
                else
                    projectUtilitiesProxy.LayoutArrangeButtons(parentMenu, false);
            }

            // The project is always marked dirty, but the controller is told only on request,
            // which lets batch callers notify once at the end.
            SetProjectChanged();
            if (notifyProjectChanged)
                ((IApplicationController)Application.Current).NotifyProjectChanged(); ;

            EventHandler<TitleChangedEventArgs> handler = UEDVDTitleChangedEvent;
            // The "add" event is raised only when both a subscriber exists and bNotifyTitleAdded
            // is true.
            if (handler != null && bNotifyTitleAdded) {
                UEDVDTitle dvdTitle = new UEDVDTitle(spTitle);
                handler(this, new TitleChangedEventArgs { ChangedAction = "add", NewValue = fileName, TitleObject = dvdTitle });
            }

            // Returns four boxed IDs: title, its new button, the auto-created sub menu button and
            // that sub menu, with 0 for any part not made. Example: a title with no sub menu might
            // yield {12, 13, 0, 0}; TransferTitleWithChapterPoints reads index 0.
            object[] ret = new object[] {
                spTitle == null? 0 : spTitle.ID
                , spButton == null? 0 : spButton.ID
                , linkedSubMenu == null? 0 : (linkedSubMenu as IDSMenuButton).ID
                , subMenuLinkedButton == null? 0 : (subMenuLinkedButton as IDSMenu).ID
            };
            return ret;
        }

        public int GetObjectIDFromDSData(object dsObject) {
            // Checks menu, then button, then title; any other object, including null, gives 0.
            int objID = 0;
            if (dsObject is IDSMenu) {
                objID = (dsObject as IDSMenu).ID;
            }
            else if (dsObject is IDSMenuButton) {
                objID = (dsObject as IDSMenuButton).ID;
            }
            else if (dsObject is IDSTitle) {
                objID = (dsObject as IDSTitle).ID;
            }
            return objID;
        }
        /// <summary>
        /// 从工程中删除某个任务及其对应的按纽
        /// </summary>
        /// <param name="dsParentMenuObjID">删除的任务在菜单的索引标识</param>
        public void RemoveButtonFromProject(int dsParentMenuObjID, int dsButtonID, bool bNotifyTitleRemoved = true) {
            // ID 0 means no button and returns at once; an ID that finds no button also leaves
            // everything unchanged.
            if (dsButtonID == 0)
                return;
            var tag = FindObjectByID(dsButtonID) as IDSMenuButton;
            if (tag == null) return;
            // The linked title is fetched before the button is deleted so the "delete" event can
            // still describe it afterwards.
            object linkedTitle = projectUtilitiesProxy.GetLinkedTitle(tag);

            projectUtilitiesProxy.DeleteButton(ProjectDataObj, tag);
            // After deletion the owning menu is re-laid out only when it has no predefined slots;
            // on slotted menus the other buttons keep their positions.
            object buttonOwner = FindObjectByID(dsParentMenuObjID);
            if (buttonOwner == null) {
                if (!IsButtonPositionDefined(GetRootMenu()))
                    projectUtilitiesProxy.LayoutArrangeButtons(GetRootMenu(), false);
            }
            else {
                if (!IsButtonPositionDefined(projectUtilitiesProxy.GetLinkedMenu(buttonOwner)))
                    projectUtilitiesProxy.LayoutArrangeButtons(projectUtilitiesProxy.GetLinkedMenu(buttonOwner), false);
            }

            // Unlike AddTitleToProject, removal always notifies the controller; only the title
            // event is optional.
            SetProjectChanged();
            ((IApplicationController)Application.Current).NotifyProjectChanged();

            if (linkedTitle != null) {
                EventHandler<TitleChangedEventArgs> handler = UEDVDTitleChangedEvent;
                if (handler != null && bNotifyTitleRemoved) {
                    UEDVDTitle dvdTitle = new UEDVDTitle(linkedTitle);
                    handler(this, new TitleChangedEventArgs { ChangedAction = "delete", TitleObject = dvdTitle });
                }
            }
        }
        public void DeleteSubmenufromSubmenu(int parentMenuID, int deletedMenuID, bool bAutoCreateSubmenu = true, bool bRaiseProjectChangedEvent = true)
        {
            object buttonOwner = FindObjectByID(parentMenuID);
            // Parent ID 0 or unknown means the root menu; otherwise the menu linked to that
            // object.
            IDSMenu parentMenu = buttonOwner == null ? GetRootMenu() as IDSMenu : projectUtilitiesProxy.GetLinkedMenu(buttonOwner) as IDSMenu;
            if (parentMenu != null) {
                // An ID that resolves to nothing skips the deletion, and the project is then
                // neither marked dirty nor announced.
                object button = FindObjectByID(deletedMenuID);
                if (button != null) {
                    projectUtilitiesProxy.DeleteButton(ProjectDataObj, button);
                    // After deleting, the parent is always re-laid out by the proxy, whether or
                    // not it has predefined slots.
                    projectUtilitiesProxy.LayoutArrangeButtons(parentMenu, false);

                    SetProjectChanged();
                    if (bRaiseProjectChangedEvent)
                    {
                        ((IApplicationController)Application.Current).NotifyProjectChanged();
                    }
                }
            }
        }
        /// <summary>
        /// 从菜单中删除按纽
        /// </summary>
        /// <param name="dsParentMenuButtonID">0b0000 根菜单，0x00FF 用于删除菜单按纽，0xFF00 用于删除其个任务直的按纽</param>
        /// <param name="dsButtonID"></param>
        /// <returns>返回值类型为IDSTitle 或是 IDSMenu</returns>
        public object RemoveButtonFromMenu(int dsParentMenuButtonID, int dsButtonID, bool bAutoCreateSubMenu = true) {
            // The parent is resolved as elsewhere: unknown or zero ID means the root menu. The
            // result is whatever the proxy's RemoveButton hands back.
            object menu = null;
            object parentMenuButton = FindObjectByID(dsParentMenuButtonID);
            if (parentMenuButton == null) {
                menu = GetRootMenu();
            }
            else {
                menu = projectUtilitiesProxy.GetLinkedMenu(parentMenuButton);
            }
            object btnObjectToRemove = null;
            if (menu != null) {
                object button = FindObjectByID(dsButtonID);
                if (button != null) {
                    btnObjectToRemove = projectUtilitiesProxy.RemoveButton(ProjectDataObj, menu, button);
                    // Layout is applied to the menu that GetLinkedMenu returns for the containing
                    // menu, and skipped when that lookup gives null.
                    object parentMenu = projectUtilitiesProxy.GetLinkedMenu(menu);
                    if (parentMenu != null)
                        projectUtilitiesProxy.LayoutArrangeButtons(parentMenu, false);
                }
                // Once the menu resolves, the project is marked dirty and announced even when the
                // button ID finds nothing.
                SetProjectChanged();
                ((IApplicationController)Application.Current).NotifyProjectChanged();
            }
            return btnObjectToRemove;
        }
        /// <summary>
        /// 将一个菜单链接到按纽上
        /// </summary>
        /// <param name="dsParentMenuButtonID"></param>
        /// <param name="dsMenuOrTitleID"></param>
        /// <param name="bAutoCreateSubMenu"></param>
        public object LinkButtonToMenu(int dsParentMenuButtonID, int dsMenuOrTitleID, bool isTitle = true, bool bAutoCreateSubMenu = true) {
            object menu = null;
            object parentMenuButton = FindObjectByID(dsParentMenuButtonID);
            if (parentMenuButton == null) {
                menu = GetRootMenu();
            }
            else {
                menu = projectUtilitiesProxy.GetLinkedMenu(parentMenuButton);
            }
            object subMenuLinkedButton = null;
            object subMenu = null;
            // The target is looked up before the menu is checked, so an unknown ID reaches the
            // proxy as null.
            object menuOrTitleObject= FindObjectByID(dsMenuOrTitleID);
            object buttonLinkedToMenu = null;
            if (menu != null) {
                if (menu != null) {
                    // Titles are attached with AddLinkButton; anything else is linked as a sub
                    // menu through LinkSubMenu and its button named "sub menu".
                    if (isTitle) {
                        buttonLinkedToMenu = projectUtilitiesProxy.AddLinkButton(menu, menuOrTitleObject, bAutoCreateSubMenu ? 1 : 0, out subMenuLinkedButton);
                    }
                    else {
                        buttonLinkedToMenu = projectUtilitiesProxy.LinkSubMenu(menuOrTitleObject, menu, bAutoCreateSubMenu ? 1 : 0, out subMenuLinkedButton);
                        projectUtilitiesProxy.SetDisplayName(buttonLinkedToMenu,"sub menu");
                    }
                    if (subMenuLinkedButton != null) {
                        subMenu = projectUtilitiesProxy.GetLinkedMenu(subMenuLinkedButton);
                    }
                    // Re-layout goes to the menu GetLinkedMenu returns for the containing menu.
                    // This method neither marks the project dirty nor notifies the controller.
                    projectUtilitiesProxy.LayoutArrangeButtons(projectUtilitiesProxy.GetLinkedMenu(menu), false) ;
                }
            }
            // Returns the passed ID, the new button's ID, the auto-created button's ID and its sub
            // menu's ID, using 0 for parts not made.
            return new object[] {dsMenuOrTitleID, buttonLinkedToMenu == null ? 0 : (buttonLinkedToMenu as IDSMenuButton).ID
                    , subMenuLinkedButton == null? 0 : (subMenuLinkedButton as IDSMenuButton).ID
                    , subMenu == null? 0 : (subMenu as IDSMenu).ID };
        }
        #region ChapterMenu Operations
        [ResourceConsumption(ResourceScope.Process)]
        [ResourceExposure(ResourceScope.Process)]
        public async Task AddTitlesToProjectFromMagicAsync(List<String> fileNames) { 
            if (fileNames != null) {
                List<IDSTitle> titleList = new List<IDSTitle>();
                TryToStopGraphManager();
                foreach (var file in fileNames) {
                    // Runs on a thread-pool thread, one file at a time, because each Task.Run is
                    // awaited before the next file starts.
                    Func<IDSTitle> func = () => {
                        object title = null;
                        try {
                            int titleCount = (this.ProjectDataObj as IDSProjectData).TitleCount;
                            // The limit is checked inside the task so each file sees the count
                            // left by the previous add.
                            if (titleCount >= 98) {
                                String strMsg = _AppController.GetStringResource("Outof_Titles_Message");
                                throw new UETitlesReachLimitedException(strMsg);
                            }
                            title = projectUtilitiesProxy.AddTitle(ProjectDataObj, file, 0);
                        }
                        catch (UETitlesReachLimitedException titlesException) {
                            // Rethrown so the limit escapes the general catch below; it ends the
                            // loop, and no event or notification follows for files already added.
                            throw titlesException;
                        }
                        catch (Exception ) {
                            if (String.Compare(System.IO.Path.GetExtension(file), ".mov", true) == 0)
                                MessageBox.Show(_AppController.GetStringResource("AddTitle_MovFormatNotSupport"));
                            return null;
                        }
                        var spTitle = title as IDSTitle;
                        projectUtilitiesProxy.SetDisplayName(title, Path.GetFileNameWithoutExtension(file));
                        return spTitle;
                    };
                    // After the await the method continues on the caller's synchronization
                    // context, so the list and the event run on the caller's thread.
                    var addedTitle = await Task.Run(func);
                    if (addedTitle != null)
                        titleList.Add(addedTitle);
                }
                EventHandler<TitleChangedEventArgs> handler = UEDVDTitleChangedEvent;
                if (handler != null) {
                    // One "add" event carries all added titles in its Titles list instead of one
                    // event per file; it is raised only when a subscriber exists.
                    TitleChangedEventArgs ee = new TitleChangedEventArgs() { ChangedAction = "add", Titles = new List<IUEDVDTitle>() };
                    foreach (var spTitle in titleList) {
                        ee.Titles.Add(new UEDVDTitle(spTitle));
                    }
                    handler(this, ee);
                }
                ((IApplicationController)Application.Current).NotifyProjectChanged();
            }
        }

        [ResourceConsumption(ResourceScope.Process)]
        [ResourceExposure(ResourceScope.Process)]
        public async Task<IUEDVDTitle> AddTitleToProjectOnlyAsync(String titleFile, bool bRaiseProjectChangedNotify = true) {
            try {
                object title = projectUtilitiesProxy.AddTitle(ProjectDataObj, titleFile, 0);
                var spTitle = title as IDSTitle;
                projectUtilitiesProxy.SetDisplayName(title, Path.GetFileNameWithoutExtension(titleFile));
                if (bRaiseProjectChangedNotify) {
                    ((IApplicationController)Application.Current).NotifyProjectChanged();
                }
                // The wrapper is built before the title's runtime callable wrapper is released
                // with ReleaseComObject.
                UEDVDTitle ret = new UEDVDTitle(spTitle);
                if (spTitle != null) {
                    Marshal.ReleaseComObject(spTitle);
                }
                return ret;
            }
            catch (COMException ce) {
                if (String.Compare(Path.GetExtension(titleFile), ".mov", true) == 0) {
                    MessageBox.Show(Application.Current.MainWindow, _AppController.GetStringResource("AddTitle_MovFormatNotSupport"));
                    throw new UEInstallQuickTimePlayerException();
                }
                else {
                    throw ce;
                }
            }
        }
        [ResourceConsumption(ResourceScope.Process)]
        [ResourceExposure(ResourceScope.Process)]
        public Task RemoveTitleFromProjectAsync(int titleWithID, bool bRaiseProjectChangedNotify = true) {
            // The lookup, removal and optional controller notification all run on a thread-pool
            // thread.
            return Task.Run(()=> {
                object titleObj = FindObjectByID(titleWithID);
                var titleTag = titleObj as IDSTitle;
                // Only an ID that resolves to a title is removed; any other ID completes the task
                // without changes.
                if (titleTag != null) {
                    projectUtilitiesProxy.RemoveTitle(ProjectDataObj, titleWithID);
                    if (bRaiseProjectChangedNotify) {
                        ((IApplicationController)Application.Current).NotifyProjectChanged();
                    }
                }
            });

        }
        /// <summary>
        /// async void with no awaits, so it runs entirely on the calling thread and callers cannot
        /// await it. The root menu's title buttons and sub menus are cleared before new buttons are
        /// added.
        /// </summary>
        public async void PrepareProjectFromMagic (List<KeyValuePair<int, string>> titlesWithId, bool bSetEmptyStringForSubMenus = true ) {
            var rootMenu = GetRootMenu() as IDSMenu;
            ClearProjectMenuAndButtonsForMagic(rootMenu);
            // List order becomes button order on the root menu. IDs that do not resolve to a title
            // are skipped.
            foreach (var elm in titlesWithId) {
                var titleTag = projectUtilitiesProxy.FindByID(ProjectDataObj, elm.Key) as IDSTitle;
                if (titleTag != null) {
                    // An empty or null name keeps the title's current display name.
                    if (!string.IsNullOrEmpty(elm.Value)) {
                        projectUtilitiesProxy.SetDisplayName(titleTag, elm.Value);
                    }
                    object subBtn;
                    // Auto-create is on, so each title may get its own sub menu, returned through
                    // subBtn.
                    object menuButton = projectUtilitiesProxy.AddLinkButton(rootMenu, titleTag, 1, out subBtn);
                    if (subBtn != null) {
                        var subMenu = projectUtilitiesProxy.GetLinkedMenu(subBtn);
                        if (IsButtonPositionDefined(subMenu))
                            SetPositionOfButton(menuButton, subMenu);
                        else
                            projectUtilitiesProxy.LayoutArrangeButtons(subMenu, false);

                        // When requested, the sub menu's name is cleared through
                        // RenameProjectNodeTitle and its own text element is then set to an empty
                        // string directly.
                        if (subMenu != null && bSetEmptyStringForSubMenus) {
                            RenameProjectNodeTitle((subMenu as IDSMenu).ID, string.Empty);
                            var textElm = projectUtilitiesProxy.GetTextElementOnMenuOrButton(subMenu) as IDSMenuText;
                            textElm.String = string.Empty;
                        }
                    }
                    else {
                        if (IsButtonPositionDefined(rootMenu))
                            SetPositionOfButton(menuButton, rootMenu);
                        else
                            projectUtilitiesProxy.LayoutArrangeButtons(rootMenu, false);
                    }
                }
            }
        }
        /// <summary>
        /// Depth-first clear of a menu: title-linked command buttons are removed from the menu and
        /// deleted; menu-linked ones have their sub menu cleared first and then deleted; Next
        /// buttons are deleted. Other button types stay.
        /// </summary>
        private void ClearProjectMenuAndButtonsForMagic (IDSMenu oMenu) {
            if (oMenu != null) {
                var btns = projectUtilitiesProxy.GetAllButtons(oMenu) as System.Collections.IEnumerable;
                if (btns != null) {
                    foreach (var btn in btns) {
                        var btnDat = btn as IDSMenuButton;
                        if (btnDat.Tag == (uint)ButtonTypes.ButtonType_Command) {
                            //this is a button linked to title
                            if (projectUtilitiesProxy.GetLinkedTitle(btnDat) != null) {
                                projectUtilitiesProxy.RemoveButton(ProjectDataObj, oMenu, btnDat);
                                ///pure delete the title resource from the project data object
                                projectUtilitiesProxy.DeleteButton(ProjectDataObj, btnDat);
                            }
                            else {
                                var subMenu = projectUtilitiesProxy.GetLinkedMenu(btnDat) as IDSMenu;
                                if (subMenu != null) {
                                    // Recursing before deletion empties the sub menu's own buttons
                                    // while the sub menu can still be reached.
                                    ClearProjectMenuAndButtonsForMagic(subMenu);
                                    projectUtilitiesProxy.DeleteButton(ProjectDataObj, subMenu);
                                }
                            }
                        }
                        else if (btnDat.Tag == (uint)ButtonTypes.ButtonType_Next) {
                            //this button should not come here, just clear it
                            projectUtilitiesProxy.DeleteButton(ProjectDataObj, btnDat);
                            continue;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A null or empty list does nothing.
        /// </summary>
        public void AddTitlesToProject(List<string> fileNames) {
            if (fileNames == null || fileNames.Count == 0)
                return;
            // Needs MenuObj to be set, since the root menu ID is read from it.
            int rootMenuID = (this.MenuObj as IDSMenu).ID;
            object linkedButton;
            foreach (var fileName in fileNames) {
                // Notification is switched off per title so the controller hears once after the
                // loop; a failed add returns null and the loop goes on, but the title-limit
                // exception stops it.
                linkedButton = AddTitleToProject(fileName, rootMenuID, false);
            }
            ((IApplicationController)Application.Current).NotifyProjectChanged();
        }
        /// <summary>
        /// 往菜单上每增加一个任务，都会自动在按纽上新创建一个子级菜单，见C条件
        /// </summary>
        /// <param name="dsParentMenuButtonObjID"></param>
        public object[] AddSubMenuToProject(int dsParentMenuButtonObjID, bool bAutoCreateSubMenu = true) {
            // Stops preview playback, then creates a main-type menu named "sub menu" and links it
            // under the chosen parent.
            TryToStopGraphManager();
            object subMenuLinkedButton = null;
            object subMenuLinkedMenu = null;
            object subMenu = projectUtilitiesProxy.AddMenu(ProjectDataObj, (uint)MenuTypes.MenuType_Main, 0xFFFFFFFF);
            IDSMenu spSubmenu = subMenu as IDSMenu;
            projectUtilitiesProxy.SetDisplayName(subMenu, "sub menu");
            object parentMenu = null;
            // 0 means the root menu; a non-zero ID that finds nothing leaves parentMenu null for
            // the proxy.
            if (dsParentMenuButtonObjID == 0)
                parentMenu = GetRootMenu();
            else {
                object parentMenubutton = FindObjectByID(dsParentMenuButtonObjID);
                if (parentMenubutton != null) {
                    parentMenu = projectUtilitiesProxy.GetLinkedMenu(parentMenubutton);
                }
            }
            object subButton = projectUtilitiesProxy.LinkSubMenu(subMenu, parentMenu, bAutoCreateSubMenu ? 1 : 0, out subMenuLinkedButton);
            // When the proxy auto-created a further sub menu, placement is done against that sub
            // menu; otherwise against the parent, using predefined slots when the menu has them
            // and proxy layout when not.
            if (subMenuLinkedButton != null) {
                subMenuLinkedMenu = projectUtilitiesProxy.GetLinkedMenu(subMenuLinkedButton);
                if (IsButtonPositionDefined(subMenuLinkedMenu))
                    SetPositionOfButton(subButton, subMenuLinkedMenu);
                else
                    projectUtilitiesProxy.LayoutArrangeButtons(subMenuLinkedMenu, false);
            }
            else {
                if (IsButtonPositionDefined(parentMenu))
                    SetPositionOfButton(subButton, parentMenu);
                else
                    projectUtilitiesProxy.LayoutArrangeButtons(parentMenu, false);
            }
            Boolean disallowText = false;
            // When the out value, named disallowText, comes back true, the new button is given the
            // "sub menu" text.
            projectUtilitiesProxy.AllowTextOnButton(subButton, out disallowText);
            if (disallowText)
                projectUtilitiesProxy.SetDisplayName(subButton, "sub menu");

            ((IApplicationController)Application.Current).NotifyProjectChanged();
            SetProjectChanged();
            // Same four-ID shape as AddTitleToProject: the new menu, its button, the auto-created
            // button and its menu, with 0 for parts not made.
            object[] ret = new object[] {
                spSubmenu == null? 0 : spSubmenu.ID
                , subButton == null? 0 : (subButton as IDSMenuButton).ID
                , subMenuLinkedButton == null? 0 : (subMenuLinkedButton as IDSMenuButton).ID
                , subMenuLinkedMenu == null? 0 : (subMenuLinkedMenu as IDSMenu).ID
            };
            // The wrappers are released only after their IDs are read, because a wrapper cannot be
            // used once its references are released.
            if (spSubmenu != null) {
                int refCount = Marshal.ReleaseComObject(spSubmenu);
            }
            if (subButton != null) {
                int refCount = Marshal.ReleaseComObject(subButton);
            }
            if (subMenuLinkedMenu != null) {
                int refCount = Marshal.ReleaseComObject(subMenuLinkedMenu);
            }
            if (subMenuLinkedButton != null) {
                int refCount = Marshal.ReleaseComObject(subMenuLinkedButton);
            }
            return ret;
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public object AddOrEditChapterMenu(int dsTitleButtonID, Action action,
            IList<KeyValuePair<String, double>> chapterPoints = null, IList<ChapterItem> chaps = null) {
            /// return null if cancel make chapeter navigation menu
            Action<IList<KeyValuePair<String, double>>, object> actionUseChapterPoints = (ar, prod) => {
                var chapDetectHelper = new ChapterDetectionDlgClass();
                var product = prod as IMarker;
                List<KeyValuePair<String, double>> unDetectedMarkers = new List<KeyValuePair<String, double>>(10);
                foreach (var item in ar) {
                    try {
                        if (item.Value == 0)
                            continue;
                        // The returned marker index is used to read the marker back; the read
                        // value is not kept.
                        int index = product.MarkerAdd(item.Value, eMarkerType.mrkCHAPTER_POINT, tagENM_MARKER_STATE.enStateNormal);
                        chapDetectHelper.SaveChapterThumbnail(GraphManager as object, item.Value);
                        tagMarker mkr;
                        product.MarkerGetByID(index, out mkr);
                        Debug.WriteLine("marker");
                    } catch (Exception se) {
                        Debug.WriteLine("Adding chapter failed: " + se.Message);
                        // Matches the failed point to a ChapterItem by exact equality of seconds
                        // and drops it from chaps, so the caller's chapter list agrees with the
                        // markers made.
                        var chapFound = chaps.FirstOrDefault<ChapterItem>((p) =>p.ToSeconds() == item.Value);
                        if (chapFound != null) {
                            chaps.Remove(chapFound);
                        }
                        // Failed points are collected and removed after the loop, since the list
                        // cannot change while foreach walks it.
                        unDetectedMarkers.Add(item);
                    }
                }
                foreach (var item in unDetectedMarkers) {
                    ar.Remove(item);
                }
            };
            object button = FindObjectByID(dsTitleButtonID);
            if (button != null) {
                ///find its linked title
                object spTitleObject = projectUtilitiesProxy.GetLinkedTitle(button);
                // Falls back to the chapter title when the button is not directly linked to a
                // title, so chapter-menu buttons can be edited too.
                if (spTitleObject == null) {
                    spTitleObject = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, button);
                }
                var spTitle = spTitleObject as IDSTitle;
                if (spTitle != null) {
                    // The production is taken before the title's wrapper is released; only the
                    // production is used afterwards.
                    object prod = spTitle.GetProduction();
                    Marshal.ReleaseComObject(spTitleObject);

                    // Auto-save is paused while chapters are edited and restarted below on each
                    // path.
                    _AppController.PauseAutoSave();
                    var chapDetectHelper = new ChapterDetectionDlgClass();
                    chapDetectHelper.Init(prod, GraphManager as Object);
                    Boolean bIsOK = false;
                    // With the chapter pane showing, editing is handed to it with
                    // OnChapterEditingFinished as callback, and bIsOK stays false so nothing is
                    // finished here.
                    if (chapterPoints == null && ChapterSheet != null) {
                        ChapterSheet.SetProduction(prod, dsTitleButtonID, action, OnChapterEditingFinished);
                    }
                    else if (chapterPoints == null) {
                        // Without a pane, a modal chapter-detection dialog runs; its nullable
                        // result is read directly and true finishes the edit.
                        bIsOK = _AppController.WindowService.ShowDialog("ChapterDet", prod, GraphManager).Value;
                    }
                    else {
                        // Given points skip any UI and count as a confirmed edit.
                        actionUseChapterPoints(chapterPoints, prod);
                        bIsOK = true;
                    }
                    _AppController.StartAutoSave();
                    if (bIsOK) {
                        // The button's ID equals dsTitleButtonID. Every path returns null,
                        // including this one.
                        OnChapterEditingFinished((button as IDSMenuButton).ID, action);
                        return null;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The chapter pane embedded in the Advanced page while it shows: AddOrEditChapterMenu hands it the title, SwitchChapter moves it to a chapter
        /// </summary>
        public Cyrofen.MyDVDApp.ViewModels.ChapterDetWindowViewModel ChapterSheet {
            get;
            set;
        }
        /// <summary>
        /// Seek the chapter pane to the chapter with this 1-based order (0: the title's start)
        /// </summary>
        public void SwitchChapter(int chapterOrder) {
            if (ChapterSheet != null)
                ChapterSheet.SwitchChapter(chapterOrder);
        }
        /// <summary>
        /// Make the chapter menu of the title button whose chapters were edited; doneHandler runs when the proxy reports it made
        /// </summary>
        private void OnChapterEditingFinished(int dsTitleButtonID, Action doneHandler) {
            // The handler is stored before the proxy starts so the 0xB004 branch of
            // HandleProxyEvent finds it; that branch also re-enables the window disabled here.
            MakeChapterMenuDoneHandler = doneHandler;
            _AppController.EnableAppWnd(false, false, true);
            _AppController.SetAppWindowBusyText(_AppController.GetStringResource("Make_Chapter_Menu_Label"));
            projectUtilitiesProxy.MakeChapterMenuBtn(ProjectDataObj, dsTitleButtonID);
            SetProjectChanged();
        }
        public void DeleteChapterMenu(int dsMenuButtonDeleteID) {
            object oButton = FindObjectByID(dsMenuButtonDeleteID);
            if (oButton != null) {
                //Remove ChapeterTitle
                var linkedTitle = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, oButton) as IDSTitle;
                var menuButton = oButton as IDSMenuButton;
                projectUtilitiesProxy.RemoveChapterMenus(ProjectDataObj, projectUtilitiesProxy.GetLinkedMenu(menuButton), linkedTitle.ID);
                _AppController.NotifyProjectChanged();
                SetProjectChanged();

                if (linkedTitle != null) {
                    // Releases the chapter title's wrapper after its ID has been used.
                    Marshal.ReleaseComObject(linkedTitle);
                }
            }
        }

        [ResourceConsumption(ResourceScope.Machine)]
        private void ResolveMenuProduction(Object menuObj, List<IDSMenu> traversedMenus) { 
            // Resolves this menu first; a null list means only this menu is resolved.
            projectUtilitiesProxy.ResolveMenuProduction(menuObj, false);
            if (traversedMenus == null)
                return;
            IDSMenu menu = menuObj as IDSMenu;
            // The menu is recorded before its children are visited, so a link back to it stops the
            // recursion.
            traversedMenus.Add(menu);
            if (menu != null) {
                var buttons = projectUtilitiesProxy.GetAllButtons (menu);
                var buttonsEnum = buttons as System.Collections.IEnumerable;
                if (buttonsEnum != null) {
                    
                    foreach (var btn in buttonsEnum) {
                        var spButton = btn as IDSMenuButton;
                        object subMenu = projectUtilitiesProxy.GetLinkedMenu(spButton);
                        if (subMenu != null) {
                            var spSubMemu = subMenu as IDSMenu;
                            // Depth-first through every button's linked sub menu, skipping menus
                            // already in the list.
                            if (!traversedMenus.Contains<object>(subMenu))
                                this.ResolveMenuProduction(spSubMemu, traversedMenus); //Recursive
                        }
                    }
                }
            }
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public bool RenameRootMenuNodeTitle(String strNewTitle) {
            bool modified = false;
            object oMenu = GetRootMenu();
            if (oMenu != null) {
                var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(oMenu) as IDSMenuText;
                if (titlePro != null) {
                    string fixedTitle = strNewTitle;
                    if (!string.IsNullOrEmpty(strNewTitle)) {
                        fixedTitle = strNewTitle.Replace(" ", "\x00A0");
                    }
                    // Returns true only when the stored text differs from the new one; the text is
                    // written either way.
                    if (titlePro.String != fixedTitle) {
                        modified = true;
                    }
                    titlePro.String = fixedTitle;
                }
            }
            return modified;
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public bool RenameProjectNodeTitle(int oProjectNodeButtonID, String strNewTitle) {
            bool modified = false;
            // ID 0 renames nothing and returns false.
            if (oProjectNodeButtonID != 0) {
                IDSMenuButton oButton = FindObjectByID(oProjectNodeButtonID) as IDSMenuButton;
                IDSMenu menu = projectUtilitiesProxy.GetLinkedMenu(oButton) as IDSMenu;
                // A button linked to a menu gets the name on both the menu's text element and its
                // own text element.
                if (menu != null) {
                    var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(menu) as IDSMenuText;
                    if (titlePro != null) {
                        string fixedTitle = strNewTitle;
                        if (!string.IsNullOrEmpty(strNewTitle)) {
                            fixedTitle = strNewTitle.Replace(" ", "\x00A0");
                        }
                        if (titlePro.String != fixedTitle) {
                            modified = true;
                        }
                        titlePro.String = fixedTitle;
                        //set button title also
                        var btnTxtPro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(oButton) as IDSMenuText;
                        if (btnTxtPro != null) {
                            btnTxtPro.String = fixedTitle;
                        }
                    }
                    
                } else {
                    // A button linked to a title gets the new text as given, without the
                    // no-break-space conversion the menu branch uses.
                    IDSTitle title = projectUtilitiesProxy.GetLinkedTitle(oButton) as IDSTitle;
                    if (title != null) {
                        var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(oButton) as IDSMenuText;
                        if (titlePro != null) {
                            if (titlePro.String != strNewTitle) {
                                modified = true;
                            }
                            titlePro.String = strNewTitle;
                        }
                    }
                }
            }
            return modified;
        }
        public bool RenameChapterMenuNodeDisplayName(int oProjectNodeButtonID, string strNewTitle) {
            bool modified = false;
            // Renames only the text element of the menu the button links to; the button's own text
            // is left alone. Unknown IDs return false.
            IDSMenuButton oButton = FindObjectByID(oProjectNodeButtonID) as IDSMenuButton;
            if (oButton != null) {
                IDSMenu menu = projectUtilitiesProxy.GetLinkedMenu(oButton) as IDSMenu;
                if (menu != null) {
                    var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(menu) as IDSMenuText;
                    if (titlePro != null) {
                        string fixedTitle = strNewTitle;
                        if (!string.IsNullOrEmpty(strNewTitle)) {
                            fixedTitle = strNewTitle.Replace(" ", "\x00A0");
                        }
                        if (titlePro.String != fixedTitle) {
                            modified = true;
                        }
                        titlePro.String = fixedTitle;
                    }
                }
            }
            return modified;
        }
        public bool RenameChapterTitleNodeDisplayName(int oProjectNodeButtonID, string strNewTitle) {
            bool modified = false;
            // Renames only the button's own text element, with the same no-break-space conversion
            // and changed-text result.
            IDSMenuButton oButton = FindObjectByID(oProjectNodeButtonID) as IDSMenuButton;
            if (oButton != null) {
                var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(oButton) as IDSMenuText;
                if (titlePro != null) {
                    string fixedTitle = strNewTitle;
                    if (!string.IsNullOrEmpty(strNewTitle)) {
                        fixedTitle = strNewTitle.Replace(" ", "\x00A0");
                    }
                    if (titlePro.String != fixedTitle) {
                        modified = true;
                    }
                    titlePro.String = fixedTitle;
                }
            }
            return modified;
        }
        public bool RenameProjectTitleWithChapterDisplayName(int oProjectNodeButtonID, String strNewTitle) {
            bool modified = false;
            IDSMenuButton oButton = FindObjectByID(oProjectNodeButtonID) as IDSMenuButton;

            // Renames the button's text only when the button has a linked chapter title; otherwise
            // returns false.
            IDSTitle title = this.projectUtilitiesProxy.GetLinkedChapterTitle(this.ProjectDataObj, oButton) as IDSTitle;
            if (title != null) {
                var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(oButton) as IDSMenuText;
                if (titlePro != null) {
                    string fixedTitle = strNewTitle;
                    if (!string.IsNullOrEmpty(strNewTitle)) {
                        fixedTitle = strNewTitle.Replace(" ", "\x00A0");
                    }
                    if (titlePro.String != fixedTitle) {
                        modified = true;
                    }
                    titlePro.String = fixedTitle;
                }
            }
            return modified;

        }
        public String GetDisplayNameOnDSObject(object dsObject) {
            // Reads a menu's or button's text element and turns no-break spaces back into spaces;
            // no element or empty text gives an empty string.
            var titlePro = projectUtilitiesProxy.GetTextElementOnMenuOrButton(dsObject) as IDSMenuText;
            if (titlePro != null) {
                if (!string.IsNullOrEmpty(titlePro.String)) {
                    string curTitle = titlePro.String.Replace("\x00A0", " ");
                    return curTitle;
                }
            }

            return string.Empty;
        }
        public String GetDisplayNameOnDSObjectByID(int dsObjectID) {
            // An ID that resolves to nothing passes null on, and the result then depends on the
            // proxy's handling of a null object.
            object oMenu = FindObjectByID(dsObjectID);
            return GetDisplayNameOnDSObject(oMenu);
        }
        public UInt32 GetRootMenuIDInProject() {
            // MenuObj must be a loaded menu; otherwise the ID read fails.
            object oRoot = MenuObj;
            IDSMenu menuRoot = oRoot as IDSMenu;
            UInt32 id = (UInt32)menuRoot.ID;
            return id;
        }
        public object GetRootMenu() {
            return this.MenuObj;
        }
        public UInt32 GetMenuIDFromMenu(object oMenu) { 
            // The cast throws for anything that is not an IDSMenu.
            return (UInt32)((IDSMenu)oMenu).ID; 
        }
        /// <summary>
        /// 通过菜单ID 查找相应的菜单按纽
        /// </summary>
        /// <param name="oMenu"></param>
        /// <returns></returns>
        public int GetLinkedButtonIDFromMenuID(int parentMenuButtonID, int oMenuID) {
            // Finds which button of the parent menu links to the menu with oMenuID; parent ID 0
            // means the root menu.
            object parentMenu = null;
            if (parentMenuButtonID == 0) {
                parentMenu = GetRootMenu();
            }
            else {
                object parentMenuButton = FindObjectByID(parentMenuButtonID);
                if (parentMenuButton != null) {
                    parentMenu = projectUtilitiesProxy.GetLinkedMenu(parentMenuButton);
                }
            }
            if (parentMenu != null) {
                var buttonsEntity = projectUtilitiesProxy.GetAllButtons(parentMenu);
                var buttonEnum = buttonsEntity as System.Collections.IEnumerable;
                if (buttonEnum != null) {
                    foreach (var btn in buttonEnum) {
                        IDSMenu subMenu = projectUtilitiesProxy.GetLinkedMenu(btn) as IDSMenu;
                        // The first matching button wins; with no match, or an unresolved parent,
                        // the result is 0.
                        if (subMenu != null && subMenu.ID == oMenuID) {
                            return (btn as IDSMenuButton).ID;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 由菜单按纽ID 取得菜单对象
        /// </summary>
        /// <param name="oMenuBtnID"></param>
        /// <returns></returns>
        public object GetMenuFromMenuButton(int oMenuBtnID) {
            // ID 0 gives the root menu; any other ID gives the menu linked to that object.
            if (oMenuBtnID == 0) {
                return GetRootMenu();
            }
            else
                return projectUtilitiesProxy.GetLinkedMenu(FindObjectByID(oMenuBtnID)) as IDSMenu;
        }
        /// <summary>
        /// 取得工程中的任务
        /// </summary>
        /// <returns></returns>
        public IDSTitle[] GetAllTitles() {
            var dsProject = (IDSProjectData)ProjectDataObj;
            // Returns null, not an empty array, when the project has no titles; it can still
            // return an empty array when every title is private, so callers must handle both.
            if (dsProject.TitleCount == 0) {
                return null;
            }
            else {
                var titlesList = new List<IDSTitle>();
                for (int i = 0; i < dsProject.TitleCount; i++) {
                    // Titles are numbered from 1 in the project, hence i + 1.
                    var thisTitle = dsProject.GetTitle(i + 1);
                    // Private-tagged titles are left out of the result.
                    if (thisTitle.Tag != (uint)TitleTypes.TitleType_Private)
                        titlesList.Add(thisTitle);
                }
                return titlesList.ToArray();
            }
        }
        private IDSTitle GetIntroTitle() {
            IDSTitle introTitle = null;
            var tiles = GetAllTitles();
            if (tiles != null) {
                // The first title tagged as intro, or null; private titles cannot be found here
                // because GetAllTitles drops them.
                introTitle = tiles.FirstOrDefault<IDSTitle>(p => p.Tag == (uint)TitleTypes.TitleType_Intro);
            }
            return introTitle;
        }
        /// <summary>
        /// 根据传入的ID查找工程对象实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object FindObjectByID(int id) {
            object oRet = null;
            try {
                // IDs of 0 or below return null without asking the project, which is why 0 can
                // stand for the root menu elsewhere.
                if (id > 0) {
                    oRet = (ProjectDataObj as IDSProjectData).FindByID(id);
                }
            }
            catch (System.Runtime.InteropServices.COMException ) {
            }
            return oRet;
        }
        /// <summary>
        /// 增加片头
        /// </summary>
        /// <param name="introMoviePath"></param>
        public void AddIntroVideo(String introMoviePath) {
            // The proxy adds the intro, after which the project is marked dirty and the controller
            // notified.
            this.projectUtilitiesProxy.AddIntro(ProjectDataObj, introMoviePath);
            SetProjectChanged();
            ((IApplicationController)Application.Current).NotifyProjectChanged();

            SetProjectChanged();
        }
        /// <summary>
        /// 删除片头
        /// </summary>
        public void RemoveIntroVideo() {
            // Removes the intro through the proxy, then notifies the controller and marks the
            // project dirty.
            this.projectUtilitiesProxy.RemoveIntro(ProjectDataObj);
            ((IApplicationController)Application.Current).NotifyProjectChanged();
            SetProjectChanged();
        }
        /// <summary>
        /// 更换工程的菜单皮肤
        /// </summary>
        /// <param name="projectData"></param>
        /// <param name="themePath"></param>
        public void ApplyThemeToProject(object projectData, string themePath) {
            // A null project returns without changes. The main window handle is handed to the
            // proxy and preview playback stopped before the theme is applied.
            if (projectData == null)
                return;
            SetProxyHWND();
            TryToStopGraphManager();
            this.projectUtilitiesProxy.ApplyThemeToProject(projectData, themePath);
            // The default theme item is reloaded for the new path and current aspect; its setter
            // writes the style name back into the project. The root menu is refreshed later, in
            // the HandleProxyEvent branch that raises ApplyThemeCompleted.
            ProjectDefaultThemeItem = ThemeContainer.LoadThemeItemByThemeFileNameAsync(themePath, Is16x9Project, true);
            SetProjectChanged();
        }
        /// <summary>
        /// 安全的停止当前的Graph
        /// </summary>
        private void TryToStopGraphManager() {
            if (GraphManager != null) {
                GRAPH_STATE state;
                uint uState = (uint)GRAPH_STATE.STATE_INTERMEDIATE;
                // The out value replaces the initial value before it is read.
                this.GraphManager.GetGraphState(out uState);
                state = (GRAPH_STATE)uState;
                // Only a running or paused graph is stopped; stopped or intermediate graphs are
                // left as they are.
                if (state == GRAPH_STATE.STATE_RUNNING || state == GRAPH_STATE.STATE_PAUSED) {
                    this.GraphManager.StopGraph();
                    // After stopping, the graph's production is cleared so it no longer points at
                    // the project's media.
                    this.GraphManager.SetProduction(null, 0, 0);
                }
            }
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="projectData">工程对象</param>
        /// <param name="stylePath">钮样式的完整路径</param>
        public void ApplyStyleToButton(Object projectData, string stylePath) {
            // Applies the style file to all buttons of the given project; this does not mark the
            // project dirty.
            this.projectUtilitiesProxy.ApplyStyleToAllButtons(projectData, stylePath);
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="projectData">工程对象</param>
        /// <param name="oMenuButtonID">菜单关联的按纽ID</param>
        /// <param name="themePath">皮肤的完整路径</param>
        public void ApplyThemeToMenu(object projectData, int oMenuButtonID, string themePath) {
            // A button ID applies the theme to the menu that button links to; any other ID,
            // including 0, applies it to the root menu.
            object oButton = FindObjectByID(oMenuButtonID);
            IDSMenuButton spButton = oButton as IDSMenuButton;
            object oMenu = null;
            if (spButton != null) {
                oMenu = projectUtilitiesProxy.GetLinkedMenu(spButton);
            }
            else {
                oMenu = GetRootMenu();
            }
            //tell proxy where the main application window handle is
            SetProxyHWND();
            TryToStopGraphManager();
            // The project is marked dirty even when no menu was found and nothing was applied.
            if (oMenu != null)
                this.projectUtilitiesProxy.ApplyThemeToMenu(ProjectDataObj
                    , oMenu
                    , themePath);
            SetProjectChanged();
        }
        /// <summary>
        /// 取得工程使用的皮肤链接的名称
        /// </summary>
        /// <returns></returns>
        public string GetThemeFromProject() {
            // No project gives an empty string.
            if (ProjectDataObj == null)
                return String.Empty;
            var dsData = ProjectDataObj as IDSProjectData;
            string theme = dsData.ThemeSource;
            // Without a stored ThemeSource, the theme name is taken from the Label of the root
            // menu's template menu.
            if (String.IsNullOrEmpty(theme)) {
                IDSMenu rootMenu = Inst.GetRootMenu() as IDSMenu;
                if (rootMenu != null) {
                    IDSMenu templateMenu = Inst.FindObjectByID(rootMenu.TemplateID) as IDSMenu;
                    theme = templateMenu.Label;
                }
            }
            return theme;
        }
        #endregion
        #endregion

        #region Create DVDMenuNode

        public UEDVDMenuTreeItemData CreateDVDMenuTreeFromProjectNode(UEDVDMenuTreeItemData parentTreeItem, int lnkMenuButtonID) {
            int menuID = 0;
            // Button ID 0 means the root menu; otherwise the menu linked to the button. Returns
            // null when no menu with a positive ID is found.
            if (lnkMenuButtonID == 0) {
                menuID = (GetRootMenu() as IDSMenu).ID;
            }
            else {
                var spDSMenuButton = FindObjectByID(lnkMenuButtonID) as IDSMenuButton;
                if (spDSMenuButton != null) {
                    var spMenu = projectUtilitiesProxy.GetLinkedMenu(spDSMenuButton) as IDSMenu;
                    if (spMenu != null) {
                        menuID = spMenu.ID;
                    }
                }
            }
            if (menuID > 0) {
                return CreateDVDMenuTreeFromProject(parentTreeItem, lnkMenuButtonID, menuID);
            }
            return null;
        }
        /// <summary>
        /// 由项目工程数据对象创建菜单树结构
        /// </summary>
        /// <returns></returns>
        public UEDVDMenuTreeItemData CreateDVDMenuTreeFromProject() {
            var lstMenuResolved = new List<IDSMenu>();
            var rootMenu = MenuObj as IDSMenu;
            // Builds from the root with button ID 0 and marks the result RootNode.
            var tree = CreateDVDMenuTreeFromProject(null, 0, rootMenu.ID);
            if (tree != null) {
                tree.DSMenuNodeType = UEDVDMenuTreeNodeType.RootNode;
                IDSTitle introTitle = GetIntroTitle();
                // When an intro exists the tree is hung under a new IntroNode, which becomes the
                // returned root, with its thumbnail from the intro's source file.
                if (introTitle != null) {
                    UEDVDMenuTreeItemData introTree = new UEDVDMenuTreeItemData(null, string.Empty);
                    introTree.DSMenuNodeData = 0;
                    introTree.DSMenuNodeType = UEDVDMenuTreeNodeType.IntroNode;
                    introTree.NodeTitle = _AppController.GetStringResource("Intro_Video_Label");
                    introTree.NodeThumbnail = GetImageSourceByPath(introTitle.Source);
                    introTree.SubMenus.Add(tree);
                    tree.ParentNode = introTree;
                    return introTree;
                }
            }
            return tree;
        }
        /// <summary>
        /// 根据项目结构创建UI节点，递归的方式一直到最后一级
        /// </summary>
        /// <param name="parentTreeItem"></param>
        /// <param name="dsMenuBtnID"></param>
        /// <param name="dsMenuID"></param>
        /// <returns></returns>
        [ResourceConsumption(ResourceScope.Machine)]
        public UEDVDMenuTreeItemData CreateDVDMenuTreeFromProject(UEDVDMenuTreeItemData parentTreeItem, int dsMenuBtnID, int dsMenuID) {
            // Recursive synchronous builder: the node is created with the menu's label and
            // appended to its parent at once, so spMenu must resolve. DSMenuNodeData holds the
            // linking button's ID, 0 for the root.
            DateTime start = DateTime.Now;
            var spMenuButton = FindObjectByID(dsMenuBtnID) as IDSMenuButton;
            var spMenu = FindObjectByID(dsMenuID) as IDSMenu;
            UEDVDMenuTreeItemData treeNode = new UEDVDMenuTreeItemData(parentTreeItem, spMenu.Label);
            if (parentTreeItem != null) {
                parentTreeItem.SubMenus.Add(treeNode);
            }
            if (spMenu != null) {
                // Chapter menus take a different naming and thumbnail path and are never padded
                // with placeholders.
                Boolean isChapterMenu = spMenu.Tag == (uint)MenuTypes.MenuType_Chapter;
                var appController = Application.Current as IApplicationController;
                treeNode.DSMenuNodeData = (spMenuButton == null ? 0 : spMenuButton.ID);
                treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.MenuNode;
                if (spMenu != null) {
                    UEDVDThemeItem menuTheme = GetDSMenuObjectThemeFromMenuBackground(spMenu);
                    if (isChapterMenu) {
                        // A chapter menu reached through a Next button is a chapter navigation
                        // page; one reached through a title button becomes a ChapterMenuNode
                        // wrapped in a TitleNavigationNode.
                        if (spMenuButton.Tag == (uint)ButtonTypes.ButtonType_Next) {
                            treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.ChapterNavigationNode;
                        }
                        else {
                            treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.ChapterMenuNode;
                            var spTitle = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, spMenuButton) as IDSTitle;
                            System.Diagnostics.Debug.Assert(spTitle != null, "No title linked to chapter");
                            UEDVDMenuTreeItemData newRoot = new UEDVDMenuTreeItemData(parentTreeItem, GetDisplayNameOnDSObject(spMenuButton));
                            newRoot.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNavigationNode;
                            // The wrapper's DSMenuNodeData is the button ID, so a title navigation
                            // node refers to the button that links title and chapter menu.
                            newRoot.DSMenuNodeData = dsMenuBtnID; //To translate DSMenuNodeData for linkedMenu become title.
                            if (parentTreeItem != null) {
                                var index = parentTreeItem.SubMenus.IndexOf(treeNode);
                                parentTreeItem.SubMenus.Remove(treeNode);
                                // The wrapper takes the chapter menu node's place in the parent at
                                // the same index, so sibling order is kept.
                                parentTreeItem.SubMenus.Insert(index, newRoot);
                            }
                            treeNode.ParentNode = newRoot;
                            newRoot.SubMenus.Add(treeNode);
                            // The wrapper's thumbnail path is the chapter title's stored source,
                            // or its production's source when none is stored.
                            if (!String.IsNullOrEmpty(spTitle.Source)) {
                                newRoot.NodeThumbnailFilePath = spTitle.Source; //Store the chapter source from project.
                            }
                            else {
                                newRoot.NodeThumbnailFilePath = spTitle.GetSourceFromProd();
                            }
                        }
                        // A theme recognised from the menu background supplies the chapter
                        // thumbnail; otherwise the menu's background file is used while a project
                        // default theme is set.
                        if (menuTheme != null) {
                            treeNode.NodeThumbnail = menuTheme.ChapterThumbnail;
                        }
                        else {
                            if (menuTheme != this.ProjectDefaultThemeItem) {
                                treeNode.NodeThumbnailFilePath = spMenu.Background;
                            }
                            else {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.ChapterThumbnail;
                            }
                        }
                        treeNode.NodeTitle = GetDisplayNameOnDSObject(spMenu);
                    }
                    else {
                        if (spMenuButton != null) {
                            // A non-chapter menu reached through a Next button is a plain
                            // navigation page; any other keeps MenuNode.
                            if (spMenuButton.Tag == (uint)ButtonTypes.ButtonType_Next) {
                                treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;
                            }
                        }
                        treeNode.NodeTitle = GetDisplayNameOnDSObject(spMenu);
                        // Thumbnail: the recognised theme's main-menu picture, else the menu's
                        // background file when named, else the project default theme's main-menu
                        // picture.
                        if (menuTheme != null) {
                            treeNode.NodeThumbnail = menuTheme.MainMenuThumbnail;
                        }
                        else {
                            if (!string.IsNullOrEmpty(spMenu.Background)) {
                                treeNode.NodeThumbnailFilePath = spMenu.Background;
                            }
                            else {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.MainMenuThumbnail;
                            }
                        }
                    }
                }
                var elements = projectUtilitiesProxy.GetAllButtons(spMenu) as System.Collections.IEnumerable;
                if (elements != null) {
                    var dsLinkMenuWithIDList = new List<KeyValuePair<int, int>>(4);
                    var dsLinkNavMenuWithIDList = new List<KeyValuePair<int, int>>(1);
                    foreach (var element in elements) {
                        IDSMenuButton spButton = element as IDSMenuButton;
                        if (spButton != null) {
                            if (spButton.Tag == (uint)ButtonTypes.ButtonType_Command) {
                                var spTitle = projectUtilitiesProxy.GetLinkedTitle(spButton) as IDSTitle;
                                if (spTitle != null) {
                                    var newMenuNode = new UEDVDMenuTreeItemData(treeNode, String.Empty);
                                    IUEDVDTitle title = new UEDVDTitle(spTitle);
                                    // Title thumbnails come from the title's source, or its
                                    // production's source when empty; on chapter menus the proxy's
                                    // chapter thumbnail replaces it.
                                    string titleSrc = (title.Source != null && title.Source.Length > 0) ? title.Source : spTitle.GetSourceFromProd();

                                    if (isChapterMenu) {
                                        titleSrc = projectUtilitiesProxy.GetChapterButtonThumbnail(ProjectDataObj, spButton);
                                    }
                                    if (!string.IsNullOrEmpty(titleSrc)) {
                                        newMenuNode.NodeThumbnailFilePath = titleSrc;
                                    }
                                    newMenuNode.DSMenuNodeType = isChapterMenu ? UEDVDMenuTreeNodeType.ChapterNode : UEDVDMenuTreeNodeType.TitleNode;
                                    newMenuNode.DSMenuNodeData = spButton.ID;
                                    newMenuNode.NodeTitle = GetDisplayNameOnDSObject(spButton);
                                    treeNode.AddSubItem(newMenuNode);
                                }
                                else {
                                    var linkMenu = projectUtilitiesProxy.GetLinkedMenu(spButton) as IDSMenu;
                                    if (linkMenu != null) {
                                        // Menu-linked command buttons recurse at once, so sub
                                        // menus appear among the titles in button order.
                                        var newSubTree = this.CreateDVDMenuTreeFromProject(treeNode, spButton.ID, linkMenu.ID);
                                    }
                                }
                            }
                            else if (spButton.Tag == (uint)ButtonTypes.ButtonType_Next) {
                                /// temp save the sub menus to 
                                var subMenu = projectUtilitiesProxy.GetLinkedMenu(spButton) as IDSMenu;
                                if (subMenu != null) {
                                    // Next-linked pages are recorded as button ID and menu ID
                                    // pairs and built after the loop, so they follow all title and
                                    // sub menu nodes.
                                    dsLinkNavMenuWithIDList.Add(new KeyValuePair<int, int>(spButton.ID, subMenu.ID));
                                }
                            }
                        }
                    }
                    /// first parse nav menus, to generate chapters
                    foreach (var menuPair in dsLinkMenuWithIDList) {
                        var newSubTree = this.CreateDVDMenuTreeFromProject(treeNode, menuPair.Key, menuPair.Value);
                    }
                    /// then parse chapter menus
                    foreach (var menuPair in dsLinkNavMenuWithIDList) {
                        var newSubTree = this.CreateDVDMenuTreeFromProject(treeNode, menuPair.Key, menuPair.Value);
                    }

                }
                if (!isChapterMenu) {
                    // Passing the menu's own ID works because GetMaxButtonCountOnMenu follows a
                    // link only when the ID resolves to a button.
                    int buttonLimit = GetMaxButtonCountOnMenu(spMenu.ID);
                    if (buttonLimit > treeNode.SubMenus.Count) {
                        // Non-chapter menus are padded with UnKnownNode placeholders up to the
                        // menu's button capacity. Example: capacity 6 with 4 children adds 2
                        // placeholders; with 6 or more none are added.
                        int count = (int)(buttonLimit - treeNode.SubMenus.Count);
                        for (int i = 0; i < count; i++) {
                            UEDVDMenuTreeItemData newTreeNode = new UEDVDMenuTreeItemData(treeNode, "");
                            newTreeNode.DSMenuNodeData = 0;
                            newTreeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.UnKnownNode;
                            treeNode.SubMenus.Add(newTreeNode);
                        }
                    }
                }
            }
            // TimeSpan.Milliseconds is only the millisecond part of the elapsed time, so 1.25
            // seconds logs as 250.
            Debug.WriteLine("Create Node {0} with {1}", treeNode.NodeTitle, (DateTime.Now - start).Milliseconds);
            return treeNode;
        }
        [ResourceConsumption(ResourceScope.Machine)]
        [ResourceExposure(ResourceScope.Machine)]
        public async Task<UEDVDMenuTreeItemData> CreateDVDMenuTreeFromProjectAsync() {
            // Returns null when MenuObj is not a menu; otherwise the same RootNode marking and
            // intro wrapping as the synchronous version.
            var rootMenu = MenuObj as IDSMenu;
            if (rootMenu != null) {
                var rootMenuTreeItemData = await this.CreateDVDMenuTreeFromProjectAsync(null, rootMenu.ID);
                if (rootMenuTreeItemData != null) {
                    rootMenuTreeItemData.DSMenuNodeType = UEDVDMenuTreeNodeType.RootNode;
                    IDSTitle introTitle = GetIntroTitle();
                    if (introTitle != null) {
                        UEDVDMenuTreeItemData introTreeItemData = new UEDVDMenuTreeItemData(null, string.Empty);
                        introTreeItemData.DSMenuNodeData = 0;
                        introTreeItemData.DSMenuNodeType = UEDVDMenuTreeNodeType.IntroNode;
                        introTreeItemData.NodeTitle = _AppController.GetStringResource("Intro_Video_Label");
                        introTreeItemData.NodeThumbnail = GetImageSourceByPath(introTitle.Source);
                        introTreeItemData.SubMenus.Add(rootMenuTreeItemData);
                        rootMenuTreeItemData.ParentNode = introTreeItemData;
                        return introTreeItemData;
                    }
                }
                return rootMenuTreeItemData;
            } else {
                return null;
            }
        }
        [ResourceConsumption(ResourceScope.Process ,ResourceScope.Process)]
        [ResourceExposure(ResourceScope.Process)]
        public async Task<UEDVDMenuTreeItemData> CreateDVDMenuTreeFromProjectAsync(UEDVDMenuTreeItemData parentTreeItem, int dsMenuObjectID) {
            // Async builder: each level is built on a thread-pool thread, and unlike the
            // synchronous builder the node is not appended here; the caller adds it, so a child is
            // added only when its button ID is positive.
            Func<Task<UEDVDMenuTreeItemData>> taskForCreateTree = async () => {
                UEDVDMenuTreeItemData treeNode = new UEDVDMenuTreeItemData(parentTreeItem, "");
                var spMenu = FindObjectByID(dsMenuObjectID) as IDSMenu;
                if (spMenu != null) {
                    Boolean isChapterMenu = false;
                    // Main menus become MenuNode and chapter menus ChapterMenuNode; other menu
                    // tags keep the node's default type.
                    if (spMenu.Tag == (uint)MenuTypes.MenuType_Main) {
                        treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.MenuNode;
                    }
                    else if (spMenu.Tag == (uint)MenuTypes.MenuType_Chapter) {
                        treeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.ChapterMenuNode;
                        isChapterMenu = true;
                    }
                    // Titles are set through SetNodeTitleWithoutUpdateDVDData so building the tree
                    // writes nothing back to the project.
                    treeNode.SetNodeTitleWithoutUpdateDVDData(GetDisplayNameOnDSObject(spMenu));

                    var parentWithSubNodes = new List<KeyValuePair<int, int>>(10);
                    var leafWithSubNodes = new List<KeyValuePair<int, int>>(10);

                    var elements = projectUtilitiesProxy.GetAllButtons(spMenu) as System.Collections.IEnumerable;
                    if (elements != null) {
                        foreach (var element in elements) {
                            IDSMenuButton spButton = element as IDSMenuButton;
                            if (spButton != null) {
                                if (spButton.Tag == (uint)ButtonTypes.ButtonType_Command) {
                                    var spTitle = projectUtilitiesProxy.GetLinkedTitle(spButton) as IDSTitle;
                                    if (spTitle != null) {
                                        //住处子节点  add chapter node or title node
                                        var newMenuNode = new UEDVDMenuTreeItemData(treeNode, String.Empty);
                                        newMenuNode.DSMenuNodeType = (isChapterMenu ? UEDVDMenuTreeNodeType.ChapterNode : UEDVDMenuTreeNodeType.TitleNode);
                                        // Title and chapter nodes are added in button order, with
                                        // the button ID as DSMenuNodeData.
                                        newMenuNode.SetNodeTitleWithoutUpdateDVDData(this.GetDisplayNameOnDSObject(spButton));
                                        //添加菜单到树结构
                                        treeNode.SubMenus.Add(newMenuNode);

                                        var titlePath = !String.IsNullOrEmpty(spTitle.Source) ? spTitle.Source : spTitle.GetSourceFromProd();
                                        
                                        // Chapter menus use the proxy's chapter thumbnail; other
                                        // menus use the title or production source.
                                        if (isChapterMenu) {
                                            titlePath = projectUtilitiesProxy.GetChapterButtonThumbnail(ProjectDataObj, spButton);
                                            newMenuNode.NodeThumbnailFilePath = titlePath;
                                        }
                                        else {
                                            newMenuNode.NodeThumbnailFilePath = titlePath;
                                        }
                                        newMenuNode.DSMenuNodeData = spButton.ID;
                                    }
                                    else {
                                        var linkMenu = projectUtilitiesProxy.GetLinkedMenu(spButton) as IDSMenu;
                                        if (linkMenu != null) {
                                            //extend the tree
                                            var newSubTree = await this.CreateDVDMenuTreeFromProjectAsync(treeNode, linkMenu.ID);
                                            // Add the newTree to this tree Node.
                                            if (spButton.ID > 0) {
                                                // Set node data to the button id connected with menu
                                                newSubTree.DSMenuNodeData = spButton.ID;
                                                // Menu-linked children are added only when the
                                                // linking button has a positive ID, and then carry
                                                // that ID.
                                                treeNode.SubMenus.Add(newSubTree);
                                                //if chapter menu, create chapter-title
                                                if (newSubTree.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode) {
                                                    var spButtonProxy = FindObjectByID(spButton.ID);
                                                    var spChapterTitle = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, spButtonProxy) as IDSTitle;
                                                    System.Diagnostics.Debug.Assert(spChapterTitle != null, "No title linked to chapter");
                                                    UEDVDMenuTreeItemData newRoot = new UEDVDMenuTreeItemData(treeNode, GetDisplayNameOnDSObject(spButtonProxy));
                                                    newRoot.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNavigationNode;
                                                    newRoot.DSMenuNodeData = spButton.ID;
                                                    var index = treeNode.SubMenus.IndexOf(newSubTree);
                                                    treeNode.SubMenus.Remove(newSubTree);
                                                    newSubTree.ParentNode = newRoot;
                                                    newRoot.SubMenus.Add(newSubTree);
                                                    treeNode.SubMenus.Insert(index, newRoot);

                                                    newRoot.NodeThumbnailFilePath = !String.IsNullOrEmpty(spChapterTitle.Source) ? spChapterTitle.Source : spChapterTitle.GetSourceFromProd();

                                                }
                                            }
                                        }
                                    }
                                }
                                else if (spButton.Tag == (uint)ButtonTypes.ButtonType_Next) {
                                    /// temp save the sub menus to 
                                    var subMenu = projectUtilitiesProxy.GetLinkedMenu(spButton) as IDSMenu;
                                    // Next-linked pages are deferred and built after every command
                                    // button, so they come last among the children.
                                    leafWithSubNodes.Add(new KeyValuePair<int, int>(spButton.ID, subMenu.ID));
                                    continue;// don't create chapter node for main menu
                                }
                            }
                        }
                    }
                    // Pairs in parentWithSubNodes get the same linking-button and chapter-wrapping
                    // treatment as menu links in the loop above.
                    foreach (var menuPair in parentWithSubNodes) {
                        var newSubTree = await this.CreateDVDMenuTreeFromProjectAsync(treeNode, menuPair.Value);
                        if (menuPair.Key > 0) {
                            newSubTree.DSMenuNodeData = menuPair.Key;
                            treeNode.SubMenus.Add(newSubTree);
                            //if chapter menu, create chapter-title
                            if (newSubTree.DSMenuNodeType == UEDVDMenuTreeNodeType.ChapterMenuNode) {
                                var spButtonProxy = FindObjectByID(menuPair.Key);
                                var spTitle = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, spButtonProxy) as IDSTitle;
                                System.Diagnostics.Debug.Assert(spTitle != null, "No title linked to chapter");
                                UEDVDMenuTreeItemData newRoot = new UEDVDMenuTreeItemData(treeNode, GetDisplayNameOnDSObject(spButtonProxy));
                                newRoot.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNavigationNode;
                                newRoot.DSMenuNodeData = menuPair.Key;
                                var index = treeNode.SubMenus.IndexOf(newSubTree);
                                treeNode.SubMenus.Remove(newSubTree);
                                newSubTree.ParentNode = newRoot;
                                newRoot.SubMenus.Add(newSubTree);
                                treeNode.SubMenus.Insert(index, newRoot);

                                newRoot.NodeThumbnailFilePath = spTitle.Source;
                            }
                        }
                    }
                    foreach (var menuPair in leafWithSubNodes) {
                        var newSubTree = await this.CreateDVDMenuTreeFromProjectAsync(treeNode, menuPair.Value);
                        // Deferred pages are typed by their parent: chapter navigation under a
                        // chapter menu, plain navigation otherwise.
                        if (isChapterMenu) {
                            newSubTree.DSMenuNodeType = UEDVDMenuTreeNodeType.ChapterNavigationNode;
                        }
                        else {
                            newSubTree.DSMenuNodeType = UEDVDMenuTreeNodeType.NavigationNode;
                        }
                        // 为导航按纽数据，这里需要将菜单ID 映射到按纽以便响应的删除操作
                        if (menuPair.Key > 0) {
                            newSubTree.DSMenuNodeData = menuPair.Key;
                            treeNode.SubMenus.Add(newSubTree);
                        }
                    }
                    // Thumbnails are chosen after the children are built: recognised theme first,
                    // then the menu background, then the project default theme.
                    UEDVDThemeItem menuTheme = GetDSMenuObjectThemeFromMenuBackground(spMenu);
                    if(treeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode) {
                        if (menuTheme != null) {
                            treeNode.NodeThumbnail = menuTheme.MainMenuThumbnail;
                        } else {
                            if (menuTheme != ProjectDefaultThemeItem) {
                                treeNode.NodeThumbnailFilePath = spMenu.Background;
                            } else {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.MainMenuThumbnail;
                            }
                        }
                    } else if (isChapterMenu) {
                        if (menuTheme == null) {
                            if (!String.IsNullOrEmpty(spMenu.Background)) {
                                treeNode.NodeThumbnailFilePath = spMenu.Background;
                            } else {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.ChapterThumbnail;
                            }
                        } else {
                            treeNode.NodeThumbnail = menuTheme.ChapterThumbnail;
                        }
                    }

                    if (!isChapterMenu) {
                        // Same placeholder padding as the synchronous builder; chapter menus are
                        // not padded.
                        int buttonLimit = GetMaxButtonCountOnMenu(spMenu.ID);
                        if (buttonLimit > treeNode.SubMenus.Count) {
                            int count = (int)(buttonLimit - treeNode.SubMenus.Count);
                            for (int i = 0; i < count; i++) {
                                UEDVDMenuTreeItemData newTreeNode = new UEDVDMenuTreeItemData(treeNode, "");
                                newTreeNode.DSMenuNodeData = 0;
                                newTreeNode.DSMenuNodeType = UEDVDMenuTreeNodeType.UnKnownNode;
                                treeNode.SubMenus.Add(newTreeNode);
                            }
                        }
                    }
                }
                return treeNode;
            };
            // Task.Run with an async lambda unwraps to the tree node's task, so every recursion
            // level runs its COM calls on a pool thread.
            return await Task.Run(taskForCreateTree);
        }
        public string GetChapterItemThumbnailFilePathFromChapterID(int chapterID) {
            // Returns the proxy's chapter thumbnail path for a chapter button, or an empty string
            // when the ID is not a button.
            var chapterButton = projectUtilitiesProxy.FindByID(ProjectDataObj, chapterID) as IDSMenuButton;
            if (chapterButton != null) {
                return projectUtilitiesProxy.GetChapterButtonThumbnail(this.ProjectDataObj, chapterButton);
            }
            return string.Empty;
        }
        /// <summary>
        /// 由DS 模型数据转化为UI显示的节点
        /// </summary>
        /// <param name="parentTreeItem"></param>
        /// <param name="dsMenuButtonID"></param>
        /// <param name="dsTitleID"></param>
        /// <param name="bAppendToParentNode"></param>
        /// <returns></returns>
        public UEDVDMenuTreeItemData CreateDVDMenuTreeItemDataFromDSData(UEDVDMenuTreeItemData parentTreeItem
            , int dsMenuButtonID, int dsTitleID = 0, Boolean bAppendToParentNode = true) {
                IUEDVDTitle dvdTitle = null;
                // Builds one TitleNode for a button; the title comes from the button's link unless
                // dsTitleID names one directly.
                var spDSMenuButton = FindObjectByID(dsMenuButtonID) as IDSMenuButton;
                if (spDSMenuButton != null) {
                    if (dsTitleID == 0) {
                        var tempObj = projectUtilitiesProxy.GetLinkedTitle(spDSMenuButton) as IDSTitle;
                        dvdTitle = new UEDVDTitle(tempObj);
                    }
                    else {
                        var tempObj = FindObjectByID(dsTitleID) ;
                        dvdTitle = new UEDVDTitle(tempObj);
                    }
                    UEDVDMenuTreeItemData retNode = new UEDVDMenuTreeItemData(parentTreeItem, dvdTitle.Label);
                    // The thumbnail is loaded now through GetImageSourceByPath and is null when
                    // the source file is missing.
                    retNode.NodeThumbnail = Inst.GetImageSourceByPath(dvdTitle.Source);
                    retNode.DSMenuNodeType = UEDVDMenuTreeNodeType.TitleNode;
                    retNode.DSMenuNodeData = dsMenuButtonID;
                    // When appending, parentTreeItem must be non-null; an unknown button yields an
                    // empty node rather than null.
                    if (bAppendToParentNode && retNode != null) {
                        parentTreeItem.AddSubItem(retNode);
                    }
                    return retNode;
                }
                return new UEDVDMenuTreeItemData();
        }
        public UEDVDMenuTreeItemData CreateDVDMenuTreeItemDataFromDSMenuData(UEDVDMenuTreeItemData parentTreeItem
            , int dsMenuButtonID, int dsMenuID, Boolean bAppendToParentNode = true) {
            var parentButton = FindObjectByID(dsMenuButtonID)  as IDSMenuButton;
            var theMenu = FindObjectByID(dsMenuID) as IDSMenu;
            // Both IDs must resolve, else an empty node is returned; DSMenuNodeData keeps the
            // button ID, not the menu ID.
            if (parentButton != null && theMenu != null) {
                UEDVDMenuTreeItemData retNode = new UEDVDMenuTreeItemData(parentTreeItem, theMenu.Label);
                // A menu with no label gets the localised default sub menu name.
                if (String.IsNullOrEmpty(theMenu.Label)) {
                    IApplicationController appController = Application.Current as IApplicationController;
                    if (appController != null) {
                        retNode.NodeTitle = appController.GetStringResource("Default_SubMenu_Label");
                    }
                }
                retNode.DSMenuNodeData = dsMenuButtonID;
                retNode.DSMenuNodeType = UEDVDMenuTreeNodeType.MenuNode;

                SetDVDMenuTreeItemDataThumbnailForMenu(retNode);
                if (bAppendToParentNode && retNode != null) {
                    parentTreeItem.AddSubItem(retNode);
                }
                return retNode;
            }
            return new UEDVDMenuTreeItemData();
        }
        public UEDVDMenuTreeItemData CreateChapterMenuNode(int dsChapterButtonId) {
            // Builds a chapter menu's subtree synchronously with no parent; the wrapper the
            // builder makes becomes only the returned node's ParentNode.
            var spButton = FindObjectByID(dsChapterButtonId) as IDSMenuButton;
            if (spButton != null) {
                var spMenu = projectUtilitiesProxy.GetLinkedMenu(spButton) as IDSMenu;
                if (spMenu != null && spButton != null) {
                    return CreateDVDMenuTreeFromProject(null, dsChapterButtonId, spMenu.ID);
                }
            }
            return new UEDVDMenuTreeItemData();
        }
        [ResourceConsumption(ResourceScope.Machine, ResourceScope.Process)]
        [ResourceExposure(ResourceScope.Process)]
        public async Task<UEDVDMenuTreeItemData> CreateChapterMenuNodeAsync(int dsChapterButtonID) {
            // Async variant: returns null when the button or its menu is missing, and sets the
            // default theme's chapter thumbnail on the result.
            var spButton = FindObjectByID(dsChapterButtonID) as IDSMenuButton;
            if (spButton != null) {
                var spMenu = projectUtilitiesProxy.GetLinkedMenu(spButton);
                if (spMenu != null && spButton != null) {
                    var ret = await CreateDVDMenuTreeFromProjectAsync(null, (spMenu as IDSMenu).ID);
                    ret.NodeThumbnail = ProjectDefaultThemeItem.ChapterThumbnail;
                    return ret;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses only the project default theme: menu, root and navigation nodes get its main-menu
        /// picture; chapter menu types get its chapter picture. DSMenuNodeData 0 means the root
        /// menu.
        /// </summary>
        private void SetDVDMenuTreeItemDataThumbnailForMenu(UEDVDMenuTreeItemData treeNode) {
            if (treeNode != null) {
                IDSMenu spMenu = null;
                object menu = null;
                if (treeNode.DSMenuNodeData == 0)
                    menu = GetRootMenu();
                else {
                    var dsNode = FindObjectByID(treeNode.DSMenuNodeData) as IDSMenuButton;
                    menu = projectUtilitiesProxy.GetLinkedMenu(dsNode);
                }
                if (menu != null) {
                    spMenu = menu as IDSMenu;
                    if (spMenu != null) {
                        if (ProjectDefaultThemeItem != null) {
                            if (treeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.MenuNode || treeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.RootNode
                                || treeNode.DSMenuNodeType == UEDVDMenuTreeNodeType.NavigationNode) {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.MainMenuThumbnail;
                            }
                            else if ((treeNode.DSMenuNodeType & UEDVDMenuTreeNodeType.ChapterMenuNode) == UEDVDMenuTreeNodeType.ChapterMenuNode) {
                                treeNode.NodeThumbnail = ProjectDefaultThemeItem.ChapterThumbnail;
                            }
                        }
                    }
                }
            }
        }
        #endregion
        public int GetMaxButtonCountOnMenu(int oMenuButtonID) {
            // ID 0 is the root menu. An ID that resolves to a button is followed to its linked
            // menu; an ID that resolves to a menu is used directly.
            if (oMenuButtonID == 0) // rootmenu button id is 0
                return projectUtilitiesProxy.GetMaxButtonsCount(GetRootMenu());
            else {
                object oMenu = FindObjectByID(oMenuButtonID);
                if (oMenu is IDSMenuButton) {
                    oMenu = projectUtilitiesProxy.GetLinkedMenu(oMenu);
                }
                System.Diagnostics.Debug.Assert(oMenu is IDSMenu);
                return projectUtilitiesProxy.GetMaxButtonsCount(oMenu);
            }
        }
        /// <summary>
        /// get count of buttons linked to menu or title on the specific menu
        /// </summary>
        /// <param name="oMenuButtonID"></param>
        /// <returns></returns>
        public int GetTitleAndSubmenuCountOnMenu(int oMenuButtonID) {
            // Counts command and chapter-index buttons among the menu's command buttons; an ID
            // that finds nothing, including 0, counts on the root menu.
            int count = 0;
            object oMenu = null;
            object oMenuButton = FindObjectByID(oMenuButtonID);
            if (oMenuButton == null) {
                oMenu = MenuObj as IDSMenu;
            }
            else {
                oMenu = projectUtilitiesProxy.GetLinkedMenu(oMenuButton);
            }
            if (oMenu != null) {
                object oCommandButtons = projectUtilitiesProxy.GetCommandButtons(oMenu);
                var oButtons = oCommandButtons as System.Collections.IEnumerable;
                if (oButtons != null) {
                    foreach (var oButton in oButtons) {
                        var menuButton = oButton as IDSMenuButton;
                        if (menuButton != null) {
                            if (menuButton.Tag == (uint)(ButtonTypes.ButtonType_Command)
                                || menuButton.Tag == (uint)(ButtonTypes.ButtonType_ChapterIndex)) {
                                count++;
                            }
                        }
                    }
                }
            }

            return count;

        }
        /// <summary>
        /// get count of buttons linked to menu or title on the specific menu
        /// </summary>
        /// <param name="oMenuButton"></param>
        /// <returns></returns>
        public int GetNavigationButtonCountOnMenu(object oMenuButton) {
            // Counts every navigation button the proxy reports for the menu linked to the given
            // button, or for the root menu when the button is null.
            int count = 0;
            object oMenu = null;
            if (oMenuButton == null) {
                oMenu = MenuObj as IDSMenu;
            }
            else {
                oMenu = projectUtilitiesProxy.GetLinkedMenu(oMenuButton);
            }
            var oButtons = projectUtilitiesProxy.GetNavButtons(oMenu) as System.Collections.IEnumerable;
            if (oButtons != null) {
                foreach (var oButton in oButtons) {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// 菜单动态效果开关
        /// </summary>
        /// <param name="enable"></param>
        public void SetPlayMotion(Boolean enable) {
            // Turns motion on or off for all menus at once; this does not mark the project dirty.
            projectUtilitiesProxy.MakeAllMotion(ProjectDataObj, enable);
        }

        public void SetMenuBackgroundAudio(uint menuId, string mediaFile) {
            // The menu ID is converted from uint to int for the proxy; the project is marked dirty
            // without notifying the controller.
            projectUtilitiesProxy.SetMenuBackgroundAudio(ProjectDataObj, (int)menuId, mediaFile);
            SetProjectChanged();
        }

        public void SetMenuBackground(uint menuId, string mediaFile) {
            projectUtilitiesProxy.SetMenuBackground(ProjectDataObj, (int)menuId, mediaFile);
            SetProjectChanged();
        }

        public void SetAudioLevel(double volume) {
            // Sets the project's audio level through the proxy without marking it dirty.
            projectUtilitiesProxy.SetAudioLevel(ProjectDataObj, volume);
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public void SetProxyHWND() {
            // Gives the proxy the main window's handle as a 32-bit integer; theme operations call
            // this before running.
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(_AppController.GetAppWnd());
            projectUtilitiesProxy.SetMainWindowHWND(helper.Handle.ToInt32());
        }
        /// <summary>
        /// Signature of the proxy-completion events: the two message parameters passed through
        /// unchanged.
        /// </summary>
        public delegate void ProxyEventHandler(IntPtr wParam, IntPtr lParam);
        public delegate void ChapterEditingFinishedEventHandler(int dsTitleButtonID, Action doneHandler);
        /// <summary>
        /// Raised after the root menu is re-read and all button positions are reset.
        /// </summary>
        public event ProxyEventHandler ApplyThemeCompleted;
        public event ProxyEventHandler ApplyThemeOnSingleMenuCompleted;
        /// <summary>
        /// Raised after the new project is installed; it receives lParam first and wParam second,
        /// the reverse of the other events.
        /// </summary>
        public event ProxyEventHandler NewProjectCompletedEvent;
        public event ProxyEventHandler OpenProjectCompletedEvent;
        public event ProxyEventHandler SaveProjectCompletedEvent;
        /// <summary>
        /// Raised by CloseProject while the project references are still set.
        /// </summary>
        public event EventHandler ProjectWillBeClosedEvent;
        /// <summary>
        /// Title changes: "add" with NewValue and TitleObject for one title, or with Titles for a
        /// batch, and "delete" with TitleObject only.
        /// </summary>
        public event EventHandler<TitleChangedEventArgs> UEDVDTitleChangedEvent;

        /// <summary>
        /// Routes a message code and its two parameters to the matching completion step; codes not
        /// listed are ignored.
        /// </summary>
        public void HandleProxyEvent(uint msg, IntPtr  wParam, IntPtr  lParam) {
            switch (msg) {
                case 0xB001:
                    // Re-reads the root menu, then resets button positions on every menu before
                    // subscribers run.
                    this.MenuObj = projectUtilitiesProxy.GetRootMenu(this.ProjectDataObj);
                    ResetAllButtonPosition(this.ProjectDataObj as IDSProjectData, false);
                    if (ApplyThemeCompleted != null) {
                        ApplyThemeCompleted(wParam, lParam);
                    }
                    break;
                case 0xB003:
                    if (ApplyThemeOnSingleMenuCompleted != null) {
                        ApplyThemeOnSingleMenuCompleted(wParam, lParam);
                    }
                    break;
                case 0xB002:
                    {
                        object projDat = null;
                        // lParam carries an IUnknown pointer; the wrapper obtained here holds its
                        // own reference, so the reference the message carried is released right
                        // after.
                        projDat = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(lParam);
                        IDSProjectData dsProject = projDat as IDSProjectData;
                        Marshal.Release(lParam);
                        object rootMenu = projectUtilitiesProxy.GetRootMenu(projDat);
                        var spRootMenu = rootMenu as IDSMenu;
                        // The root menu gets the localised default name and all menus get motion
                        // before the project is installed.
                        projectUtilitiesProxy.SetDisplayName(rootMenu, _AppController.GetStringResource("Default_RootMenu_Label"));
                        projectUtilitiesProxy.MakeAllMotion(projDat, true);
                        this.ProjectDataObj = projDat;
                        this.MenuObj = rootMenu;
                        // The default theme is loaded with 16:9 fixed to true, whatever the
                        // project's aspect ratio.
                        this.ProjectDefaultThemeItem = ThemeContainer.LoadThemeItemByThemeFileNameAsync(GetThemeFromProject(), true, true);
                        if (NewProjectCompletedEvent != null) NewProjectCompletedEvent(lParam, wParam);
                        string dspName = (ProjectDataObj as IDSProjectData).DisplayName;
                        // Cleared last, so the setup changes above do not count as user edits.
                        IsProjectChanged = false;
                    }
                    break;
                case 0xB005:
                    object objData = null;
                    // Same pointer handling as the new-project branch; the project and root menu
                    // are installed before they are checked.
                    objData = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(lParam);
                    IDSProjectData dsPro = objData as IDSProjectData;
                    Marshal.Release(lParam);

                    object rtMenu = projectUtilitiesProxy.GetRootMenu(objData);
                    var spRtMenu = rtMenu as IDSMenu;

                    this.ProjectDataObj = objData;
                    this.MenuObj = rtMenu;

                    try {

                        // A project without a root menu is treated as invalid: the catch below
                        // still raises OpenProjectCompletedEvent, but ProjectType, the theme and
                        // the dirty flag are not updated.
                        if (MenuObj == null) {
                            throw new UEExceptionOfInvalidProject();
                        }
                        // AVCHD maps to AVCHD projects, both Blu-ray formats to Blu-ray projects,
                        // and any other format to DVD projects.
                        switch ((ProjectDataObj as IDSProjectData).DiscFormat) {
                            case (DiscFormat.AVCHD): {
                                    ProjectType = MyDVDProjectType.AVCHDProject;
                                }
                                break;
                            case (DiscFormat.H_BDMV):
                            case (DiscFormat.H_BD_AV): {
                                    ProjectType = MyDVDProjectType.BlurayProject;
                                }
                                break;
                            default: {
                                    ProjectType = MyDVDProjectType.DVDProject;
                                }
                                break;
                        }
                        this.ProjectDefaultThemeItem = ThemeContainer.LoadThemeItemByThemeFileNameAsync(GetThemeFromProject(), true, true);
                        var magic = (((IDSProjectData)ProjectDataObj).Options & DVDProjectManager.IS_MAGIC_PROJECT_TYPE) == DVDProjectManager.IS_MAGIC_PROJECT_TYPE;
                        if (OpenProjectCompletedEvent != null) OpenProjectCompletedEvent(wParam, lParam);
                        IsProjectChanged = false;
                    }
                    catch (UEExceptionOfInvalidProject ) {
                        if (OpenProjectCompletedEvent != null) OpenProjectCompletedEvent(wParam, lParam);
                    } catch (Exception) {
                    }
                    break;

                case 0xB006:
                    // Runs the stored resolve callback once, clears it so ReloadTreeNodeDone turns
                    // true, and re-enables the window.
                    if (PreResolveChapterMenuHandler != null) {
                        _AppController.SetAppWindowBusyText(_AppController.GetStringResource("Generate_Menu_Tree_Nodes_Label"));
                        PreResolveChapterMenuHandler();
                        PreResolveChapterMenuHandler = null;
                        _AppController.EnableAppWnd(true, true, false);
                    }
                    break;

                case 0xB007:
                    IsProjectChanged = false;
                    // Completion of the asynchronous SaveProject: the dirty flag is cleared and
                    // subscribers get zero parameters.
                    if (SaveProjectCompletedEvent != null) SaveProjectCompletedEvent(IntPtr.Zero, IntPtr.Zero);
                    break;
                case 0xB004:
                    if (MakeChapterMenuDoneHandler != null) {
                        // Resets positions on chapter menus only, then runs the stored done
                        // handler once and re-enables the window disabled by
                        // OnChapterEditingFinished.
                        ResetAllButtonPosition(this.ProjectDataObj as IDSProjectData, true);
                        MakeChapterMenuDoneHandler();
                        MakeChapterMenuDoneHandler = null;
                        _AppController.NotifyProjectChanged();
                        _AppController.EnableAppWnd(true, true, false);
                    }
                    break;
            }
        }
        [ResourceConsumption(ResourceScope.Machine)]
        public ImageSource GetImageSourceByPath(string path) {
            // A missing file gives null.
            if (File.Exists(path)) {
                // On Windows 8 or later, a path containing "mpg", "Mpg", "mpeg" or "Mpeg" anywhere
                // takes the proxy route; the test is case-sensitive, so "MPG" goes to the shell
                // route.
                bool isCompositionText = UtilityFunction.IsWin8OrLater()
                    && (path.Contains("mpg") || path.Contains("Mpg") || path.Contains("mpeg") || path.Contains("Mpeg"));
                if (isCompositionText) {
                    // The proxy writes a thumbnail to a file and returns its path.
                    string tempBitmap = projectUtilitiesProxy.GetThumbnail((double)(1), path);

                    System.IO.BinaryReader br = new System.IO.BinaryReader(System.IO.File.Open(tempBitmap, System.IO.FileMode.Open));
                    System.IO.FileInfo info = new System.IO.FileInfo(tempBitmap);

                    // The bytes are read and the file closed before the image is built, so the
                    // image owns an in-memory copy and holds no file handle.
                    byte[] data = br.ReadBytes((int)info.Length);
                    br.Close();
                    var source = new System.Windows.Media.Imaging.BitmapImage();
                    source.BeginInit();
                    source.StreamSource = new System.IO.MemoryStream(data);
                    source.EndInit();
                    return source;
                }
                else {
                    // Other files use the shell's large thumbnail.
                    var file = ShellFile.FromFilePath(path);
                    if (file != null)
                        return file.Thumbnail.LargeBitmapSource;
                    else
                        return null;

                }
            }
            else
                return null;
        }

        public IUEDVDTitle GetMenuTitleFromNode(UEDVDMenuTreeItemData node) {
            IUEDVDTitle title = null;
            // Only TitleNode entries are accepted; their DSMenuNodeData, boxed, goes to the
            // UEDVDTitle constructor. Any other node type throws ArgumentException.
            if (node.DSMenuNodeType == UEDVDMenuTreeNodeType.TitleNode) {
                title = new UEDVDTitle((object)node.DSMenuNodeData);
            }
            else {
                throw new ArgumentException("Want a UEDVDMenuTreeNodeType.TitleNode node ");
            }
            return title;
        }
        public int GetChapterMenuLinkedTitleID(int dsChapterMenuButtonID) {
            int ret = 0;
            object button = FindObjectByID(dsChapterMenuButtonID);
            // Returns the ID of the button's chapter title, or 0 when there is none; the wrapper
            // is released after reading.
            object oTargetObject = projectUtilitiesProxy.GetLinkedChapterTitle(ProjectDataObj, button);
            if (oTargetObject != null) {
                ret = (oTargetObject as IDSTitle).ID;
                Marshal.ReleaseComObject(oTargetObject);
            }
            return ret;
        }
        /// <summary>
        /// find its theme theme in the installed list through backgrounds
        /// </summary>
        /// <param name="oMenuObject"></param>
        /// <returns></returns>
        [ResourceConsumption(ResourceScope.Machine)]
        private UEDVDThemeItem GetDSMenuObjectThemeFromMenuBackground(Object oMenuObject) {
            UEDVDThemeItem menuTheme = null;
            IDSMenu spMenu = oMenuObject as IDSMenu;
            if (spMenu != null) {
                if (!String.IsNullOrEmpty(spMenu.Background)) {
                    var bgPath = spMenu.Background;
                    // Suffixes are stripped to test for a theme name. Example: "Sea_main.dmsm"
                    // gives bgName "Sea_main" and themeName "Sea"; a background named just "_main"
                    // leaves an empty name and returns null.
                    var bgName = Path.GetFileNameWithoutExtension(spMenu.Background);
                    var themeName = bgName.Replace("_chapter", "").Replace("_main", "");
                    themeName = themeName.Replace(" main", "").Replace(" chapter", "");
                    themeName = themeName.Replace("_chap", "");

                    if (!String.IsNullOrEmpty(themeName)) {
                        // Needs ProjectDefaultThemeItem. A background listed in the default theme
                        // returns that theme; otherwise installed themes are searched by the
                        // unstripped background name.
                        var curbgs = ThemeContainer.GetBackgroundsInTheme(ProjectDefaultThemeItem.ThemeStyleName);
                        if (curbgs.IndexOf(bgName) < 0) {
                            menuTheme = ThemeContainer.FindThemeByThemeBackgroundName(bgName, true);
                        }
                        else {
                            menuTheme = ProjectDefaultThemeItem;
                        }
                    }
                }

            }
            return menuTheme;
        }
        /// <summary>
        /// Reination all chapter menus
        /// </summary>
        /// <param name="oMenuObject"></param>
        /// <returns></returns>
        [ResourceConsumption(ResourceScope.Machine)]
        private IList<int> GetAllChapterMenusFromNodeForResolve(object oMenuObject) {
            IList<int> chapterMenus = new List<int>();
            if (oMenuObject == null) {
                // A null start means the root menu.
                oMenuObject = GetRootMenu();
            }
            if (oMenuObject != null) {
                var spMenu = oMenuObject as IDSMenu;
                if (spMenu != null) {
                    // Depth-first: this menu's ID comes before those of menus reached through its
                    // command and Next buttons.
                    if (spMenu.Tag == (uint)MenuTypes.MenuType_Chapter) {
                        chapterMenus.Add(spMenu.ID);
                    }
                    var elements = projectUtilitiesProxy.GetAllButtons(spMenu) as System.Collections.IEnumerable;
                    if (elements != null) {
                        foreach (var element in elements) {
                            IDSMenuButton spButton = element as IDSMenuButton;
                            if (spButton != null) {
                                if (spButton.Tag == (uint)ButtonTypes.ButtonType_Command
                                    || spButton.Tag == (uint)ButtonTypes.ButtonType_Next) {
                                    var submenu = projectUtilitiesProxy.GetLinkedMenu(spButton);
                                    if (submenu != null && submenu is IDSMenu) {
                                        var result = GetAllChapterMenusFromNodeForResolve(submenu as IDSMenu);
                                        if (result.Count > 0) {
                                            foreach (var id in result) {
                                                chapterMenus.Add(id);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return chapterMenus;
        }
        /// <summary>
        /// Resolve chapter menu production
        /// </summary>
        /// <param name="oMenuObject">Root node</param>
        /// <param name="afterResolveHandler"></param>
        public void PreResolveChapterMenus(Object oMenuObject, Action afterResolveHandler) {
            IList<int> chapterMenus = GetAllChapterMenusFromNodeForResolve(oMenuObject);
            // With no chapter menus the callback runs at once on this thread; otherwise the proxy
            // resolves them and the callback waits for the 0xB006 branch of HandleProxyEvent.
            if (chapterMenus.Count > 0) {
                _AppController.SetAppWindowBusyText("Resolve Chapter Menu...");
                projectUtilitiesProxy.ResolveMenusProduction(ProjectDataObj, chapterMenus.ToArray(), false);
                PreResolveChapterMenuHandler = afterResolveHandler;
            }
            else {
                afterResolveHandler();
            }
        }
        public bool ReloadTreeNodeDone() {
            // True when no resolve callback is pending, either because none was needed or because
            // it has already run.
            return this.PreResolveChapterMenuHandler == null;
        }
        private Boolean IsButtonPositionDefined(object menu) {
            IDSMenu spCacheMenu = menu as IDSMenu;
            // A menu counts as having predefined slots when its position string is non-empty.
            string sPosition = spCacheMenu.GetButtonPosition();
            if (string.IsNullOrEmpty(sPosition))
                return false;
            return true;
        }
        ///reset positions of all buttons for chapter menus
        [ResourceConsumption(ResourceScope.Machine)]
        private void ResetAllButtonPosition(IDSProjectData projData, Boolean checkChapterMenuOnly) {
            // Menus are numbered from 1. With checkChapterMenuOnly, only menus whose background
            // path contains "_chap.dmsm", compared case-sensitively, are reset.
            for (int i = 0; i < projData.MenuCount; i++) {
                CDSMenu menu = projData.GetMenu(i + 1);
                if (checkChapterMenuOnly) {
                    if (menu.Background.Contains("_chap.dmsm")) {
                        ResetAllButtonPosition((IDSMenu)menu);
                    }
                }
                else
                    ResetAllButtonPosition((IDSMenu)menu);
            }
        }
        /// <summary>
        /// da后对已经格式化后的菜单按纽进行层理，对于章节菜单即CHAPTER MENU，按纽的位置是应经提前预定好的，
        /// </summary>
        /// <param name="dsMenu"></param>
        [ResourceConsumption(ResourceScope.Machine)]
        private void ResetAllButtonPosition(IDSMenu dsMenu) {
            // Gives command buttons the predefined points in button order; other buttons keep
            // their positions. Example: "10,20;30,40;" with buttons Next, A, B puts A at (10,20)
            // and B at (30,40).
            string strPredefinedPostions = dsMenu.GetButtonPosition();
            if (String.IsNullOrEmpty(strPredefinedPostions))
                return;
            var sPoints = ParseButtonPosition(strPredefinedPostions);
            var btns = projectUtilitiesProxy.GetAllButtons(dsMenu) as System.Collections.IEnumerable;
            if (btns != null) {

                int index = 0;
                foreach (var value in btns) {
                    var btnDat = value as IDSMenuButton;
                    if (btnDat.Tag == (uint)ButtonTypes.ButtonType_Command) {
                        btnDat.SetPosition(sPoints[index].x, sPoints[index].y );
                        index++;
                    }
                }
            }
        }

        private FloatPoint[] ParseButtonPosition(String predefinedPostions) {
            // Split on ';' into "x,y" parts. The array has one slot fewer than the parts, which
            // fits a string ending in ';': "10,20;30,40;" gives three parts and two points.
            var newPos = predefinedPostions.Split(new char[] { ';' });
            var sp = new FloatPoint[newPos.Length - 1];
            char[] commaSeparators = new char[] { ',' };
            for (int i = 0; i < newPos.Length; i++) {
                // Empty parts are skipped, so the trailing empty part is never written and an
                // empty middle part leaves (0,0) in its slot.
                if (string.IsNullOrEmpty(newPos[i])) {
                }
                else {
                    float x,y;
                    // A value that fails to parse leaves 0 for that coordinate.
                    float.TryParse(newPos[i].Split(commaSeparators)[0], out x);
                    float.TryParse(newPos[i].Split(commaSeparators)[1], out y);
                    FloatPoint point = default(FloatPoint);
                    point.x = x;
                    point.y = y;
                    sp[i] = point;
                }

            }
            return sp;
        }

        /// <summary>
        /// find 
        /// </summary>
        /// <param name="button"></param>
        /// <param name="menu"></param>
        private void SetPositionOfButton(object button, object menu) {
            // Moves the button to the first predefined slot no other command button occupies.
            // Example: slots P1, P2, P3 with button A at P1 puts the new button at P2; if the
            // button already sits on a slot before any free one, nothing changes.
            var data = ProjectDataObj as IDSProjectData;
            IDSMenu spMenu = menu as IDSMenu;
            IDSMenuButton spButton = button as IDSMenuButton;
            string strPredefinedPostions = spMenu.GetButtonPosition();
            if (String.IsNullOrEmpty(strPredefinedPostions))
                return;
            var sPoints = ParseButtonPosition(strPredefinedPostions);
            var btns = projectUtilitiesProxy.GetAllButtons(menu) as System.Collections.IEnumerable;
            if (btns != null) {
                foreach (var point in sPoints) {
                    Boolean found = true;
                    foreach (var btn in btns) {
                        var spPeeker = btn as IDSMenuButton;
                        if (spPeeker.Tag == (uint)ButtonTypes.ButtonType_Command) {
                            float btnX,btnY;
                            spPeeker.GetPosition(out btnX, out btnY);
                            // double.Epsilon is the smallest positive double, so this test passes
                            // only when the coordinates are exactly equal.
                            if (Math.Abs(point.x - btnX) < double.Epsilon && Math.Abs(point.y - btnY) < double.Epsilon) {
                                if (spPeeker.ID == spButton.ID) {
                                    return;
                                }
                                found = false;
                                break;
                            }
                        }
                    }
                    // A slot with no command button on it is taken; when every slot is occupied
                    // the button keeps its position.
                    if (found) {
                        spButton.SetPosition(point.x, point.y );
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Handles only the first TitleNode in the list: its file is added to the root menu without
        /// an auto sub menu, then each chapter becomes a marker with a saved thumbnail and a
        /// display name.
        /// </summary>
        public void TransferTitleWithChapterPoints(IList<TitleNode> titles) {
            Func<string, IDSTitle> addTitleFunc = (title) => {
                object resultInfo = AddTitleToProject(title, 0, true, false);
                var addedTitle = resultInfo as Array;
                // A failed add returns null, and the chapters are then skipped.
                if (addedTitle == null)
                    return null;
                // The first entry of AddTitleToProject's result is the new title's ID.
                var titleObj = FindObjectByID((int)addedTitle.GetValue(0));
                return titleObj as IDSTitle;
                };
            ChapterDetectionDlgClass _ChapterDetectHelper = new ChapterDetectionDlgClass();
            IMarker spMarkers = null;
            Action<string, double, IMarker> addOneChapterAct = (chapterName, position, marker) => {
                int index = spMarkers.MarkerAdd(position, eMarkerType.mrkCHAPTER_POINT, tagENM_MARKER_STATE.enStateNormal);
                _ChapterDetectHelper.SaveChapterThumbnail(GraphManager as object, position);
                // The index MarkerAdd returned is passed as the button ID to
                // RenameChapterMenuNodeDisplayName.
                RenameChapterMenuNodeDisplayName(index, chapterName);
            };
            Action<IList<TitleNode>> transferAct = (tts) => {
                TitleNode title = tts.FirstOrDefault<TitleNode>();
                var currTitle = addTitleFunc(Path.Combine(title.titleFilePath, title.titleFileName));
                if (currTitle != null) {
                    // The production is taken before the title's wrapper is released; markers are
                    // added through the production afterwards.
                    spMarkers = currTitle.GetProduction() as IMarker;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(currTitle);
                    foreach (var chapter in title.Chapters) {
                        addOneChapterAct(chapter.DisplayLabel, chapter.ToSeconds(), spMarkers);
                    }

                }
            };
            TryToStopGraphManager();
            transferAct(titles);
        }

        /// <summary>
        /// Button kinds read from a button's Tag. Nav equals 1 + 2 + 4 + 8, the four navigation
        /// kinds together; the code compares Tag by equality.
        /// </summary>
        public enum ButtonTypes : int {
            ButtonType_Next = 1,
            ButtonType_Prev = 2,
            ButtonType_Home = 4,
            ButtonType_Up = 8,
            ButtonType_Nav = 15,
            ButtonType_ChapterIndex = 16,
            ButtonType_Command = 32,
        }

        /// <summary>
        /// State values read from GetGraphState; only RUNNING (1) and PAUSED (3) make
        /// TryToStopGraphManager stop the graph.
        /// </summary>
        private enum GRAPH_STATE : int {
            STATE_INTERMEDIATE = 0,
            STATE_RUNNING = 1,
            STATE_STOPPED = 2,
            STATE_PAUSED = 3,
            STATE_COUNT = 4,
        }

        /// <summary>
        /// Menu kinds read from a menu's Tag; AddSubMenuToProject creates MenuType_Main menus, and
        /// chapter handling keys on MenuType_Chapter.
        /// </summary>
        public enum MenuTypes : int {
            MenuType_Main = 1,
            MenuType_Chapter = 2,
            MenuType_TemplateMain = 4,
            MenuType_TemplateChap = 8,
            MenuType_Transition = 16,
        }

        /// <summary>
        /// Title kinds read from a title's Tag: GetIntroTitle looks for Intro, and GetAllTitles
        /// drops Private.
        /// </summary>
        public enum TitleTypes : int {
            TitleType_Intro = 2,
            TitleType_Private = 8,
        }
    }
}
