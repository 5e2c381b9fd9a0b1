/*
 * View model for a progress dialog that exposes a description text and two enable flags, each
 * setter calling OnPropertyChanged with the property's name, plus two commands built on first
 * read. Cancel runs the action handed to the constructor, while Done asks the application
 * controller's window service to close the dialog keyed "Progress". The cancel action is captured
 * when CancelCommand is first read, so it must be supplied at construction.
 */
using System;
using System.Windows;
using System.Windows.Input;

using Cyrofen.MyDVDApp.Commands;
using Cyrofen.MyDVDApp.Interfaces;

namespace Cyrofen.MyDVDApp.ViewModels
{
    #region ProgressWindowViewModel

    public class ProgressWindowViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Set only by the constructor and wrapped by CancelCommand on its first read.
        /// </summary>
        private Action _CancelWork;

        private string _Description;

        private DelegateCommand _CancelCommand;
        private DelegateCommand _DoneCommand;

        /// <summary>
        /// Both flags start true and stay so until a caller sets them false.
        /// </summary>
        private bool _EnableCancel = true;
        private bool _EnableDone = true;

        #endregion

        #region ProgressWindowViewModel

        public ProgressWindowViewModel(IApplicationController appController, Action cancelWork)
            : base(appController)
        {
            _CancelWork = cancelWork;
        }

        #endregion

        #region properties

        #region public string Description { get; set;}

        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                _Description = value;                
                // Notifies on every assignment, even when the new text equals the old one.
                base.OnPropertyChanged("Description");
            }
        }

        #endregion

        #region EnableCancel

        public bool EnableCancel
        {
            get
            {
                return _EnableCancel;
            }

            set
            {
                _EnableCancel = value;

                base.OnPropertyChanged("EnableCancel");
            }
        }

        #endregion

        #region EnableDone

        public bool EnableDone
        {
            get
            {
                return _EnableDone;
            }

            set
            {
                _EnableDone = value;

                base.OnPropertyChanged("EnableDone");
            }
        }

        #endregion

        #endregion

        #region commands

        #region public ICommand CancelCommand { get; }

        public ICommand CancelCommand
        {
            get
            {
                // Built once and cached, so every later read returns the same command instance.
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand(_CancelWork);
                }

                return _CancelCommand;
            }
        }

        #endregion

        #region public ICommand DoneCommand { get; }

        public ICommand DoneCommand
        {
            get
            {
                if (_DoneCommand == null)
                {
                    // Unlike Cancel, Done is handled inside this class rather than by a
                    // caller-supplied action.
                    _DoneCommand = new DelegateCommand(DoneWork);
                }

                return _DoneCommand;
            }
        }
        #endregion


        #region private void DoneWork()

        /// <summary>
        /// close window
        /// </summary>
        private void DoneWork()
        {
            // Closes whichever dialog the window service tracks under the key "Progress".
            _AppController.WindowService.CloseDialog("Progress");
        }

        #endregion

        #endregion

    }
    #endregion
}
