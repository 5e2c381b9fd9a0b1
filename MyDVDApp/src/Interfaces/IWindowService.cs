using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Interfaces
{
    /// <summary>
    ///  Window service interface.
    /// </summary>
    public interface IWindowService
    {
        /// <summary>
        /// Determine whether a window is showing.
        /// </summary>
        /// <param name="winName"> window name.</param>
        bool IsShowing(string winName);

        /// <summary>
        /// Show dialog window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        /// <param name="args"> parameters.</param>
        /// <returns> process result.</returns>
        bool? ShowDialog(string winName, params object[] args);

        /// <summary>
        /// Show dialog window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        /// <param name="vm"> view model.</param>
        /// <param name="args"> parameters.</param>
        /// <returns> process result.</returns>
        bool? ShowDialog(string winName, ViewModelBase vm, params object[] args);

        /// <summary>
        /// Close dialog window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        void CloseDialog(string winName);

        /// <summary>
        /// Close dialog window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        /// <param name="result"> close result.</param>
        void CloseDialog(string winName, bool? result);

        /// <summary>
        /// Show window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        void ShowWindow(string winName);

        /// <summary>
        /// Show window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        /// <param name="vm"> view model.</param>
        void ShowWindow(string winName, ViewModelBase vm);

        /// <summary>
        /// Close window.
        /// </summary>
        void CloseWindow(string winName);

        /// <summary>
        /// Hide window.
        /// </summary>
        /// <param name="winName"> window name.</param>
        void AutoHideWindow(string winName);
    }
}
