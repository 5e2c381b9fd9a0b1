/*
 * Provides the message window's view model, adding nothing beyond what ViewModelBase builds from
 * the supplied application controller.
 */
using System.Windows;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// Message window view model
    /// </summary>
    public class MessageWindowViewModel : ViewModelBase
    {
        public MessageWindowViewModel(IApplicationController appController)
            : base(appController)
        {
        }
    }
}
