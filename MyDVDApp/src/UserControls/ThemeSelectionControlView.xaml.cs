/*
 * The Magic page's theme picker: the menu style and the list of themes of its own view model.
 */
using System.Windows;
using System.Windows.Controls;
using Cyrofen.MyDVDApp.Interfaces;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for ThemeSelectionControlView.xaml
    /// </summary>
    public partial class ThemeSelectionControlView : UserControl
    {
        public ThemeSelectionControlView()
        {
            DataContext = new ThemeSelectionControlViewModel(Application.Current as IApplicationController);
            InitializeComponent();
        }
    }
}
