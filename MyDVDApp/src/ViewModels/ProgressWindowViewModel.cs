using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    /// <summary>
    /// A ViewModel class to bind the view data within ProgressWindow.
    /// Handling the progress bar, progress percent text block and tip.
    /// </summary>
    public class ProgressWindowViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// The string of desp in the dialog.
        /// </summary>
        private string _Description;

        /// <summary>
        /// The command to be executed when click cancel button.
        /// </summary>
        private DelegateCommand _CancelCommand;

        /// <summary>
        /// The command to be executed when click done button.
        /// </summary>
        private DelegateCommand _DoneCommand;

        private bool _EnableCancel = true;

        private bool _EnableDone = true;

        private Action _CancelWork;
        #endregion

        #region Constructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public ProgressWindowViewModel(IApplicationController appController, Action cancelWork) : base(appController)
        {
            _CancelWork = cancelWork;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the desp in the dialog.
        /// </summary>
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                base.OnPropertyChanged("Description");
            }
        }

        public bool EnableCancel
        {
            get { return _EnableCancel; }
            set 
            {
                _EnableCancel = value;
                base.OnPropertyChanged("EnableCancel");
            }
        }

        public bool EnableDone
        {
            get { return _EnableDone; }
            set 
            { 
                _EnableDone = value;
                base.OnPropertyChanged("EnableDone");
            }
        }
        #endregion

        #region Commands

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand(_CancelWork);
                }
                return _CancelCommand;
            }
        }

        public ICommand DoneCommand
        {
            get
            {
                if (_DoneCommand == null)
                {
                    _DoneCommand = new DelegateCommand(new Action(DoneWork));
                }
                return _DoneCommand;
            }
        }
        #endregion

        private void DoneWork()
        {
            _AppController.WindowService.CloseDialog("Progress");
        }
    }
}
