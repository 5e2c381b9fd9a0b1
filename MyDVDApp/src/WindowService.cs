/*
 * Opens the program's dialogs by the names its view models pass, each over the app window and with
 * its view model as DataContext, and closes them again by name with the result they give.
 */
using System.Collections.Generic;
using System.Windows;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.Views;

namespace Cyrofen.MyDVDApp
{
    /// <summary>
    /// Keeps one entry per window name in _Windows from creation until that window raises Closed,
    /// so IsShowing, CloseDialog, CloseWindow and AutoHideWindow can reach a window opened earlier
    /// by its name alone.
    /// </summary>
    public class WindowService : IWindowService
    {
        private readonly IApplicationController _AppController;

        // windows now open, by name
        private Dictionary<string, Window> _Windows = new Dictionary<string, Window>();

        public WindowService(IApplicationController appController)
        {
            _AppController = appController;
        }

        public bool IsShowing(string winName)
        {
            return _Windows.ContainsKey(winName);
        }

        public bool? ShowDialog(string winName, params object[] args)
        {
            return ShowDialog(winName, (ViewModelBase)null, args);
        }

        /// <summary>
        /// An unknown name gives false rather than null; otherwise the call blocks until the dialog
        /// closes, and a null DialogResult is reported as false, so callers only ever see true or
        /// false.
        /// </summary>
        public bool? ShowDialog(string winName, ViewModelBase vm, params object[] args)
        {
            Window wnd = OpenWindow(winName, vm, args);
            if (wnd == null)
                return false;
            return wnd.ShowDialog() == true;
        }

        public void CloseDialog(string winName)
        {
            CloseWindow(winName);
        }

        /// <summary>
        /// Setting DialogResult on a modal window closes it with that result, which ShowDialog
        /// above then returns; with null the window just closes and ShowDialog reports false. Names
        /// not open are ignored.
        /// </summary>
        public void CloseDialog(string winName, bool? result)
        {
            Window wnd;
            if (_Windows.TryGetValue(winName, out wnd))
            {
                if (result.HasValue)
                    wnd.DialogResult = result;
                else
                    wnd.Close();
            }
        }

        public void ShowWindow(string winName)
        {
            ShowWindow(winName, null);
        }

        public void ShowWindow(string winName, ViewModelBase vm)
        {
            Window wnd = OpenWindow(winName, vm, new object[0]);
            if (wnd != null)
                wnd.Show();
        }

        public void CloseWindow(string winName)
        {
            Window wnd;
            if (_Windows.TryGetValue(winName, out wnd))
                wnd.Close();
        }

        /// <summary>
        /// Hiding does not raise Closed, so the window stays in _Windows and IsShowing keeps
        /// returning true for it.
        /// </summary>
        public void AutoHideWindow(string winName)
        {
            Window wnd;
            if (_Windows.TryGetValue(winName, out wnd))
                wnd.Hide();
        }

        /// <summary>
        /// Names not listed give null and nothing is registered. Only ChapterDet builds its own
        /// view model, from args[0] and args[1], so it needs at least two arguments; the other
        /// cases use vm, and a vm of another type reaches the window constructor as null.
        /// </summary>
        private Window OpenWindow(string winName, ViewModelBase vm, object[] args)
        {
            Window wnd = null;
            switch (winName)
            {
                case "About":
                    wnd = new AboutWindow(vm as AboutWindowViewModel);
                    break;
                case "DriveSelection":
                    wnd = new DriveSelectionWindow(vm as DriveSelectionViewModel);
                    break;
                case "ChapterDet":
                    wnd = new ChapterDetWindow(new ChapterDetWindowViewModel(_AppController, args[0], args[1]));
                    break;
                case "ProjectSetting":
                    wnd = new ProjectSettingWindow(vm as ProjectSettingWindowViewModel);
                    break;
                case "Setting":
                    wnd = new SettingWindow(vm as SettingWindowViewModel);
                    break;
                case "PreviewProject":
                    wnd = new PreviewProjectWindow(vm as PreviewProjectWindowViewModel);
                    break;
                case "PreviewMedia":
                    wnd = new PreviewWindow(vm as PreviewWindowViewModel);
                    break;
            }
            if (wnd != null)
            {
                // An owned window stays above the application window and is closed when that
                // window closes.
                wnd.Owner = _AppController.GetAppWnd();
                // Opening a name that is already open replaces the stored window, and the Closed
                // handler of either window removes the name.
                _Windows[winName] = wnd;
                wnd.Closed += (s, e) => _Windows.Remove(winName);
            }
            return wnd;
        }
    }
}
