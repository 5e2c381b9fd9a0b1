/*
 * Previews the whole project: the preview ActiveX control is hosted in previewAxHost, which the
 * view model fills and shows once the preview has started; the buttons drive its disc navigation.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Cyrofen.MyDVDApp.ViewModels;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for PreviewProjectWindow.xaml
    /// </summary>
    public partial class PreviewProjectWindow : Window
    {
        private readonly PreviewProjectWindowViewModel _VM;

        public PreviewProjectWindow(PreviewProjectWindowViewModel vm)
        {
            DataContext = _VM = vm;
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _VM.SetPreviewAxControl(previewAxHost);
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            _VM.OnKeyUp(e.Key);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            _VM.IsWindowClosed = true;
        }
    }
}
