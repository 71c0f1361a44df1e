/*
 * A version number read as its parts, one per sub-index (SubIdCount), and shown dotted: the raw
 * "2|1|7" shows as "2.1.7".
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterVersion : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        public override string Value
        {
            get
            {
                if (this.RawValue == null)
                    return "";
                return this.RawValue.Replace('|', '.');
            }
        }
    }
}
