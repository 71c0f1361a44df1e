/*
 * Sets the date of the device clock, the ushort array at ParaId with [0] year, [1] month, [2] day
 * (see ParameterTime). ReadFromDevice shows it as "dd.mm.yyyy"; OK writes SelectedDate, which
 * starts at today.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterDate : EditableParameterBase
    {
        private DateTime _selectedDate;

        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        [XmlIgnore]
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                OnPropertyChanged("SelectedDate");
            }
        }

        public ParameterDate()
            : base()
        {
            SelectedDate = DateTime.Today;
        }

        /// <summary>
        /// RawValue is set on the calling thread; with fewer than three entries it keeps its text.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            ushort[] dateval = crawler.ReadFromDevice<ushort>(ParaId);
            if (dateval != null && dateval.Length >= 3)
                this.RawValue = dateval[2].ToString("00") + "." + dateval[1].ToString("00") + "." + dateval[0].ToString();
        }

        public override void WriteToDevice(Device dev)
        {
            Parameter clock = dev.Parameters[ParaId];
            clock.WriteToDevice<ushort>((ushort)SelectedDate.Year, 0);
            clock.WriteToDevice<ushort>((ushort)SelectedDate.Month, 1);
            clock.WriteToDevice<ushort>((ushort)SelectedDate.Day, 2);
        }
    }
}
