/*
 * A base class for multi-binding converters that only convert from the sources to the target.
 * Derived classes implement Convert, and ConvertBack always throws NotSupportedException, so any
 * binding that writes back to its sources fails with that exception.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    public abstract class OneWayMultiValueConverter : IMultiValueConverter
    {
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. "
                + "ConvertBack method is not supported.");
        }
    }
}
