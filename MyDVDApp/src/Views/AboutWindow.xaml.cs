/*
 * Shows the about window bound to the given view model, swapping in branded icon and splash images
 * when the brand resource supplies them.
 */
using Cyrofen.MyDVDApp.ViewModels;
using System.Windows;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {

        readonly AboutWindowViewModel _VM;
        public AboutWindow(AboutWindowViewModel vm)
        {
            DataContext = _VM = vm;
            InitializeComponent();

            // A null image source leaves whatever the markup defines in place.
            if (UECustBrandResource.Instance.WindowIconImageSource != null)
            {
                this.Icon = UECustBrandResource.Instance.WindowIconImageSource;
            }

            if (UECustBrandResource.Instance.SplashImageSource != null)
            {
                this.splashImage.Source = UECustBrandResource.Instance.SplashImageSource;
            }
        }
    }
}
