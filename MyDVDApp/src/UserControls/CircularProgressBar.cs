/*
 * The busy indicator laid over a window or panel while it works: an indeterminate progress bar.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyrofen.MyDVDApp.UserControls
{
    public class CircularProgressBar : ProgressBar
    {
        static CircularProgressBar()
        {
            IsIndeterminateProperty.OverrideMetadata(typeof(CircularProgressBar), new FrameworkPropertyMetadata(true));
        }
    }
}
