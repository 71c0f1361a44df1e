/*
 * One paired wireless sensor, the slot given by SubId, as in ReadOnlyParameterEnOceanDeviceStatus.
 * Value shows the sensor's name, the name code of parameter 991 looked up in SensorTypesListed.
 * WriteToDevice sends what ParameterCommand names: SubmitSensorName writes the key of
 * SelectedSensorValue as the slot's name, DeleteDevice clears the slot's device id (987), which
 * frees the slot.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterEnOceanDeviceEdit : EditableParameterBase
    {
        // ParameterID 987 ist die Geraete-ID, 991 der Name des EnOcean-Device
        private const ushort ParaIdGeraeteId = 987;
        private const ushort ParaIdSensorName = 991;

        public override string Name { get; set; }

        /// <summary>
        /// "-" when no entry matches the name code; keys compare as numbers.
        /// </summary>
        public override string Value
        {
            get
            {
                int rawVal = 0;
                int.TryParse(this.RawValue, out rawVal);
                if (SensorTypesListed != null)
                {
                    foreach (ParameterValueState ss in SensorTypesListed)
                    {
                        int val = 0;
                        int.TryParse(ss.Key, out val);
                        if (rawVal == val)
                            return ss.Value;
                    }
                }
                return "-";
            }
        }

        public List<ParameterValueState> SensorTypesListed { get; set; }

        [XmlIgnore]
        public ParameterValueState SelectedSensorValue { get; set; }

        [XmlIgnore]
        public string ParameterCommand { get; set; }

        /// <summary>
        /// RawValue, the name code of the slot, is set on the calling thread.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = crawler.RawValue(ParaIdSensorName, SubId, false);
            if (val != null)
                this.RawValue = val;
        }

        public override void WriteToDevice(Device dev)
        {
            switch (ParameterCommand)
            {
                case "SubmitSensorName":
                    byte name;
                    if (SelectedSensorValue != null && byte.TryParse(SelectedSensorValue.Key, out name))
                        dev.Parameters[ParaIdSensorName].WriteToDevice<byte>(name, SubId);
                    break;

                case "DeleteDevice":
                    dev.Parameters[ParaIdGeraeteId].WriteToDevice<uint>(0, SubId);
                    break;

                default:
                    break;
            }
        }
    }
}
