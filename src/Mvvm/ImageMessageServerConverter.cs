/*
 * WPF converter that turns an ImageMessageType value into a pack URI for a PNG in
 * Resources/ImagesUpdate, named by the value's text; any other input yields null, and ConvertBack
 * returns its input.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DalveTro.Models;

namespace DalveTro.Mvvm
{
    public sealed class ImageMessageServerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ImageMessageType type))
                return null;
            return new Uri($@"pack://application:,,,/Resources/ImagesUpdate/{type}.png");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
