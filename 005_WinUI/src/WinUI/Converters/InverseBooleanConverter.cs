/*
 * A one-way WPF converter that negates a boolean. It binds a bool to the opposite value, and it
 * rejects any target type other than bool.
 */
using System;
using System.Windows.Data;

namespace WinUI.Converters
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class InverseBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The check is on the binding's target type, not on the value, so binding to a
            // non-bool property fails at once.
            if (targetType != typeof(bool))
                throw new InvalidOperationException("The target must be a boolean");

            // The unboxing cast throws on null or on any value that is not a boxed bool.
            return !(bool) value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
