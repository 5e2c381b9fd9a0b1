using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Interfaces
{
    /// <summary>
    ///  View mode.
    /// </summary>
    public enum ViewMode
    {
        MagicDVD,
        AdvancedDVDMaker
    }

    /// <summary>
    /// View manager interface.
    /// </summary>
    public interface IViewManager
    {
        /// <summary>
        /// Get (magic or advanced) view.
        /// </summary>
        /// <param name="mode"> view mode.</param>
        object GetView(ViewMode mode);

        /// <summary>
        /// Get (magic or advanced) view's ViewModel.
        /// </summary>
        ViewModelBase GetViewModel(ViewMode mode);
    }
}
