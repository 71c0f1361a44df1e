/*
 * A number that is typed in as text. RawValue holds the text, WriteToDevice of the base sends it
 * to ParaId and SubId. The OK button is offered only while the text is a number inside MinValue
 * and MaxValue. The view model also uses this class to send single values, such as the
 * ParaAccessWrite actions of the groups.
 */
using System;
using System.Globalization;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterFloat : EditableParameterBase
    {
        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        /// <summary>
        /// "IsLocalOkButtonVisible": true when RawValue parses as a number of the current culture
        /// and lies within MinValue and MaxValue, limits included; e.g. "25" with limits 10..30
        /// gives true, "35" and "abc" give false.
        /// </summary>
        public override object GetProperty(string Property)
        {
            switch (Property)
            {
                case "IsLocalOkButtonVisible":
                    float val;
                    if (!float.TryParse(this.RawValue, NumberStyles.Float, CultureInfo.CurrentCulture, out val))
                        return false;
                    return val >= this.MinValue && val <= this.MaxValue;

                default:
                    return null;
            }
        }
    }
}
