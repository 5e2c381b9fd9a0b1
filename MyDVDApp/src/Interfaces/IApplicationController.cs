/*
 * Defines the controller contract that view models use for lifecycle, settings, windows, views and
 * cross-view notifications. Several Notify or On methods take the same parameters as an event's
 * delegate, for example NotifyDVDMenuEditorMouseEvent and DVDMenuEditorMouseEvent. Exiting is
 * split into NotifyExitingApplication, CanExitApplication and ExitApplication, and
 * QueryAppCanClose is the event that accompanies the close check.
 */
using System;
using System.Windows;
using Cyrofen.MyDVDApp;
using Cyrofen.MyDVDApp.Models;
using Cyrofen.MyDVDApp.Models.DVDProject;
using Cyrofen.MyDVDApp.ViewModels;
using Microsoft.Win32;

namespace Cyrofen.MyDVDApp.Interfaces
{
    /// <summary>
    /// wParam and lParam arrive as IntPtr, which is pointer-sized in both 32-bit and 64-bit
    /// processes, so handlers decode them themselves.
    /// </summary>
    public delegate void DVDMenuEditorMouseEventHandler(IntPtr wParam, IntPtr lParam);
    /// <summary>
    /// Handlers receive the new and old title nodes together, so they can compare the titles before
    /// and after a selection change.
    /// </summary>
    public delegate void DVDMenuTreeSelectedNodeChangedHandler(UEDVDMenuTreeItemData selectedNode, UEDVDMenuTreeItemData newTitleNode,
        UEDVDMenuTreeItemData oldTitleNode, UEDVDMenuTreeItemData newChapterMenuNode, bool isChapterMenuNode);

    public interface IApplicationController
    {
        void NotifyExitingApplication();
        bool CanExitApplication();
        void ExitApplication();

        event EventHandler AppExiting;
        event QueryAppCanCloseEventHandler QueryAppCanClose;

        event EventHandler Suspending;
        void OnSuspending();
        event EventHandler OperationSystemResumed;
        void OnOperationSystemResumed();
        event SessionSwitchEventHandler SessionSwitch;

        bool IsBlockingSleep { get; set; }
        bool DefaultProjectAspectIs16x9 { get; set; }
        string DefaultProjectTheme { get; set; }
        string AppRootPath { get; }

        // Supports screen saver
        bool IsScreenSaverAllowed { get; }

        void RemoteDesktopPrompt(bool exit);

        void ShowTechSupport();
        void ShowFeedback();
        void CheckForUpdates();
        void RegisterApplication();
        bool ShowProjectSelectionPage { get; set; }
        MyDVDProjectType LastProjectType { get; set; }

        ViewMode LastWorkPageView { get; set; }
        ViewMode CurrentWorkPageView { get; }

        string LastOpenedOrSavedProject { get; set; }

        IWindowService WindowService { get; }
        IViewManager ViewManager { get; }
        string GetStringResource(string name);
        Window GetAppWnd();

        /// <summary>
        /// Values are stored as object, so GetSetting callers must cast back to the type that was
        /// put, and a wrong cast throws.
        /// </summary>
        void PutSetting(string name, object value);
        object GetSetting(string name);

        void NotifyProjectChanged();

        void NotifyProjectReloaded();
        void NotifyProjectClosed();
        event EventHandler OnDVDProjectChanged;
        event ProjectEventHandler OnProjectReloaded;
        event ProjectEventHandler OnProjectClosed;

        event DVDMenuEditorMouseEventHandler DVDMenuEditorMouseEvent;
        void NotifyDVDMenuEditorMouseEvent(IntPtr wParam, IntPtr lParam);

        event DVDMenuTreeSelectedNodeChangedHandler OnDVDMenuTreeSelectedNodeChanged;
        void NotifyDVDMenuTreeSelectedNodeChangedHandler(UEDVDMenuTreeItemData selectedNode, UEDVDMenuTreeItemData newTitleNode,
            UEDVDMenuTreeItemData oldTitleNode, UEDVDMenuTreeItemData newChapterMenuNode, bool isChapterMenuNode);

        event EventHandler AppWndLoadedEvent;
        void NotifyAppWndLoaded();

        event EventHandler<USBDiskChangedEventArgs> DeviceChangedEvent;
        /// <summary>
        /// Takes a drive letter and an arrival flag, while DeviceChangedEvent subscribers receive
        /// USBDiskChangedEventArgs instead.
        /// </summary>
        void NotifyDeviceChangedEvent(bool bDeviceArrived, char driveLetter);

        void SwitchView(ViewMode mode);
        void EnableAppWnd(bool enableViewContainer, bool enableMenuBar, bool displayAnimation);
        bool IsAppBusyNow();
        void SetAppWindowBusyText(string strMessageText = "");
        void SetAppWindowTitleText(string strTitleText = "");

        void StartAutoSave();
        void PauseAutoSave();
    }
}
