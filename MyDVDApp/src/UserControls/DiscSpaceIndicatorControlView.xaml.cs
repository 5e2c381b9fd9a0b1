/*
 * Code-behind for the disc space indicator. It takes its view model from the DataContext after
 * InitializeComponent, so _VM stays null unless a DataContext is already set by then.
 */
using System.Windows;
using System.Windows.Controls;

using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for DiscSpaceIndicatorControlView.xaml
    /// </summary>
    public partial class DiscSpaceIndicatorControlView : System.Windows.Controls.UserControl
    {
        DiscSpaceIndicatorControlViewModel _VM;

        public DiscSpaceIndicatorControlView()
        {
            InitializeComponent();

            if (_VM == null)
            {
                // The as cast gives null when the DataContext is some other type.
                _VM = this.DataContext as DiscSpaceIndicatorControlViewModel;
            }

            if(_VM != null)
            {
            }
        }
    }
}
