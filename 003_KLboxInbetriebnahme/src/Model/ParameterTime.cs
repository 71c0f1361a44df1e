/*
 * Sets the time of the device clock. The clock is the ushort array at ParaId that
 * ReadOnlyParameterDatumUhrzeit shows: [0] year, [1] month, [2] day, [3] hour, [4] minute.
 * ReadFromDevice shows hour and minute as "hh:mm"; OK writes the hour and minute of SelectedTime.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterTime : EditableParameterBase
    {
        private TimeSpan _selectedTime;

        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        [XmlIgnore]
        public TimeSpan SelectedTime
        {
            get { return _selectedTime; }
            set
            {
                _selectedTime = value;
                OnPropertyChanged("SelectedTime");
            }
        }

        /// <summary>
        /// RawValue is set on the calling thread; with fewer than five entries it keeps its text.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            ushort[] timeval = crawler.ReadFromDevice<ushort>(ParaId);
            if (timeval != null && timeval.Length >= 5)
                this.RawValue = timeval[3].ToString("00") + ":" + timeval[4].ToString("00");
        }

        public override void WriteToDevice(Device dev)
        {
            Parameter clock = dev.Parameters[ParaId];
            clock.WriteToDevice<ushort>((ushort)SelectedTime.Hours, 3);
            clock.WriteToDevice<ushort>((ushort)SelectedTime.Minutes, 4);
        }
    }
}
