// Stand-in for the host framework's interface library: converts parameter values between text and
// the CLR type of each data type.
using System;
using System.Globalization;

namespace TALTEDEX.Interface
{
    internal static class DataTypeCodec
    {
        public static Type ClrType(Parameter.DataTypes type)
        {
            switch (type)
            {
                case Parameter.DataTypes.U8:
                case Parameter.DataTypes.BITFIELD_8:
                case Parameter.DataTypes.BIT_CHOICE_U8: return typeof(byte);
                case Parameter.DataTypes.S8: return typeof(sbyte);
                case Parameter.DataTypes.U16:
                case Parameter.DataTypes.BITFIELD_16:
                case Parameter.DataTypes.BIT_CHOICE_U16: return typeof(ushort);
                case Parameter.DataTypes.S16: return typeof(short);
                case Parameter.DataTypes.U32:
                case Parameter.DataTypes.BITFIELD_32:
                case Parameter.DataTypes.BIT_CHOICE_U32: return typeof(uint);
                case Parameter.DataTypes.S32: return typeof(int);
                case Parameter.DataTypes.FLOAT: return typeof(float);
                default: return typeof(string);
            }
        }

        public static bool IsText(Parameter.DataTypes type)
        {
            return ClrType(type) == typeof(string);
        }

        // Throws FormatException or OverflowException on text the type cannot hold.
        public static object Parse(Parameter.DataTypes type, string text)
        {
            Type t = ClrType(type);
            if (t == typeof(string)) return text ?? string.Empty;

            if (text == null) throw new FormatException("No value");
            text = text.Trim();

            if (t == typeof(float)) return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            if (t == typeof(byte)) return byte.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (t == typeof(sbyte)) return sbyte.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (t == typeof(ushort)) return ushort.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (t == typeof(short)) return short.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            if (t == typeof(uint)) return uint.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        // Null when the text does not fit the type.
        public static object TryParse(Parameter.DataTypes type, string text)
        {
            try
            {
                return Parse(type, text);
            }
            catch (FormatException) { return null; }
            catch (OverflowException) { return null; }
        }

        public static string Format(object value)
        {
            if (value == null) return null;
            if (value is float) return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        // Any value (number, string) as the CLR type of the data type; throws when it does not fit.
        public static object Convert(Parameter.DataTypes type, object value)
        {
            if (value is string) return Parse(type, (string)value);
            return System.Convert.ChangeType(value, ClrType(type), CultureInfo.InvariantCulture);
        }

        public static object Zero(Parameter.DataTypes type)
        {
            return Parse(type, IsText(type) ? string.Empty : "0");
        }

        public static int Compare(object a, object b)
        {
            return ((IComparable)a).CompareTo(b);
        }
    }
}
