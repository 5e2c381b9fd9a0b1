/*
 * Passes boolean values between a binding and its source. It negates them in both directions when
 * InvertLogic is set and returns them unchanged otherwise. Because the same rule applies each way,
 * a round trip always yields the original value. InvertLogic starts as false, so nothing is
 * inverted until it is set.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Cyrofen.MyDVDApp.Utility
{
    /// <summary>
    /// Represents a binding value converter.
    /// </summary>
    [ValueConversion(typeof(Boolean), typeof(Boolean))]
    public sealed class BooleanInvertConverter : IValueConverter
    {
        /// <summary>
        /// Backing variable for InvertLogic property.
        /// </summary>
        private bool mInvertLogic = false;

        /// <summary>
        /// Gets or sets if invert result: !True = False, !False = True.
        /// </summary>
        public bool InvertLogic { get { return mInvertLogic; } set { mInvertLogic = value; } }

        /// <summary>
        /// Converts bool value.
        /// </summary>
        /// <param name="value">Boolean value to convert.</param>
        /// <param name="targetType">Type of the result, property need to be converted.</param>
        /// <param name="parameter">No use.</param>
        /// <param name="culture">The culture of current thread.</param>
        /// <returns>Return inverted result if InvertLogic is true. Otherwise return original value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast applies only when inverting. With InvertLogic false, any value passes
            // through, even null or a non-boolean. With it true, null or another type throws.
            return (mInvertLogic ? !(bool)value : value);
        }

        /// <summary>
        /// Convert bool value back from targetType.
        /// </summary>
        /// <param name="value">Boolean value to convert back.</param>
        /// <param name="targetType">Type of the result, property need to be converted.</param>
        /// <param name="parameter">No use.</param>
        /// <param name="culture">The culture of current thread.</param>
        /// <returns>Return inverted result if InvertLogic is true. Otherwise return original value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is the same rule as Convert, so ConvertBack on Convert's output restores the
            // input: true becomes false, then true again.
            return(mInvertLogic ? !(bool)value : value);
        }
    }
}
