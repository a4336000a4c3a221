/*
 * Maps a bound value to Visibility by whether it is null: non-null shows and null collapses, and
 * any non-null converter parameter flips this.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace cidianreader.Helpers
{
    public class NullVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An object with no parameter gives Visible, and null with a parameter also gives
            // Visible.
            return (value != null) ^ (parameter != null) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
