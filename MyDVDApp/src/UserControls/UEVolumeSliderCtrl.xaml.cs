/*
 * Keeps a slider, a private view model used as DataContext and the public VolumeValue dependency
 * property in step. Slider moves are written to VolumeValue, whose change callback copies the
 * value into the view model and raises VolumeValueChangedEvent. The volume commands step the view
 * model by one toward 0 or 100.
 */
using Cyrofen.MyDVDApp.Utility;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for UEVolumeSliderCtrl.xaml
    /// </summary>
    public partial class UEVolumeSliderCtrl : UserControl
    {
        private class UEVolumeSliderCtrlVM : BindableBase
        {
            private double _VolumeValue = 0d;
            public double VolumeValue
            {
                get { return _VolumeValue; }
                set { SetProperty(ref _VolumeValue, value); }
            }
        }

        /// <summary>
        /// The callback runs on each change of the property, whether it comes from code, a binding
        /// or the slider handler. The handler is copied to a local before the null check, so it is
        /// called only when a subscriber exists.
        /// </summary>
        public static DependencyProperty VolumeValueProperty = DependencyProperty.Register("VolumeValue", typeof(double), typeof(UEVolumeSliderCtrl), new PropertyMetadata(0.0d, (d, e) =>
            {
                var ctrl = d as UEVolumeSliderCtrl;
                ctrl.VM.VolumeValue = (double)e.NewValue;
                var theAction = ctrl.leftMouseDoubleClickAction;
                if (theAction != null)
                {
                    theAction((double)e.NewValue);
                }

            })); 

        public double VolumeValue
        {
            get { return (double)GetValue(VolumeValueProperty); }
            set { SetValue(VolumeValueProperty, value); }
        }

        /// <summary>
        /// Subscribers are kept in the private delegate and receive the new volume after each
        /// change.
        /// </summary>
        public event Action<double> VolumeValueChangedEvent
        {
            add { leftMouseDoubleClickAction += value; }
            remove { leftMouseDoubleClickAction -= value; }
        }
        private Action<double> leftMouseDoubleClickAction = null;

        public UEVolumeSliderCtrl()
        {
            this.InitializeComponent();
            // VM must exist before the slider handler runs, because that handler's property change
            // reaches VM.
            VM = new UEVolumeSliderCtrlVM();
            this.DataContext = VM;

            this.slider.ValueChanged +=
                (object sender, RoutedPropertyChangedEventArgs<double> e) =>
                {
                    double newValue = (double)e.NewValue;
                    VolumeValue = newValue;
                };
        }
        private void CanExecute_lessVolumeCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_lessVolumeCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Steps down only above zero, so 0 stays 0. This changes VM only; VolumeValue and the
            // event are set by the slider handler, not here.
            if (VM.VolumeValue > 0.0)
            {
                VM.VolumeValue -= 1.0;
            }
        }

        private void CanExecute_moreVolumeCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_moreVolumeCommand(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Mirrors the decrease: 99 becomes 100, and 100 stays.
            if (VM.VolumeValue < 100.0)
            {
                VM.VolumeValue += 1.0;
            }
        }

        private UEVolumeSliderCtrlVM VM { get; set; }
    }
}
