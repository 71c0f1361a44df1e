// Stand-in for the host framework's interface library: a device parameter with its definition, its
// last read values and the reads and writes through its device.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace TALTEDEX.Interface
{
    public class Parameter
    {
        public enum DataTypes
        {
            U8,
            S8,
            U16,
            S16,
            U32,
            S32,
            FLOAT,
            STR,
            STRING,
            BITFIELD_8,
            BITFIELD_16,
            BITFIELD_32,
            BIT_CHOICE_U8,
            BIT_CHOICE_U16,
            BIT_CHOICE_U32
        }

        // The write bits of AccessModes; the bits between are the read bits
        const int WriteAccess = 170;

        public Parameter(Device device, ushort groupId, ushort parameterId, string name, string description,
                         string unit, ushort subIdCount, DataTypes dataType, ushort accessModes, string mnemonik)
        {
            Device = device;
            GroupID = groupId;
            ParameterID = parameterId;
            Name = name;
            Description = description;
            Details = string.Empty;
            Unit = unit ?? string.Empty;
            SubIDCount = subIdCount;
            DataType = dataType;
            AccessModes = accessModes;

            Mnemonik = new string[subIdCount];
            for (int i = 0; i < subIdCount; i++) Mnemonik[i] = mnemonik;

            Values = new string[subIdCount];
            Data = new object[subIdCount];
        }

        #region Definition
        public Device Device { get; private set; }
        public ushort ParameterID { get; private set; }
        public ushort GroupID { get; private set; }
        public ushort SubIDCount { get; private set; }
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        public string Details { get; internal set; }
        public string Unit { get; internal set; }
        public DataTypes DataType { get; private set; }
        public ushort AccessModes { get; private set; }

        // One per sub id
        public string[] Mnemonik { get; internal set; }

        public bool WriteProtected
        {
            get { return (AccessModes & WriteAccess) == 0; }
        }

        // Of the CLR type of DataType; null = none
        public object MinValue { get; internal set; }
        public object MaxValue { get; internal set; }
        public object DefaultValue { get; internal set; }

        public string MinValueStr
        {
            get { return DataTypeCodec.Format(MinValue) ?? string.Empty; }
        }

        public string MaxValueStr
        {
            get { return DataTypeCodec.Format(MaxValue) ?? string.Empty; }
        }

        public string DefaultValueStr
        {
            get { return DataTypeCodec.Format(DefaultValue) ?? string.Empty; }
        }
        #endregion

        #region Values
        // Last read values as text, one per sub id (null = not read)
        public string[] Values { get; private set; }

        // object[]: the same values boxed as the CLR type of DataType
        public object Data { get; private set; }

        internal void SetValues(string[] values)
        {
            string[] v = new string[SubIDCount];
            object[] d = new object[SubIDCount];
            for (int i = 0; i < SubIDCount && i < values.Length; i++)
            {
                if (values[i] == null) continue;
                d[i] = DataTypeCodec.TryParse(DataType, values[i]);
                v[i] = d[i] != null ? DataTypeCodec.Format(d[i]) : values[i];
            }
            Values = v;
            Data = d;
        }

        // Display text: the substitution text of the value, else the value with its unit
        public string this[ushort sub]
        {
            get
            {
                string raw = RawValue(sub, false);
                if (raw == null) return string.Empty;

                string text = SubstitutionalText(raw);
                if (text != null) return text;

                return Unit.Length > 0 ? raw + " " + Unit : raw;
            }
        }

        public string RawValue(ushort sub, bool useSubstText = false)
        {
            if (sub >= Values.Length) return null;

            string raw = Values[sub];
            if (useSubstText && raw != null)
            {
                string text = SubstitutionalText(raw);
                if (text != null) return text;
            }
            return raw;
        }

        public string Value(ushort sub)
        {
            return ValueFormat(sub, Unit, true);
        }

        // The value, with the unit when withUnit; WriteToDevice takes this text back
        public string ValueFormat(ushort sub, string unit, bool withUnit)
        {
            string raw = RawValue(sub, false);
            if (raw == null) return string.Empty;
            if (withUnit && !string.IsNullOrEmpty(unit)) return raw + " " + unit;
            return raw;
        }
        #endregion

        #region Substitution texts and user comments
        public bool HasSubstitutionalTexts
        {
            get { return AllSubstitutionalTexts.Count > 0; }
        }

        public List<Wertersatztext> AllSubstitutionalTexts
        {
            get { return Device.SubstitutionalTexts.Texte.FindAll(w => w.ParameterID == ParameterID); }
        }

        // null when the parameter has no comment
        public List<ParameterUserCommentEntry> AllUserComments
        {
            get
            {
                List<ParameterUserCommentEntry> l = Device.ParameterUserComments.Comments.FindAll(c => c.ParameterID == ParameterID);
                return l.Count > 0 ? l : null;
            }
        }

        string SubstitutionalText(string raw)
        {
            foreach (Wertersatztext w in AllSubstitutionalTexts)
            {
                object v = DataTypeCodec.TryParse(DataType, w.DeviceText);
                string deviceText = v != null ? DataTypeCodec.Format(v) : w.DeviceText;
                if (deviceText == raw) return w.Text;
            }
            return null;
        }
        #endregion

        #region Reading
        // Reads all sub ids from the device; false when the device does not answer
        public bool ReadFromDevice()
        {
            string[] read = Device.ReadValues(this);
            if (read == null) return false;

            SetValues(read);
            return true;
        }

        public T ReadFromDevice<T>(ushort sub = 0)
        {
            ReadFromDevice();

            object v = ((object[])Data)[sub];
            if (v == null) return default(T);
            if (v is T) return (T)v;
            return (T)System.Convert.ChangeType(v, typeof(T), CultureInfo.InvariantCulture);
        }
        #endregion

        #region Writing
        // Throws on a value the parameter does not take; false when the device does not answer.
        // The values are read back only by a read.
        public bool WriteToDevice(string value, ushort sub)
        {
            return Send(Check(ParseInput(value), sub), sub);
        }

        public bool WriteToDevice(string[] values)
        {
            object[] typed = new object[values.Length];
            for (ushort i = 0; i < values.Length && i < SubIDCount; i++)
            {
                if (values[i] != null) typed[i] = Check(ParseInput(values[i]), i);
            }
            return SendAll(typed);
        }

        public bool WriteToDevice<T>(T value, ushort sub = 0)
        {
            return Send(Check(ConvertInput(value), sub), sub);
        }

        public bool WriteToDevice<T>(T[] values)
        {
            object[] typed = new object[values.Length];
            for (ushort i = 0; i < values.Length && i < SubIDCount; i++)
            {
                if (values[i] != null) typed[i] = Check(ConvertInput(values[i]), i);
            }
            return SendAll(typed);
        }

        public bool SetToMinValue(ushort sub)
        {
            return SetTo(MinValue, sub);
        }

        public bool SetToMaxValue(ushort sub)
        {
            return SetTo(MaxValue, sub);
        }

        public bool SetToDefaultValue(ushort sub)
        {
            return SetTo(DefaultValue, sub);
        }

        bool SetTo(object value, ushort sub)
        {
            if (value == null || WriteProtected || sub >= SubIDCount) return false;
            return Send(value, sub);
        }

        // Text as typed in the editor, with or without the unit
        object ParseInput(string text)
        {
            if (text != null && !DataTypeCodec.IsText(DataType) && Unit.Length > 0)
            {
                string t = text.Trim();
                if (t.EndsWith(Unit, StringComparison.Ordinal)) text = t.Substring(0, t.Length - Unit.Length);
            }
            return DataTypeCodec.Parse(DataType, text);
        }

        object ConvertInput<T>(T value)
        {
            if (value is string) return ParseInput((string)(object)value);
            return DataTypeCodec.Convert(DataType, value);
        }

        object Check(object value, ushort sub)
        {
            if (WriteProtected) throw new InvalidOperationException("Parameter " + ParameterID + " is write protected");
            if (sub >= SubIDCount) throw new ArgumentOutOfRangeException("sub");

            if (!DataTypeCodec.IsText(DataType))
            {
                if (MinValue != null && DataTypeCodec.Compare(value, MinValue) < 0)
                    throw new ArgumentOutOfRangeException("value", "Below the minimum " + MinValueStr);
                if (MaxValue != null && DataTypeCodec.Compare(value, MaxValue) > 0)
                    throw new ArgumentOutOfRangeException("value", "Above the maximum " + MaxValueStr);
            }
            return value;
        }

        bool Send(object value, ushort sub)
        {
            return Device.WriteValue(this, sub, DataTypeCodec.Format(value));
        }

        bool SendAll(object[] typed)
        {
            bool ok = true;
            for (ushort i = 0; i < typed.Length && i < SubIDCount; i++)
            {
                if (typed[i] != null) ok &= Send(typed[i], i);
            }
            return ok;
        }
        #endregion

        // A copy of this parameter (definition and values) bound to another device
        public Parameter CopyParameterToDevice(Device device)
        {
            Parameter p = (Parameter)MemberwiseClone();
            p.Device = device;
            p.Mnemonik = (string[])Mnemonik.Clone();
            p.Values = (string[])Values.Clone();
            p.Data = ((object[])Data).Clone();
            return p;
        }
    }
}
