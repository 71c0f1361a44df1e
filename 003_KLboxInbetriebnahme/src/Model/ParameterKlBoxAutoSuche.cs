/*
 * The automatic search for wireless sensors. The box listens for telegrams while its search mode
 * is on and keeps the id of the last sensor it received; that sensor is then given a start
 * address and a name and saved into a free slot. ReadFromDevice follows search mode, last received
 * id and start address; WriteToDevice sends what ParameterCommand names:
 *   SwitchSearchMode      search mode on or off (981)
 *   DropLastReceivedData  forgets the last received sensor (982 = 0)
 *   SubmitStartAddr       InputValue as start address (983)
 *   SubmitSensorName      the key of SelectedSensorValue as name (984)
 *   SaveDeviceData        saves the received sensor (985 = 1)
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterKlBoxAutoSuche : EditableParameterBase
    {
        // ParameterIDs der Suche
        private const ushort ParaIdSuchmodus = 981;
        private const ushort ParaIdLetzteGeraeteId = 982;
        private const ushort ParaIdStartAdresse = 983;
        private const ushort ParaIdSensorName = 984;
        private const ushort ParaIdSpeichern = 985;

        private string _inputValue;
        private string _startAddrString;
        private uint _lastReceivedId;

        public override string Name { get; set; }

        /// <summary>
        /// The search mode: "ein" while the box searches, else "aus".
        /// </summary>
        public override string Value
        {
            get { return this.RawValue == "0" ? "aus" : "ein"; }
        }

        /// <summary>
        /// Names the sensor name codes, as in ReadOnlyParameterEnOceanDeviceStatus.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed { get; set; }

        [XmlIgnore]
        public ParameterValueState SelectedSensorValue { get; set; }

        [XmlIgnore]
        public string ParameterCommand { get; set; }

        /// <summary>
        /// The text typed on the search screens; Edit seeds it with the start address.
        /// </summary>
        [XmlIgnore]
        public string InputValue
        {
            get { return _inputValue; }
            set
            {
                _inputValue = value;
                OnPropertyChanged("InputValue");
            }
        }

        [XmlIgnore]
        public string StartAddrString
        {
            get { return _startAddrString; }
            set
            {
                if (_startAddrString != value)
                {
                    _startAddrString = value;
                    OnPropertyChanged("StartAddrString");
                }
            }
        }

        /// <summary>
        /// Eight hex digits; "00000000" while no sensor was received.
        /// </summary>
        public string LastReceivedIdString
        {
            get { return _lastReceivedId.ToString("X8"); }
        }

        /// <summary>
        /// "IsLocalOkButtonVisible": false only while InputValue holds text that is no address
        /// (0 to 255).
        /// </summary>
        public override object GetProperty(string Property)
        {
            switch (Property)
            {
                case "IsLocalOkButtonVisible":
                    byte addr;
                    return InputValue == null || byte.TryParse(InputValue, out addr);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Typed values are set on the calling thread, as in ReadOnlyParameterEnOceanDeviceStatus.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            if (!dev.ParameterExists(ParaIdSuchmodus))
                return;

            this.RawValue = crawler.ReadFromDevice<byte>(ParaIdSuchmodus, 0).ToString();

            uint lastId = crawler.ReadFromDevice<uint>(ParaIdLetzteGeraeteId, 0);
            if (_lastReceivedId != lastId)
            {
                _lastReceivedId = lastId;
                OnPropertyChanged("LastReceivedIdString");
            }
            StartAddrString = crawler.ReadFromDevice<byte>(ParaIdStartAdresse, 0).ToString();
        }

        public override void WriteToDevice(Device dev)
        {
            byte val;
            switch (ParameterCommand)
            {
                case "SwitchSearchMode":
                    byte mode = dev.Parameters[ParaIdSuchmodus].ReadFromDevice<byte>(0);
                    dev.Parameters[ParaIdSuchmodus].WriteToDevice<byte>((byte)(mode == 0 ? 1 : 0), 0);
                    break;

                case "DropLastReceivedData":
                    dev.Parameters[ParaIdLetzteGeraeteId].WriteToDevice<uint>(0, 0);
                    break;

                case "SubmitStartAddr":
                    if (byte.TryParse(InputValue, out val))
                    {
                        dev.Parameters[ParaIdStartAdresse].WriteToDevice<byte>(val, 0);
                        StartAddrString = InputValue;
                    }
                    break;

                case "SubmitSensorName":
                    if (SelectedSensorValue != null && byte.TryParse(SelectedSensorValue.Key, out val))
                        dev.Parameters[ParaIdSensorName].WriteToDevice<byte>(val, 0);
                    break;

                case "SaveDeviceData":
                    dev.Parameters[ParaIdSpeichern].WriteToDevice<byte>(1, 0);
                    break;

                default:
                    break;
            }
        }
    }
}
