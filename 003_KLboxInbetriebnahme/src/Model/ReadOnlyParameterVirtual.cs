/*
 * A shown value chosen by Identifier, as in ParameterVirtualGroup: "AnzahlBoxen" shows the device
 * value at ParaId and SubId, any other Identifier shows FallbackValue. With IsVirtualGroup set it
 * opens like a group.
 */
using System;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterVirtual : ReadOnlyParameterBase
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
