/*
 * Bindable progress state for a running operation. Every setter stores its value and raises
 * PropertyChanged with the property's name. Setters whose values feed derived read-only properties
 * raise those names too: Percent refreshes PercentText, and each speed setter refreshes its text
 * and SpeedRatio. Cancelling goes through the static CancelCommand, with CommandTarget holding the
 * element a view can send it to. IsCancelEnabled starts true and speed values start visible.
 */
using System.Windows.Input;
using System.Windows;
using System.ComponentModel;
namespace Cyrofen.MyDVDApp.ViewModels 
{
    public class ProgressInfo: INotifyPropertyChanged
    {
        private string _AdditionalText;
        private int _Percent;
        private int _SecondsLeft;
        private double _CurrentSpeed;
        private double _TargetSpeed;
        private string _Text;
        private Visibility _SpeedValuesVisibility = Visibility.Visible;
        UIElement _CommandTarget;
        private bool _IsCancelEnabled = true; 
        private string _DriveText;

        public ProgressInfo() { }

        public string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                _Text = value;
                this.NotifyPropertyChanged("Text");
            }
        }

        public int SecondsLeft 
        {
            get
            {
                return _SecondsLeft;
            }
            set
            {
                _SecondsLeft = value;
                this.NotifyPropertyChanged("SecondsLeft");
            }
        }

        public int Percent
        {
            get
            {
                return _Percent;
            }
            set
            {
                _Percent = value;
                NotifyPropertyChanged("Percent");
                NotifyPropertyChanged("PercentText");
            }
        }

        public string PercentText
        {
            get
            {
                // Example: a Percent of 42 gives "42%"; the value isn't clamped.
                return string.Format("{0}%", _Percent);
            }
        }

        public string AdditionalText
        {
            get
            {
                return _AdditionalText;
            }
            set
            {
                _AdditionalText = value;
                this.NotifyPropertyChanged("AdditionalText");
            }
        }

        public Visibility SpeedValuesVisibility
        {
            get
            {
                return _SpeedValuesVisibility;
            }
            set
            {
                _SpeedValuesVisibility = value;
                this.NotifyPropertyChanged("SpeedValuesVisibility");
            }
        }

        public double CurrentSpeed 
        {
            get
            {
                return _CurrentSpeed; 
            }
            set
            {
                _CurrentSpeed = value;
                this.NotifyPropertyChanged("SpeedRatio");
                this.NotifyPropertyChanged("CurrentSpeed");
                this.NotifyPropertyChanged("CurrentSpeedText");
            }
        }

        public double TargetSpeed 
        {
            get
            {
                return _TargetSpeed; 
            }
            set
            {
                _TargetSpeed = value;
                this.NotifyPropertyChanged("SpeedRatio");
                this.NotifyPropertyChanged("TargetSpeed");
                this.NotifyPropertyChanged("TargetSpeedText");
            }
        }

        public string CurrentSpeedText
        {
            get
            {
                // Zero shows no text. Otherwise the value is split at 100 into a whole part and a
                // remainder, each printed as an integer with the remainder padded to two digits:
                // 450 gives "4.50x", 405 gives "4.05x" and 1600 gives "16.00x".
                if (_CurrentSpeed == 0) return string.Empty;
                else return string.Format("{0:D}.{1:D2}x", (int)(_CurrentSpeed / 100d), (int)(_CurrentSpeed % 100d));
            }
        }

        public string TargetSpeedText
        {
            get
            {
                if (_TargetSpeed == 0) return string.Empty;
                else return string.Format("{0:D}.{1:D2}x", (int)(_TargetSpeed / 100d), (int)(_TargetSpeed % 100d));
            }
        }

        public string DriveText
        {
            set
            {
                _DriveText = value;
                this.NotifyPropertyChanged("DriveText");
            }
            get
            {
                return _DriveText;
            }
        }

        /// <summary>
        /// Ratio of current to target speed, returning 0 when the target is zero or negative
        /// instead of infinity or NaN. Example: 800 over 1600 gives 0.5, and a current speed above
        /// the target gives more than 1.
        /// </summary>
        public double SpeedRatio 
        {
            get
            {
                if (this.TargetSpeed <= 0)
                {
                    return 0;
                }
                else
                {
                    return this.CurrentSpeed / this.TargetSpeed;
                }
            }
        }
        /// <summary>
        /// Static, so every ProgressInfo shares one command instance.
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand("CancelCommand", typeof(ProgressInfo));
        public UIElement CommandTarget
        {
            get
            {
                return _CommandTarget;
            }
            set
            {
                _CommandTarget = value;
                this.NotifyPropertyChanged("CommandTarget");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(string strName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strName));
        }

        public bool IsCancelEnabled
        {
            get { return _IsCancelEnabled; }
            set
            {
                _IsCancelEnabled = value;
                this.NotifyPropertyChanged("IsCancelEnabled");
            }
        }
    }
}
