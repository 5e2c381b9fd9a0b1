/*
 * Window that connects a ChapterDetWindowViewModel to its controls. It reports slider presses and
 * thumbnail selection changes to the view model and passes it the preview host's handle once
 * loaded. It refuses to close while the spinner shows. It keeps the chapter interval at no less
 * than 5 seconds when the minutes are 0.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using Cyrofen.MyDVDApp.ViewModels;
using Cyrofen.MyDVDApp.UserControls;

namespace Cyrofen.MyDVDApp.Views
{
    /// <summary>
    /// Interaction logic for ChapterDetWindow.xaml
    /// </summary>
    public partial class ChapterDetWindow : Window
    {
        private ChapterDetWindowViewModel _VM = null;
        public ChapterDetWindow(ChapterDetWindowViewModel vm)
        {
            // DataContext is set before InitializeComponent, so the view model is already present
            // when the markup's bindings are created.
            DataContext = _VM = vm;            
            InitializeComponent();

            // Because this is the Preview event, the view model hears that a seek started before
            // the slider handles the press.
            playSlider.AddHandler(Slider.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler( (object sender, MouseButtonEventArgs e)=> {
                Console.WriteLine("mouse left button down on slider");
                _VM.OnSeekStarted();
                 }));
            // When a selection is cleared with nothing added, the removed chapter is passed
            // instead, so the view model is told either way.
            ThumbnailList.SelectionChanged += new SelectionChangedEventHandler((object sender, SelectionChangedEventArgs e)=>{
                if(e.AddedItems.Count > 0) 
                    _VM.OnThumbnailSelectionChanged(e.AddedItems[0] as ChapterDetWindowViewModel.ChapterInfo);
                else if(e.RemovedItems.Count > 0) 
                    _VM.OnThumbnailSelectionChanged(e.RemovedItems[0] as ChapterDetWindowViewModel.ChapterInfo);
            });
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handle is read on Loaded rather than in the constructor, once the window exists.
            _VM.SetHandle(PreviewVideoHost.Handle);
        }

        private void PreviewVideoHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void playSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_VM.IsSpinnerVisible)
                e.Cancel = true;
        }

        private void playSlider_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void playSlider_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }


        private void NumberTextBox_MinTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbox = sender as TextBox;

            int num = 0;
            // Text that will not parse leaves num at 0, since TryParse sets it to 0 on failure.
            int.TryParse(tbox.Text, out num);
            // The flag is false here for the minute box; the seconds paths below pass true.
            _VM.UpdatePlusMinusButtonStatus(num, false);

            // Example: 0 minutes with 3 seconds is raised to 5 seconds.
            if (_VM.IntervalMin == 0 && _VM.IntervalSec < 5)
            {
                _VM.IntervalSec = 5;
                _VM.UpdatePlusMinusButtonStatus(5, true);
            }
        }

        private void NumberTextBox_SecTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox tbox = sender as TextBox;

            int num = 0;
            int.TryParse(tbox.Text, out num);
            _VM.UpdatePlusMinusButtonStatus(num, true);
        }

        private void NumberTextBox_SecLostFocus(object sender, RoutedEventArgs e)
        {
            int num = 0;
            TextBox tbox = sender as TextBox;
            int.TryParse(tbox.Text, out num);
            // The typed text is checked rather than IntervalSec, so entering 2 with 0 minutes
            // becomes 5 when the box loses focus.
            if (num < 5 && _VM.IntervalMin == 0)
            {
                _VM.IntervalSec = 5;
                _VM.UpdatePlusMinusButtonStatus(5, true);
            }
        }
    }
}
