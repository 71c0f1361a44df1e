/*
 * A subnet mask that the device gives as one 32-bit number, shown dotted with the highest byte
 * first: 4294967040 shows as "255.255.255.0". Text that is no such number is shown as it is.
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterIpSubnet : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        public override string Value
        {
            get
            {
                uint mask;
                if (!uint.TryParse(this.RawValue, out mask))
                    return this.RawValue;
                return String.Format("{0}.{1}.{2}.{3}", (mask >> 24) & 0xFF, (mask >> 16) & 0xFF, (mask >> 8) & 0xFF, mask & 0xFF);
            }
        }
    }
}
