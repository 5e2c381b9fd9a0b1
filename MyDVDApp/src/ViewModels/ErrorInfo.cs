/*
 * Holds the state of an error dialog: message text, advanced detail, which buttons to show, retry
 * caption and an explain code, plus the element that routed commands should target. Every property
 * setter raises PropertyChanged with the property's name, so a bound view refreshes on each
 * assignment, even when the value is unchanged. The four static routed commands are shared by all
 * instances.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.ViewModels
{
    public class ErrorInfo : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// These are static, so a command binding that matches on these objects serves every
        /// ErrorInfo dialog alike.
        /// </summary>
        public static RoutedCommand CancelCommand = new RoutedCommand("CancelCommand", typeof(ProgressInfo));
        public static RoutedCommand RetryCommand = new RoutedCommand("RetryCommand", typeof(ProgressInfo));
        public static RoutedCommand ExplainCommand = new RoutedCommand("ExplainCommand", typeof(ProgressInfo));
        public static RoutedCommand OkCommand = new RoutedCommand("OkCommand", typeof(ProgressInfo));

        private string  _Text;
        private string  _AdvancedText;
        private ErrorButtons _ErrorButtons;
        private bool    _ShowAdvanced;
        private bool    _ShowExplain;
        private int     _ExplainCode;
        private string  _RetryText;
        private UIElement _CommandTarget;

        /// <summary>
        /// Starts from the same defaults Reset sets, so a new instance shows only a Cancel button
        /// and empty texts.
        /// </summary>
        public ErrorInfo()
        {
            this.Reset();
        }

        /// <summary>
        /// Reset the environment
        /// </summary>
        public void Reset()
        {
            // Assigns through the setters, so each field raises its own PropertyChanged;
            // CommandTarget is left as it was.
            this.Text           = "";
            this.AdvancedText   = "";
            this.ErrorButtons   = ErrorButtons.CancelOnly;
            this.ShowAdvanced   = false;
            this.ShowExplain    = false;
            this.ExplainCode    = 0;
            this.RetryText      = "";
        }

        public string Text                   { set { this._Text = value; NotifyPropertyChanged("Text"); } get { return this._Text; } }
        public string AdvancedText           { set { this._AdvancedText = value; NotifyPropertyChanged("AdvancedText"); } get { return this._AdvancedText; } }
        public ErrorButtons ErrorButtons     { set { this._ErrorButtons = value; NotifyPropertyChanged("ErrorButtons"); } get { return this._ErrorButtons; } }
        public bool    ShowAdvanced          { set { this._ShowAdvanced = value; NotifyPropertyChanged("ShowAdvanced"); } get { return this._ShowAdvanced; } }
        public bool ShowExplain              { set { this._ShowExplain = value; NotifyPropertyChanged("ShowExplain"); } get { return this._ShowExplain; } }
        public int ExplainCode               { set { this._ExplainCode = value; NotifyPropertyChanged("ExplainCode"); } get { return this._ExplainCode; } }
        public string RetryText              { set { this._RetryText = value; NotifyPropertyChanged("RetryText"); } get { return this._RetryText; } }
        public UIElement CommandTarget       { set { this._CommandTarget = value; NotifyPropertyChanged("CommandTarget"); } get { return this._CommandTarget; } }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String strName)
        {
            // PropertyChanged is null while no handler is attached, and raising it then would
            // throw.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(strName));
        }
    }   // public class ErrorInfo ...
}
