/*
 * A stepped number whose shown value is chosen by Identifier, as in ParameterVirtualGroup:
 * "AnzahlBoxen" reads and writes the device value at ParaId and SubId, any other Identifier shows
 * FallbackValue and writes nothing.
 */
using System;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualFloat : EditableParameterBase
    {
        public string FallbackValue;
        public string Identifier;

        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        /// <summary>
        /// RawValue is set on the calling thread; a device value that is missing (null) keeps the
        /// previous one.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = CreateValueString(Identifier, crawler);
            if (val != null)
                this.RawValue = val;
        }

        public override void WriteToDevice(Device dev)
        {
            switch (Identifier)
            {
                case "AnzahlBoxen":
                    base.WriteToDevice(dev);
                    break;

                default:
                    break;
            }
        }

        private string CreateValueString(string Ident, ParameterCrawler crawler)
        {
            switch (Ident)
            {
                case "AnzahlBoxen":
                    return crawler.RawValue(ParaId, SubId, false);

                default:
                    return FallbackValue;
            }
        }
    }
}
