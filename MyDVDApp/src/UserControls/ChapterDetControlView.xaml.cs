/*
 * Code-behind for a chapter-editing pane. The constructor makes a ChapterDetWindowViewModel the
 * DataContext, lists it as the project manager's ChapterSheet only while the pane is visible, and
 * tells it when a press on the slider starts a seek. Loading hands the preview host's Handle to
 * the view model. The interval text boxes keep the interval at no less than 5 seconds when minutes
 * are zero. Resizes pass the slider width and the preview size on to the view model.
 */
using Cyrofen.MyDVDApp.ViewModels;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyrofen.MyDVDApp.UserControls
{
    /// <summary>
    /// Interaction logic for ChapterDetControlView.xaml
    /// </summary>
    public partial class ChapterDetControlView : UserControl
    {
        private ChapterDetWindowViewModel _VM;
        public ChapterDetControlView()
        {
            // The DataContext is set before InitializeComponent, so the elements built from XAML
            // already inherit it.
            DataContext = _VM = new ChapterDetWindowViewModel((App)Application.Current);
            InitializeComponent();
            // while the pane shows, the chapters of the title picked in the menu tree are edited here
            IsVisibleChanged += (sender, e) => Models.DVDProject.DVDProjectManager.Inst.ChapterSheet = IsVisible ? _VM : null;
            // The tunnelling preview event reaches the slider before its own mouse-down handling,
            // so the view model hears of the seek first.
            playSlider.AddHandler(PreviewMouseLeftButtonDownEvent, (MouseButtonEventHandler)((sender, e) =>
            {
                Console.WriteLine("mouse left button down on slider");
                _VM.OnSeekStarted();
            }));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded, once the XAML elements exist, so PreviewVideoHost can be read.
            _VM.Init(PreviewVideoHost.Handle);
        }

        private void PreviewVideoHost_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void playSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused while the spinner shows.
            if (_VM.IsSpinnerVisible)
                e.Cancel = true;
        }

        private void playSlider_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        private void playSlider_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void NumberTextBox_MinTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            int num = 0;
            // Empty or non-numeric text leaves num at 0, since TryParse sets 0 when it fails.
            int.TryParse(box.Text, out num);
            _VM.UpdatePlusMinusButtonStatus(num, false);

            // Setting minutes to 0 while seconds read 3 raises seconds to 5, so the interval never
            // falls below 5 seconds.
            if (_VM.IntervalMin == 0 && _VM.IntervalSec < 5)
            {
                _VM.IntervalSec = 5;
                _VM.UpdatePlusMinusButtonStatus(5, true);
            }
        }

        private void NumberTextBox_SecTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            int num = 0;
            int.TryParse(box.Text, out num);
            _VM.UpdatePlusMinusButtonStatus(num, true);
        }

        private void NumberTextBox_SecLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox box = sender as TextBox;
            int num = 0;
            int.TryParse(box.Text, out num);
            // This is checked on focus loss rather than on each keystroke, so a partial entry such
            // as 1 on the way to 15 is not overwritten.
            if(num < 5 && _VM.IntervalMin == 0 )
            {
                _VM.IntervalSec = 5;
                _VM.UpdatePlusMinusButtonStatus(5, true);
            }
        }

        private void playSlider_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _VM.SliderControllerLength = e.NewSize.Width;
        }
        /// <summary>
        /// val is a width-to-height ratio. At width 400 and val 16/9 the height is 225, and a val
        /// of 0 falls back to 3/4 of the width, giving 300.
        /// </summary>
        public void ResetChapterSize(double val)
        {
            if (val != 0)
            {
                chapterPreview.Height = chapterPreview.ActualWidth / val;
            }
            else
            {
                chapterPreview.Height = chapterPreview.ActualWidth * 3/ 4.0;
            }
            // Convert.ToInt32 rounds to the nearest integer rather than truncating.
            int width = Convert.ToInt32(chapterPreview.ActualWidth);
            int height = Convert.ToInt32(chapterPreview.Height);
            _VM.SetPreviewSize(width, height);
        }
    }
}
