/*
 * Bindable state for the completion panel: six static routed commands, one per possible action,
 * each paired with a Show flag. The flags start false, so no action is offered until the caller
 * turns it on. Every setter stores its value and raises PropertyChanged with the property's name,
 * so the view updates Text, the flags and CommandTarget as they change.
 */
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;


namespace Cyrofen.MyDVDApp.ViewModels
{
    public class CompleteInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Static fields, so all instances share these commands, with CompleteInfo given as owner
        /// type. CancelCommand here is a separate object from ProgressInfo.CancelCommand even
        /// though the names match.
        /// </summary>
        public static RoutedCommand DoneCommand = new RoutedCommand("DoneCommand", typeof(CompleteInfo));
        public static RoutedCommand MakeAnotherCommand = new RoutedCommand("MakeAnotherCommand", typeof(CompleteInfo));
        public static RoutedCommand DiscLabelerCommand = new RoutedCommand("DiscLabelerCommand",typeof(CompleteInfo));
        public static RoutedCommand SaveCommand = new RoutedCommand("SaveCommand", typeof(CompleteInfo));
        public static RoutedCommand ContinueCommand = new RoutedCommand("ContinueCommand", typeof(CompleteInfo));
        public static RoutedCommand CancelCommand = new RoutedCommand("CancelCommand", typeof(CompleteInfo));

        private bool _ShowDone = false;
        private bool _ShowMakeAnother = false;
        private bool _ShowDiscLabeler = false;
        private bool _ShowSave = false;
        private bool _ShowContinue = false;
        private bool _ShowCancel = false;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _Text = string.Empty;
        /// <summary>
        /// Element a view can use as the target for these commands; it is null until set.
        /// </summary>
        UIElement _CommandTarget = null;

        public bool ShowDone 
        {
            get
            {
                return _ShowDone;
            }
            set
            {
                _ShowDone = value;
                this.NotifyPropertyChanged("ShowDone");
            }
        }

        public bool ShowMakeAnother 
        {
            get
            {
                return _ShowMakeAnother;
            }
            set
            {
                _ShowMakeAnother = value;
                this.NotifyPropertyChanged("ShowMakeAnother");
            }
        }

        public bool ShowDiscLabeler 
        {
            get
            {
                return _ShowDiscLabeler;
            }
            set
            {
                _ShowDiscLabeler = value;
                this.NotifyPropertyChanged("ShowDiscLabeler");
            }
        }

        public bool ShowSave 
        {
            get
            {
                return _ShowSave;
            }
            set
            {
                _ShowSave = value;
                this.NotifyPropertyChanged("ShowSave");
            }
        }
        
        public bool ShowContinue 
        {
            get
            {
                return _ShowContinue;
            }
            set
            {
                _ShowContinue = value;
                this.NotifyPropertyChanged("ShowContinue");
            }
        }

        public bool ShowCancel 
        {
            get
            {
                return _ShowCancel;
            }
            set
            {
                _ShowCancel = value;
                this.NotifyPropertyChanged("ShowCancel");
            }
        }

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
    }
}
