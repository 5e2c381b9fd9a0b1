/*
 * Code-behind for the bottom bar. It shows a brand image when one is supplied and exposes two
 * dependency properties: a view-switch flag defaulting to true and a button label defaulting to
 * empty. It forwards the preview, burn, save-disc-image and to-project-view routed commands to the
 * DVDMakerViewModelBase found in DataContext. Burning is enabled only when that view model reports
 * EnableBurning. The other commands are always enabled. Each Execute handler does nothing when
 * DataContext is not that view model type.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for BottomControlView.xaml
    /// </summary>        
    public partial class BottomControlView : UserControl
    {
        public BottomControlView()
        {
            InitializeComponent();
            // When the brand resource gives no image, the source set in markup is kept.
            ImageSource image = UECustBrandResource.Instance.brandImageSource;
            if (image != null)
                brandImage.Source = image;
        }

        /// <summary>
        /// this value is used to control which value to show in switch view.
        /// </summary>
        public bool UEIsMagicDVDView
        {
            get { return (bool)GetValue(UEIsMagicDVDViewProperty); }
            set { SetValue(UEIsMagicDVDViewProperty, value); }
        }

        /// <summary>
        /// Registered under the same name the CLR wrapper uses, so bindings and GetValue/SetValue
        /// reach the same value.
        /// </summary>
        static DependencyProperty UEIsMagicDVDViewProperty =
            DependencyProperty.Register("UEIsMagicDVDView", typeof(bool), typeof(BottomControlView),
            new PropertyMetadata((bool)true));


        public string UEViewSwitchButtonLabel
        {
            get { return (string)GetValue(UEViewSwitchButtonLabelProperty); }
            set { SetValue(UEViewSwitchButtonLabelProperty, value); }
        }

        /// <summary>
        /// The label starts as an empty string until something sets or binds it.
        /// </summary>
        static DependencyProperty UEViewSwitchButtonLabelProperty
            = DependencyProperty.Register("UEViewSwitchButtonLabel", typeof(string), typeof(BottomControlView), new PropertyMetadata(""));

        #region Commands
        ///<summary>
        ///CanExecute - previewProjectCommand
        ///</summary>
        private void CanExecute_previewProjectCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        ///<summary>
        ///Execute - previewProjectCommand
        ///</summary>
        private void Execute_previewProjectCommand(object sender, ExecutedRoutedEventArgs e)
        {
            // The view model is looked up on every execution, so a DataContext changed after
            // construction is still honoured.
            DVDMakerViewModelBase vm = DataContext as DVDMakerViewModelBase;
            if (vm != null)
            {
                vm.PreviewDVDProject();
            }
        }

        ///<summary>
        ///CanExecute - burnProjectCommand
        ///</summary>
        private void CanExecute_burnProjectCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            DVDMakerViewModelBase vm = DataContext as DVDMakerViewModelBase;
            // If DataContext is not a DVDMakerViewModelBase, CanExecute keeps its default of
            // false, so the burn command stays disabled.
            if (vm != null)
            {
                e.CanExecute = vm.EnableBurning;
            }
        }

        ///<summary>
        ///Execute - saveDiscImageCommand
        ///</summary>
        private void Execute_saveDiscImageCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DVDMakerViewModelBase vm = DataContext as DVDMakerViewModelBase;
            if (vm != null)
                vm.SaveDiscImage();
        }

        /// <summary>
        /// Saving a disc image is always allowed, unlike burning, which depends on EnableBurning.
        /// </summary>
        private void CanExecute_saveDiscImageCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        ///<summary>
        ///Execute - burnProjectCommand
        ///</summary>
        private void Execute_burnProjectCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DVDMakerViewModelBase vm = DataContext as DVDMakerViewModelBase;
            if (vm != null)
                vm.BurnDVDProject();
        }

        private void CanExecute_ToProjectViewCommand(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void Execute_ToProjectViewCommand(object sender, ExecutedRoutedEventArgs e)
        {
            DVDMakerViewModelBase vm = DataContext as DVDMakerViewModelBase;
            if (vm != null)
            {
                // The two fixed arguments are passed as is; their effect is decided inside
                // SwitchWorkView.
                vm.SwitchWorkView(false,true);
            }
        }

        #endregion

    }
}
