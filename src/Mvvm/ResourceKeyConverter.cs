using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DalveTro.Mvvm
{
    /// <summary>
    /// Shows a resource key as its text in the current language; looked up each time the binding
    /// reads it, so a re-raised property shows the language switched to. An unknown key shows as
    /// it is.
    /// </summary>
    public sealed class ResourceKeyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? null : Application.Current.TryFindResource(value) ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// True when the bound value, as text, equals the converter parameter: checks the option that
    /// stands for the current value.
    /// </summary>
    public sealed class EqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value?.ToString(), parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
