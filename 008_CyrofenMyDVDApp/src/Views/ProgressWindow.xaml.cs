using System.Windows;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow(ProgressWindowViewModel vm)
        {
            DataContext = vm;
            InitializeComponent();
        }
    }
}
