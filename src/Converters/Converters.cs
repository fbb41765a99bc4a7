/*
 * Two one-way XAML converters: one maps a boolean to Visible or Collapsed, optionally inverted,
 * and the other reports whether a value is present.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;

namespace AppSetup.Converters;

public sealed class BooleanToVisibilityConverter : IValueConverter
{
    /// <summary>
    /// Any non-boolean value counts as false, and the "invert" parameter flips the result, so true
    /// with "invert" gives Collapsed.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language)
        => value is true != (parameter is "invert") ? Visibility.Visible : Visibility.Collapsed;

    public object ConvertBack(object value, Type targetType, object parameter, string language)
        => throw new NotSupportedException();
}

public sealed class NullToBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, string language)
        => value is not null;

    public object ConvertBack(object value, Type targetType, object parameter, string language)
        => throw new NotSupportedException();
}
