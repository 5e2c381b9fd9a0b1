using System.Windows;
using System.Windows.Controls;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within SplashWindow.
    /// </summary>
    public class SplashWindowViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public SplashWindowViewModel(IApplicationController appController) : base(appController)
        {
        }

        #endregion
    }
}
