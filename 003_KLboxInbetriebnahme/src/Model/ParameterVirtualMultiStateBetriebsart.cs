/*
 * The operating mode. The two ECO modes, key "4" (window ventilation for the air balance) and key
 * "5" (ECO exhaust air), are checked before they are written: in summer the view model shows an
 * advisory and writes after OK, in winter it refuses them. Whether it is summer is read from the
 * device through SommerCheck: the device value at its ParaId and SubId equals its Value.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualMultiStateBetriebsart : ParameterVirtualMultiState
    {
        private string _actualMessage;

        public ParameterCheck SommerCheck { get; set; }

        [XmlIgnore]
        public bool IstSommer { get; set; }

        /// <summary>
        /// The message the view model chose for the selected mode.
        /// </summary>
        [XmlIgnore]
        public string ActualMessage
        {
            get { return _actualMessage; }
            set
            {
                _actualMessage = value;
                OnPropertyChanged("ActualMessage");
            }
        }

        /// <summary>
        /// True when the selected mode (RawValue) is one of the ECO modes "4" and "5".
        /// </summary>
        public bool CheckEcoBeforeChange()
        {
            return this.RawValue == "4" || this.RawValue == "5";
        }

        /// <summary>
        /// Without a SommerCheck, or when its value cannot be read, IstSommer stays as it was.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            if (SommerCheck != null)
            {
                UInt16 intParaId = 0;
                UInt16.TryParse(SommerCheck.ParaId, out intParaId);
                UInt16 intSubId = 0;
                UInt16.TryParse(SommerCheck.SubId, out intSubId);
                string value = crawler.RawValue(intParaId, intSubId, false);
                if (value != null)
                    IstSommer = (value == SommerCheck.Value);
            }
            base.ReadFromDevice(dev, crawler);
        }
    }
}
