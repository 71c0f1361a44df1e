/*
 * A text that is only shown, as the device gives it.
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterString : ReadOnlyParameterBase
    {
        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }
    }
}
