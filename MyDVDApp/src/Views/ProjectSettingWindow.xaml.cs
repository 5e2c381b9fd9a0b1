/*
 * Shows the project settings dialog bound to the view model it is given, and hands each released
 * key to that model.
 */
using System.Windows;
using System.Windows.Input;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for ProjectSettingWindow.xaml
    /// </summary>
    public partial class ProjectSettingWindow : Window
    {
        private readonly ProjectSettingWindowViewModel _VM;

        public ProjectSettingWindow(ProjectSettingWindowViewModel vm)
        {
            DataContext = _VM = vm;
            InitializeComponent();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Key value goes on; modifiers and the event's Handled flag are left
            // untouched here.
            _VM.OnWindowKeyUp(e.Key);
        }
    }
}
