/*
 * Maps a boolean to one of two values of type T for WPF bindings, and maps those values back;
 * subclasses supply the pair through the protected constructor.
 */
using System.Windows.Data;
using System;
using System.Globalization;

namespace ClientBootstrapper.Converters
{
    public class BooleanConverter<T> : IValueConverter
    {
        protected BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        public T True { get; set; }
        public T False { get; set; }

        public virtual object Convert(
            object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            // Any value that is not a boolean true, including null, yields False.
            return value is bool && (bool)value ? True : False;
        }

        public virtual object ConvertBack(
            object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            // Returns true only when the value is a T equal to True under the default comparer;
            // null or any other value gives false.
            return value is T && System.Collections.Generic.EqualityComparer<T>.Default.Equals((T)value, True);
        }
    }
}
