/*
 * Shows the state of one paired wireless sensor, the slot given by SubId. ReadFromDevice refreshes
 * the per-slot device parameters 987 to 995 and copies the device id, the EEP bytes, the name
 * code, the measurement types and values, and the status into properties. Each setter notifies
 * both the raw property and its derived display string. A summary of the sensor types and an id
 * label, both chosen by Identifier, are then handed to RawValue and Name through the WPF
 * dispatcher. Every typed read is preceded by a refresh call on the same device parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;
using System.Globalization;


// Dieser Readonly-Parameter erwartet beim ReadFromDevice einen Subindex der dem Index des ActEnOceanDevice-Parameters entspericht.
// Nicht wie sonst üblich wird die ParameterID verwendet
namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterEnOceanDeviceStatus : ReadOnlyParameterVirtual
    {

        //  Variablen
        private byte _sensorName;
        private uint _deviceId;
        private byte _eepRORG;
        private byte _eepFUNC;
        private byte _eepTYP;

        private byte _measurement1Type;
        private byte _measurement2Type;

        private float _measurement1Value;
        private float _measurement2Value;

        private byte _deviceStatus;



        public ParameterValueState SelectedSensorValue { get; set; }

        /// <summary>
        /// Als Kriterium um den Namen des Sensor aus dem Parameter zu ermitteln.
        /// 
        /// Dies ist die Liste der Sensoren,
        /// erkundet werden soll mit wem welchem Sensor sie es zu tun haben.
        /// </summary>
        public List<ParameterValueState> SensorTypesListed { get; set; }


        /// <summary>
        /// Der Anteil der als Select-Wert vom SensorTypesListed verwendet werden soll.
        /// </summary>
        public byte SensorName
        {
            get 
            {
                return _sensorName;
            }
            // Notifies only on a real change, and also notifies SensorNameString so a bound label
            // reruns the lookup. Replacing SensorTypesListed raises no notification at all.
            set
            {
                if (_sensorName != value)
                {
                    _sensorName = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("SensorName");
                    OnPropertyChanged("SensorNameString");
                }
            }
        }

        /// <summary>
        /// Finds the entry whose Key parses to SensorName. A non-numeric Key counts as 0 and so
        /// matches name code 0. Returns "-" when nothing matches.
        /// </summary>
        public string SensorNameString
        {
            get
            {
                foreach (ParameterValueState ss in SensorTypesListed)
                {
                    int val=0;
                    int.TryParse(ss.Key,out val);
                    if (SensorName == val)
                        return ss.Value;
                }
                return "-";
            }
        }

        /// <summary>
        /// Eight uppercase hex digits, zero padded; for example 0x1A2B gives "00001A2B".
        /// </summary>
        public string DeviceIdString
        {
            get
            {
                return DeviceId.ToString("X8");
            }
        }

        /// <summary>
        /// Private, yet its setter still raises notifications for DeviceId and DeviceIdString, so
        /// bindings can use DeviceIdString.
        /// </summary>
        private uint DeviceId
        {
            get
            {
                return _deviceId;
            }
            set
            {
                // Every setter in this class follows the same pattern: compare, store, then notify
                // the property and its display string. Assigning an equal value raises nothing.
                if (_deviceId != value)
                {
                    _deviceId = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("DeviceId");
                    OnPropertyChanged("DeviceIdString");
                    
                }
            }
        }

        public byte eepRORG
        {
            get
            {
                return _eepRORG;
            }
            // Each of the three EEP setters also notifies EEPstring, because EEPstring joins all
            // three bytes.
            set
            {
                if (_eepRORG != value)
                {
                    _eepRORG = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("eepRORG");
                    OnPropertyChanged("EEPstring");
                    
                }
            }
        }

        public byte eepFUNC
        {
            get
            {
                return _eepFUNC;
            }
            set
            {
                if (_eepFUNC != value)
                {
                    _eepFUNC = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("eepFUNC");
                    OnPropertyChanged("EEPstring");
                    
                }
            }
        }

        public byte eepTYP
        {
            get
            {
                return _eepTYP;
            }
            set
            {
                if (_eepTYP != value)
                {
                    _eepTYP = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("eepTYP");
                    OnPropertyChanged("EEPstring");
                    
                }
            }
        }


        /// <summary>
        /// Two uppercase hex digits per byte, separated by four spaces; for example bytes 0xA5,
        /// 0x02 and 0x05 give "A5    02    05".
        /// </summary>
        public string EEPstring
        {
            get
            {
                return (eepRORG.ToString("X2") + "    " + eepFUNC.ToString("X2") + "    " + eepTYP.ToString("X2"));
            }
        }

        public byte Measurement1Type
        {
            get
            {
                return _measurement1Type;
            }
            set
            {
                if (_measurement1Type != value)
                {
                    _measurement1Type = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("Measurement1Type");
                    OnPropertyChanged("Measurement1String");
                    
                }
            }
        }

        /// <summary>
        /// Labels for the low nibble of the type byte; codes 7 to 15 give an empty string. Code 1
        /// reads as a T.-code here but as a duration in Measurement2String.
        /// </summary>
        public string Measurement1String
        {
            get
            {
                switch (Measurement1Type)
                {
                    case 0:
                        return "Kein Messwert";

                    case 1:
                        return "Taster [T.-code]";

                    case 2:
                        return "Temperatur [°C]";

                    case 3:
                        return "Feuchtigkeit [%]";

                    case 4:
                        return "CO2 [ppm]";

                    case 5:
                        return "VOC [ppm]";

                    case 6:
                        return "VOC ID";
                                                   
                    default:
                        return "";
                }
            }
        }
        
        public byte Measurement2Type
        {
            get
            {
                return _measurement2Type;
            }
            set
            {
                if (_measurement2Type != value)
                {
                    _measurement2Type = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("Measurement2Type");
                    OnPropertyChanged("Measurement2String");
                    
                }
            }
        }

        /// <summary>
        /// Same table as Measurement1String except for code 1; it labels the high nibble of the
        /// type byte.
        /// </summary>
        public string Measurement2String
        {
            get
            {
                switch (this.Measurement2Type)
                {
                    case 0:
                        return "Kein Messwert";

                    case 1:
                        return "Taster [Dauer]";

                    case 2:
                        return "Temperatur [°C]";

                    case 3:
                        return "Feuchtigkeit [%]";

                    case 4:
                        return "CO2 [ppm]";

                    case 5:
                        return "VOC [ppm]";

                    case 6:
                        return "VOC ID";

                    default:
                        return "";
                }
            }
        }
        
        public float Measurement1Value
        {
            get
            {
                return _measurement1Value;
            }
            set
            {
                // The float comparison is exact, so any differing reading, however small, raises
                // notifications.
                if (_measurement1Value != value)
                {
                    _measurement1Value = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("Measurement1Value");
                    OnPropertyChanged("Measurement1ValueString");
                    
                }
            }
        }

        public string Measurement1ValueString
        {
            get
            {
                // One decimal place using the current culture's separator; for example 21.46 gives
                // "21.5" under a culture that uses a point.
                return string.Format("{0:0.0}",Measurement1Value);
            }
        }
        
        public float Measurement2Value
        {
            get
            {
                return _measurement2Value;
            }
            set
            {
                if (_measurement2Value != value)
                {
                    _measurement2Value = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("Measurement2Value");
                    OnPropertyChanged("Measurement2ValueString");
                    
                }
            }
        }

        public string Measurement2ValueString
        {
            get
            {
                return string.Format("{0:0.0}", Measurement2Value);
            }
        }
        
        public byte DeviceStatus
        {
            get
            {
                return _deviceStatus;
            }
            set
            {
                if (_deviceStatus != value)
                {
                    _deviceStatus = value;

                    // Es folgen die wichtigen Benachrichtigungen
                    OnPropertyChanged("DeviceStatus");
                    OnPropertyChanged("DeviceStatusString");
                    
                }
            }
        }

        /// <summary>
        /// Any status code other than 0, 1 or 2 gives an empty string.
        /// </summary>
        public string DeviceStatusString
        {
            get
            {
                switch(this.DeviceStatus)
                {
                    case 0:
                        return "Gerät ohne Timeout";

                    case 1:
                        return "OK";

                    case 2:
                        return "inaktiv";

                    default:
                        return "";
                }
            }
        }

        

        

        // Die Hauptanseigeattribute (Value sollte man schon zum Anzeigen verwenden nicht den Raw)
        public override string Value
        {
            get
            {
                // Holds the type summary built by CreateActValueStringEnOcean, set through the
                // dispatcher in ReadFromDevice.
                return RawValue;
            }
        }

        /// <summary>
        /// Maps Identifier "ActEnOceanDev1" to "ActEnOceanDev8" onto slots 0 to 7; any other
        /// identifier yields FallbackValue. The slot here comes from Identifier, whereas
        /// ReadFromDevice reads the typed properties at SubId.
        /// </summary>
        private string CreateNameString(string Ident, Device dev)
        {

            switch (Ident)
            {
                case "ActEnOceanDev1":
                    return CreateActNameStringEnOcean(dev, 0);

                case "ActEnOceanDev2":
                    return CreateActNameStringEnOcean(dev, 1);

                case "ActEnOceanDev3":
                    return CreateActNameStringEnOcean(dev, 2);

                case "ActEnOceanDev4":
                    return CreateActNameStringEnOcean(dev, 3);

                case "ActEnOceanDev5":
                    return CreateActNameStringEnOcean(dev, 4);

                case "ActEnOceanDev6":
                    return CreateActNameStringEnOcean(dev, 5);

                case "ActEnOceanDev7":
                    return CreateActNameStringEnOcean(dev, 6);

                case "ActEnOceanDev8":
                    return CreateActNameStringEnOcean(dev, 7);

                default:
                    return FallbackValue;
            }
        }

        /// <summary>
        /// Example: a count of "2" with slot id text "0001A2B3" gives "Geräte-ID: 0001A2B3". A zero
        /// id, or a count that is 0 or unparseable, yields FallbackValue.
        /// </summary>
        private string CreateActNameStringEnOcean(Device dev, ushort SubId)
        {
            // ParameterID 980 ist die Anzahl aller ENOCEAN devcices
            dev.Parameters[980].ReadFromDevice();
            // The count is always read at sub-index 0, whatever the slot; unparseable text is
            // treated as 0.
            string anzahl = dev.Parameters[980].RawValue(0, false);
            ushort valAnzahl = 0;
            ushort.TryParse(anzahl, out valAnzahl);
            
            if(valAnzahl>0)
            {
                // ParameterID 987 ist die Geraete-ID des EnOcean-Device
                dev.Parameters[987].ReadFromDevice();
                string ret = dev.Parameters[987].RawValue(SubId, false);
                // The id text is parsed as hexadecimal only to test it for zero; the unparsed text
                // is what gets shown.
                uint id = Convert.ToUInt32(ret, 16);
                if (id != 0)
                {
                    return string.Format("Geräte-ID: {0}", ret);
                }
            }
            return FallbackValue;
        }

        /// <summary>
        /// Same identifier-to-slot mapping as CreateNameString, except that an unknown identifier
        /// gives an empty string.
        /// </summary>
        private string CreateValueString(string Ident, Device dev)
        {
            switch (Ident)
            {
                case "ActEnOceanDev1":
                    return CreateActValueStringEnOcean(dev, 0);

                case "ActEnOceanDev2":
                    return CreateActValueStringEnOcean(dev, 1);

                case "ActEnOceanDev3":
                    return CreateActValueStringEnOcean(dev, 2);

                case "ActEnOceanDev4":
                    return CreateActValueStringEnOcean(dev, 3);

                case "ActEnOceanDev5":
                    return CreateActValueStringEnOcean(dev, 4);

                case "ActEnOceanDev6":
                    return CreateActValueStringEnOcean(dev, 5);

                case "ActEnOceanDev7":
                    return CreateActValueStringEnOcean(dev, 6);

                case "ActEnOceanDev8":
                    return CreateActValueStringEnOcean(dev, 7);

                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds "Typ:" followed by labels for the two nibbles of the slot's type byte. The low
        /// nibble's label is appended directly and the high nibble's after four spaces. With a
        /// sensor count of 0 the result is just "Typ:".
        /// </summary>
        private string CreateActValueStringEnOcean(Device dev, ushort SubId)
        {
            dev.Parameters[980].ReadFromDevice();
            string anzahl = dev.Parameters[980].RawValue(0, false);
            ushort valAnzahl=0;
            ushort.TryParse(anzahl, out valAnzahl);

            string retVal="Typ:";

            if (valAnzahl > 0)
            {
                dev.Parameters[995].ReadFromDevice();
                dev.Parameters[993].ReadFromDevice();
                dev.Parameters[994].ReadFromDevice();
                string types = dev.Parameters[995].RawValue(SubId, false);

                byte valType=0;
                // The type text is parsed as hex as in ReadFromDevice; unparseable text leaves
                // valType at 0, so the result is just "Typ:".
                byte.TryParse(types,System.Globalization.NumberStyles.HexNumber,null, out valType);

                // Example: type text "32" gives byte 0x32, so measurementType1 is 2 and
                // measurementType2 is 3. This is the same split that ReadFromDevice uses for
                // Measurement1Type and Measurement2Type.
                uint measurementType1 = (uint) (valType & 0xF);
                uint measurementType2 = (uint) ((valType >> 4) & 0xF);

                // Either nibble at 7 or above gives an empty summary instead of a partial one; for
                // example type text "7" has low nibble 7 and returns "".
                if (measurementType1 >= 7)
                    return "";

                if (measurementType2 >= 7)
                    return "";

                // switch for Measurement type 1
                switch ((EnOceanDeviceType_e)measurementType1)
                {
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_CO2:
                        retVal = string.Format("{0}{1}", retVal, "CO2");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_RF:
                        retVal = string.Format("{0}{1}", retVal, "RF");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_VOC:
                        retVal = string.Format("{0}{1}", retVal, "VOC");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TASTER:
                        retVal = string.Format("{0}{1}", retVal, "Taster");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TEMPERATUR:
                        retVal = string.Format("{0}{1}", retVal, "T");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN0:
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN6:
                    default:
                        break;
                }

                // switch for Measurement type 2
                switch ((EnOceanDeviceType_e)measurementType2)
                {
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_CO2:
                        retVal = string.Format("{0}    {1}", retVal, "CO2");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_RF:
                        retVal = string.Format("{0}    {1}", retVal, "RF");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_VOC:
                        retVal = string.Format("{0}    {1}", retVal, "VOC");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TASTER:
                        retVal = string.Format("{0}    {1}", retVal, "Taster");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_TEMPERATUR:
                        retVal = string.Format("{0}    {1}", retVal, "T");
                        break;

                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN0:
                    case EnOceanDeviceType_e.ENOCEAN_DEVICE_UNKNOWN6:
                    default:
                        break;
                }

            }
            return retVal;
        }

        /// <summary>
        /// this function reads values from the device and writes them to the parameter value
        /// </summary>
        /// <param name="dev"></param>
        public override void ReadFromDevice(TALTEDEX.Interface.Device dev, ParameterCrawler crawler)
        {
            // SubId selects the sensor slot in every per-slot parameter read below.
            dev.Parameters[987].ReadFromDevice();            
            DeviceId = dev.Parameters[987].ReadFromDevice<uint>(SubId);

            dev.Parameters[988].ReadFromDevice();
            dev.Parameters[989].ReadFromDevice();
            dev.Parameters[990].ReadFromDevice();

            // The three EEP bytes come from parameters 988, 989 and 990 at the same slot, and each
            // setter also refreshes EEPstring.
            eepRORG = dev.Parameters[988].ReadFromDevice<byte>(SubId);
            eepFUNC = dev.Parameters[989].ReadFromDevice<byte>(SubId);
            eepTYP = dev.Parameters[990].ReadFromDevice<byte>(SubId);


            dev.Parameters[991].ReadFromDevice();
            // The name code is turned into text later by SensorNameString through
            // SensorTypesListed.
            SensorName = dev.Parameters[991].ReadFromDevice<byte>(SubId);

            dev.Parameters[995].ReadFromDevice();
            // The type byte is taken as hex text; unparseable text leaves val at 0, so both
            // measurement types show "Kein Messwert".
            string st = dev.Parameters[995].RawValue(SubId, false);

            byte val;
            byte.TryParse(st,System.Globalization.NumberStyles.HexNumber,null, out val);
            
            Measurement1Type = (byte) ((val & 0xF));						    // lower part of Measurement Value
            Measurement2Type = (byte) ((val >> 4) & 0xF);						// higher part of Measurement Value

            dev.Parameters[993].ReadFromDevice();
            dev.Parameters[994].ReadFromDevice();

            // Raw float readings whose meaning depends on the matching measurement type; the
            // ValueString properties round them to one decimal.
            Measurement1Value = dev.Parameters[993].ReadFromDevice<float>(SubId);
            Measurement2Value = dev.Parameters[994].ReadFromDevice<float>(SubId);            

            dev.Parameters[992].ReadFromDevice();
            DeviceStatus = dev.Parameters[992].ReadFromDevice<byte>(SubId);

            // Both helpers perform further device reads of the sensor count and of slot
            // parameters, chosen by Identifier.
            string valueString = this.CreateValueString(Identifier, dev);
            string nameString = this.CreateNameString(Identifier, dev);

            // The typed properties above were set on the calling thread; only RawValue and Name
            // are marshalled to the dispatcher. Without a WPF Application both stay unchanged, and
            // exceptions from Invoke are ignored.
            if (System.Windows.Application.Current != null)
            {
                try
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.RawValue = valueString));
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.Name = nameString));
                }
                catch
                {
                    // this may throw a exception in special cases, it could happen, when you close the programm, 
                    // and the programm is still querying device values,
                    // so the application is already closed - lets ignore it 
                }
            }
        }
    }
}
