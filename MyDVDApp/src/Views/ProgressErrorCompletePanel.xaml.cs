/*
 * Drives an overlay that fades in over the window to show disc-burning progress, completion,
 * failure or cancellation. Setting the UIState dependency property fires a change callback that
 * raises one routed event per state. The control subscribes to its own events, and each handler
 * resets every sub-panel, reveals the panel for its state, starts or stops the spinning-disc
 * storyboard, and fades the whole dialog in or out. The Cancel button asks for confirmation,
 * switches to the cancelled view and executes the cancel command. Two one-way converters turn an
 * int percentage into a 0–1 fraction and a count of seconds into a clock string.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;

using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for ProgressErrorCompletePanel.xaml
    /// </summary>
    public partial class ProgressErrorCompletePanel : UserControl
    {
        /// <summary>
        /// Storyboards are looked up from the control's resources in the constructor and stay null
        /// if the lookup fails; every user checks for null before starting them.
        /// </summary>
        private Storyboard _ShowControl = null;
        private Storyboard _HideControl = null;
        private Storyboard _SpinningDisc = null;
        /// <summary>
        /// Records whether the fade-in was last started, so ShowControl only animates on a real
        /// change between shown and hidden.
        /// </summary>
        private bool _IsControlShowing = false;

        static ProgressErrorCompletePanel()
        {
            // UIState starts as Normal, so the dialog stays faded out (Opacity 0 in the markup)
            // until another state is set. WPF calls OnTaskUIStateChanged only when the value
            // actually changes.
            TaskUIStateProperty = DependencyProperty.Register(
                "UIState",typeof(UIStateType),typeof(ProgressErrorCompletePanel), new PropertyMetadata(UIStateType.Normal,OnTaskUIStateChanged));

            // All six events bubble, so an ancestor element can react to a state switch as well as
            // this control's own handlers.
            ShowNormalEvent =  EventManager.RegisterRoutedEvent(
                "NormalShown",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(ProgressErrorCompletePanel));

            ShowProgressEvent =  EventManager.RegisterRoutedEvent(
                "ProgressShown",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(ProgressErrorCompletePanel));

            ShowCompleteEvent =  EventManager.RegisterRoutedEvent(
                "CompleteShown",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(ProgressErrorCompletePanel));

            ShowErrorEvent =  EventManager.RegisterRoutedEvent(
                "ErrorShown",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(ProgressErrorCompletePanel));

            ShowErrorAtStartEvent =  EventManager.RegisterRoutedEvent(
                "ErrorAtStartShown",RoutingStrategy.Bubble,typeof(RoutedEventHandler),typeof(ProgressErrorCompletePanel));

            ShowCancelEvent = EventManager.RegisterRoutedEvent(
                "CancelShown", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ProgressErrorCompletePanel));

            // The data properties have no metadata or change callback, so setting them alone never
            // switches panels; the state handlers only read them.
            ProgressDataProperty = DependencyProperty.Register(
                "ProgressData", typeof(ProgressInfo), typeof(ProgressErrorCompletePanel));

            CompleteDataProperty = DependencyProperty.Register(
                "CompleteData", typeof(CompleteInfo), typeof(ProgressErrorCompletePanel));

            ErrorDataProperty = DependencyProperty.Register(
                "ErrorData", typeof(ErrorInfo), typeof(ProgressErrorCompletePanel));

        }

        /// <summary>
        /// ProgressErrorCompletePanel Constructor
        /// </summary>
        public ProgressErrorCompletePanel()
        {
            try
            {
                this.InitializeComponent();

                // The control listens to its own routed events: the state callback raises them and
                // these handlers do the visual switching. Without these subscriptions, UIState
                // changes have no visible effect.
                this.NormalShown += new RoutedEventHandler(ProgressErrorCompletePanel_NormalShown);
                this.ProgressShown += new RoutedEventHandler(ProgressErrorCompletePanel_ProgressShown);
                this.CompleteShown += new RoutedEventHandler(ProgressErrorCompletePanel_CompleteShown);
                this.ErrorShown += new RoutedEventHandler(ProgressErrorCompletePanel_ErrorShown);
                this.ErrorAtStartShown += new RoutedEventHandler(ProgressErrorCompletePanel_ErrorAtStartShown);
                this.CancelShown += new RoutedEventHandler(ProgressErrorCompletePanel_CancelShown);

                // FindResource throws for a missing key and the surrounding catch absorbs it; any
                // resources after the failing one are then not looked up and their fields remain
                // null.
                this._ShowControl = this.FindResource("ShowControl") as Storyboard;
                this._HideControl = this.FindResource("HideControl") as Storyboard;
                this._SpinningDisc = this.FindResource("SpinningDisc") as Storyboard;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Resets the overlay to a common baseline: every state panel collapsed, and the progress
        /// ring shown instead of the error image. Each state handler calls this first and then
        /// turns on only its own parts.
        /// </summary>
        private void HideAllPanels()
        {
            ProgressPanel.Visibility = Visibility.Collapsed;
            CompletePanel.Visibility = Visibility.Collapsed;
            ErrorPanel.Visibility = Visibility.Collapsed;
            ErrorAtStartPanel.Visibility = Visibility.Collapsed;
            CancelledPanel.Visibility = Visibility.Collapsed;

            ProgressRing.Visibility = Visibility.Visible;
            ErrorImage.Visibility = Visibility.Collapsed;
        }

        private void StartSpin()
        {
            if (this._SpinningDisc != null)
            {
                // Repeating forever turns the single 2-second 0–360° turn into continuous
                // rotation; StopSpin sets the count back to zero.
                this._SpinningDisc.RepeatBehavior = RepeatBehavior.Forever;
                // Beginning it as controllable, with this control as owner, is what lets
                // Stop(this) in StopSpin halt the same clock later.
                this._SpinningDisc.Begin(this,true);
            }
        }

        private void StopSpin()
        {
            this.StopSpin(false);
        }

        /// <summary>
        /// Stopping removes the animated angle, so the disc icon returns to its base angle of 0.
        /// </summary>
        private void StopSpin(bool forceStop)
        {
            if (this._SpinningDisc != null)
            {
                this._SpinningDisc.RepeatBehavior = new RepeatBehavior(0);
                this._SpinningDisc.Stop(this);
            }
        }

        private void ProgressErrorCompletePanel_NormalShown(object sender, RoutedEventArgs e)
        {
            // Only fades the dialog out; the visible panel and any running spin are left as they
            // were.
            this.ShowControl(false);
        }

        private void ProgressErrorCompletePanel_ProgressShown(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();

            this.ProgressPanel.Visibility = Visibility.Visible;

            this.StartSpin();
            this.ShowControl(true);
        }

        private void ProgressErrorCompletePanel_CompleteShown(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();

            // Forces the shown percentage to 100 on completion; ProgressData must already be set
            // when this state is reached.
            this.ProgressData.Percent = 100;
            this.CompletePanel.Visibility = Visibility.Visible;
            this.StopSpin();

            this.ShowControl(true);
        }

        private void ProgressErrorCompletePanel_ErrorShown(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();

            // Error views replace the progress ring with the error image; HideAllPanels restores
            // the ring for the next state.
            this.ProgressRing.Visibility = Visibility.Collapsed;
            this.ErrorImage.Visibility = Visibility.Visible;
            this.ErrorPanel.Visibility = Visibility.Visible;
            this.StopSpin();

            this.ShowControl(true);
        }

        private void ProgressErrorCompletePanel_ErrorAtStartShown(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();

            this.ProgressRing.Visibility = Visibility.Collapsed;
            this.ErrorImage.Visibility = Visibility.Visible;
            this.ErrorAtStartPanel.Visibility = Visibility.Visible;
            this.StopSpin();

            this.ShowControl(true);
        }

        private void ProgressErrorCompletePanel_CancelShown(object sender, RoutedEventArgs e)
        {
            this.HideAllPanels();

            this.CancelledPanel.Visibility = Visibility.Visible;
            this.StopSpin();

            this.ShowControl(true);
        }

        private void ShowControl(bool show)
        {
            // Repeated calls with the same value are ignored, so moving from progress to complete
            // while already shown does not restart the 0.3-second fade.
            if (show != this._IsControlShowing)
            {
                this._IsControlShowing = show;
                // A faded-out element still takes the mouse: only the shown dialog does.
                this.BurnDialog.IsHitTestVisible = show;

                Storyboard storyboard = show ? this._ShowControl : this._HideControl;
                if (storyboard != null)
                    storyboard.Begin(this,true);
            }
        }

        private void ProgressCancel_Click(object sender, RoutedEventArgs e)
        {
            // Clicks outside the Progress state do nothing, so the button cannot trigger a cancel
            // after completion or an error.
            if (UIState == UIStateType.Progress)
            {
                App app = Application.Current as App;
                // Assumes Application.Current is the App type, so the localized confirmation text
                // can be fetched; answering No changes nothing.
                if(MessageBox.Show(app.GetStringResource("Burn_Cancel_Confirm"), "", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // The cancelled view is raised directly rather than through UIState, which
                    // keeps its Progress value. The cancel command then runs against the command
                    // target carried by ProgressData.
                    this.RaiseEvent(new RoutedEventArgs(ShowCancelEvent));
                    ProgressInfo.CancelCommand.Execute(null, ProgressData.CommandTarget);
                }
            }
        }

        #region Public Properties

        public UIStateType UIState
        {
            set { this.SetValue(TaskUIStateProperty, value); }
            get { return (UIStateType)this.GetValue(TaskUIStateProperty); }
        }

        public ProgressInfo ProgressData
        {
            set { this.SetValue(ProgressDataProperty, value); }
            get { return (ProgressInfo)this.GetValue(ProgressDataProperty); }
        }

        public CompleteInfo CompleteData
        {
            set { this.SetValue(CompleteDataProperty, value); }
            get { return (CompleteInfo)this.GetValue(CompleteDataProperty); }
        }

        public ErrorInfo ErrorData
        {
            set { this.SetValue(ErrorDataProperty, value); }
            get { return (ErrorInfo)this.GetValue(ErrorDataProperty); }
        }
        #endregion

        #region Public Events

        public event RoutedEventHandler NormalShown
        {
            add { this.AddHandler(ShowNormalEvent, value); }
            remove { this.RemoveHandler(ShowNormalEvent, value); }
        }

        public event RoutedEventHandler ProgressShown
        {
            add { this.AddHandler(ShowProgressEvent, value); }
            remove { this.RemoveHandler(ShowProgressEvent, value); }
        }

        public event RoutedEventHandler CompleteShown
        {
            add { this.AddHandler(ShowCompleteEvent, value); }
            remove { this.RemoveHandler(ShowCompleteEvent, value); }
        }

        public event RoutedEventHandler ErrorShown
        {
            add { this.AddHandler(ShowErrorEvent, value); }
            remove { this.RemoveHandler(ShowErrorEvent, value); }
        }

        public event RoutedEventHandler ErrorAtStartShown
        {
            add { this.AddHandler(ShowErrorAtStartEvent, value); }
            remove { this.RemoveHandler(ShowErrorAtStartEvent, value); }
        }

        public event RoutedEventHandler CancelShown
        {
            add { this.AddHandler(ShowCancelEvent, value); }
            remove { this.RemoveHandler(ShowCancelEvent, value); }
        }
        #endregion

        #region Dependency Property

        /// <summary>
        /// UIState is registered under the name "UIState" with TaskUIStateProperty as its
        /// identifier field; all of these fields are assigned once, in the static constructor.
        /// </summary>
        public static DependencyProperty TaskUIStateProperty;
        public static DependencyProperty ProgressDataProperty;
        public static DependencyProperty CompleteDataProperty;
        public static DependencyProperty ErrorDataProperty;

        #endregion

        #region Event Handler

        public static RoutedEvent ShowNormalEvent;
        public static RoutedEvent ShowProgressEvent;
        public static RoutedEvent ShowCompleteEvent;
        public static RoutedEvent ShowErrorEvent;
        public static RoutedEvent ShowErrorAtStartEvent;
        public static RoutedEvent ShowCancelEvent;

        #endregion

        /// <summary>
        /// Maps the new state to one routed event and raises it on the control itself. Complete,
        /// Error and ErrorAtStart first restore a minimized main window so the result is seen;
        /// Progress does not. Example: setting UIState to Error brings the window up and raises
        /// ErrorShown, whose handler shows the error panel and stops the spin.
        /// </summary>
        private static void OnTaskUIStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != e.OldValue && d is UIElement)
            {
                RoutedEventArgs args;
                switch ((UIStateType)e.NewValue)
                {
                    case UIStateType.Progress:
                        args = new RoutedEventArgs(ShowProgressEvent);
                        break;
                    case UIStateType.Complete:
                        RestoreMainWindow();
                        args = new RoutedEventArgs(ShowCompleteEvent);
                        break;
                    case UIStateType.ErrorDuringProgress:
                        RestoreMainWindow();
                        args = new RoutedEventArgs(ShowErrorEvent);
                        break;
                    case UIStateType.ErrorAtStart:
                        RestoreMainWindow();
                        args = new RoutedEventArgs(ShowErrorAtStartEvent);
                        break;
                    // Normal and any other state fall back to NormalShown, which only fades the
                    // overlay out.
                    default:
                        args = new RoutedEventArgs(ShowNormalEvent);
                        break;
                }

                (d as UIElement).RaiseEvent(args);
            }
        }

        private static void RestoreMainWindow()
        {
            // Only a minimized main window is restored to Normal; a maximized one keeps its state.
            // Application.Current.MainWindow must exist here.
            if (Application.Current.MainWindow.WindowState == WindowState.Minimized)
                Application.Current.MainWindow.WindowState = WindowState.Normal;
        }
    }

    /// <summary>
    /// Maps an int percentage to the 0–1 range, so 45 becomes 0.45. The value must be a boxed int
    /// or the cast throws, and converting back is not supported.
    /// </summary>
    internal class PercentageToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value / 100.0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("ConvertBack should never be called.");
        }
    }

    /// <summary>
    /// Formats an int count of seconds as an elapsed-time string for one-way bindings.
    /// </summary>
    internal class SecondsToTimeStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.FormatTime((int)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("ConvertBack should never be called.");
        }

        private string FormatTime(int seconds)
        {
            // Integer division picks the form: 3725 s gives 1 hour, 3725 % 3600 / 60 = 2 minutes
            // and 3725 % 60 = 5 seconds, so "1:02:05"; 125 s is under an hour and gives "2:05".
            // The leading field is never zero-padded.
            if(seconds/3600 > 0)
                return string.Format("{0}:{1:D2}:{2:D2}",seconds / 3600,seconds % 3600 / 60,seconds % 60);
 
            return string.Format("{0}:{1:D2}",seconds / 60,seconds % 60);
        }   
    }
}
