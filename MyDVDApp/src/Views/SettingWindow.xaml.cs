/*
 * Shows the settings dialog with the given view model as its binding source; the window adds no
 * logic of its own.
 */
using System.Windows;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for SettingWindow.xaml
    /// </summary>
    public partial class SettingWindow : Window
    {
        public SettingWindow(SettingWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
