using System.Windows;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for PreviewWindow.xaml: plays the view model's media file.
    /// </summary>
    public partial class PreviewWindow : Window
    {
        public PreviewWindow(PreviewWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
