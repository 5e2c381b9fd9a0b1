/*
 * Lets the user choose hardware or software encoding speed-up and stores the choice as the
 * RenderMode value under the current user's registry key. The constructor reads that value: 1
 * checks hardware, 2 checks software, and anything else, including a missing value, leaves both
 * options unchecked. The two setters keep the options opposite once either is set. Done writes the
 * choice back and closes, and Cancel closes without writing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.Commands;
namespace Cyrofen.MyDVDApp.ViewModels
{
    public class SettingWindowViewModel : ViewModelBase
    {
        #region Fields
        private DelegateCommand _DoneCommand;
        private DelegateCommand _CancelCommand;
        private bool _HWModeChecked = false;    //Video quality (Encoding speedup) - Hardware Mode
        private bool _SWModeChecked = false;    //Video quality (Encoding speedup) - Software Mode
        #endregion

        #region Constructors

        public SettingWindowViewModel(IApplicationController appController) : base(appController)
        {
            // Registry.GetValue returns null when the key or value is missing, and then both flags
            // stay false.
            Object renderMode = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Valletra\\MYDVD\\VideoUI\\VideoOptions", "RenderMode", null);            
            if (renderMode != null)
            {
                if ((int)renderMode == 1) _HWModeChecked = true;
                else if ((int)renderMode == 2) _SWModeChecked = true;
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Setting either option also sets the other to the opposite value and raises both change
        /// events, so a pair of radio buttons stays consistent.
        /// </summary>
        public bool HWModeChecked 
        {
            get 
            {
                return _HWModeChecked;
            }
            set 
            {
                _HWModeChecked = value;
                _SWModeChecked = !value;
                base.OnPropertyChanged("HWModeChecked");
                base.OnPropertyChanged("SWModeChecked");
            }
        }
        public bool SWModeChecked 
        {
            get 
            {
                return _SWModeChecked;
            }
            set
            {
                _SWModeChecked = value;
                _HWModeChecked = !value;
                base.OnPropertyChanged("SWModeChecked");
                base.OnPropertyChanged("HWModeChecked");
            }
        }
        #endregion
        #region Commands
        public ICommand DoneCommand
        {
            get
            {
                if (_DoneCommand == null)
                {
                    _DoneCommand = new DelegateCommand(() =>
                    {
                        Object renderMode = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Valletra\\MYDVD\\VideoUI\\VideoOptions", "RenderMode", null);                       
                        // Writes only when RenderMode already exists, so a missing value is never
                        // created. It writes 1 for hardware and 2 otherwise; if neither option was
                        // ever chosen, HWModeChecked is false and 2 is written.
                        if (renderMode != null) Registry.SetValue("HKEY_CURRENT_USER\\Software\\Valletra\\MYDVD\\VideoUI\\VideoOptions", "RenderMode", HWModeChecked ? 1 : 2);
                        _AppController.WindowService.CloseDialog("Setting");
                    });
                }
                return _DoneCommand;
            }
        }
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new DelegateCommand(() =>
                    {
                        _AppController.WindowService.CloseDialog("Setting");
                    });
                }
                return _CancelCommand;
            }
        }
        #endregion
    }
}
