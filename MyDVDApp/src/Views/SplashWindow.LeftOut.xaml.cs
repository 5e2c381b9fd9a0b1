/*
 * Shows the splash window bound to its view model, swapping in a branded splash image when one is
 * provided.
 */
using Cyrofen.MyDVDViewModels;
using Cyrofen.MyDVDApp.ViewModels;
using System.Windows;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for SplashWindow.xaml
    /// </summary>
    public partial class SplashWindow : Window
    {
        private readonly SplashWindowViewModel _VM;

        public SplashWindow(SplashWindowViewModel vm)
        {
            // The view model is bound before the markup loads.
            this.DataContext = _VM = vm;
            InitializeComponent();

            // Without a branded image, splashImage keeps its source from the markup.
            if (UECustBrandResource.Instance.SplashImageSource != null)
            {
                this.splashImage.Source = UECustBrandResource.Instance.SplashImageSource;
            }
        }
    }
}
