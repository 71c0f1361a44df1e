/*
 * A base class for single-value converters that only convert from the source to the target.
 * Derived classes implement Convert, and ConvertBack always throws NotSupportedException, so a
 * binding that writes back fails with that exception.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    public abstract class OneWayValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. "
                + "ConvertBack method is not supported.");
        }
    }
}
