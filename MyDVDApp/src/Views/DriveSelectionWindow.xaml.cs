/*
 * Modal dialog bound to a supplied drive-selection view model that reports OK or Cancel through
 * DialogResult and closes itself either way.
 */
using System.Windows;
using System.Windows.Controls;

using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for DriveSelectionWindow.xaml
    /// </summary>
    public partial class DriveSelectionWindow : Window
    {
        public DriveSelectionWindow(DriveSelectionViewModel vm)
        {
            // Assigned before InitializeComponent so bindings resolve against the supplied view
            // model when the XAML loads.
            DataContext = vm;
            
            InitializeComponent();
        }

        void OnOK(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        void OnCancel(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

    }
}
