using System;
using System.Windows.Input;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Commands;
using System.Reflection;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// View Model used by the AboutWindow Control
    /// </summary>
    public class AboutWindowViewModel : ViewModelBase
    {
        
    
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appController">The currently running instance of ApplicationController</param>
        public AboutWindowViewModel(IApplicationController appController)
            : base(appController)
        {
            
        }

        /// <summary>
        /// Returns the Build Version for the software.  
        /// Used when the About dialog is opened
        /// </summary>
        public string BuildVersion
        {
            get
            {
                return String.Format(_AppController.GetStringResource("About_Build_Label"), "", Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
        }

        private DelegateCommand _CloseCommand;
        /// <summary>
        /// Closes the About dialog
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                    _CloseCommand = new DelegateCommand(() => _AppController.WindowService.CloseDialog("About"));
                return _CloseCommand;
            }
        }
    }
}
