/*
 * Converts a bool to Visibility for WPF bindings, and any non-null converter parameter inverts the
 * mapping; converting back is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;

namespace cidianreader.Helpers
{
    public class BoolVisibilityConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no parameter, true gives Visible; with a parameter, true gives Collapsed. The
            // value must be a bool or the cast throws.
            return ((bool)value) ^ (parameter != null) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
