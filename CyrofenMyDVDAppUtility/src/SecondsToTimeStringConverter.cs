/*
 * Shows a count of seconds as clock time in the interface, one way only.
 */
using System;
using System.Windows.Data;
using System.Globalization;
namespace Cyrofen.MyDVDApp.Utility
{
    [ValueConversion(typeof(Int32), typeof(String))]
    public sealed class SecondsToTimeStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return FormatTime((int)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new Exception("ConvertBack should never be called.");
        }

        private string FormatTime(int seconds)
        {
            // Hours appear only from 3600 seconds up. For example, 3725 gives 1:02:05, while 125
            // gives 2:05, with the leading part unpadded.
            if (seconds / 3600 > 0) return string.Format("{0}:{1:D2}:{2:D2}", seconds / 3600, (seconds % 3600) / 60, seconds % 60);
            else return string.Format("{0}:{1:D2}", seconds / 60, seconds % 60);
        }
    }
}
