/*
 * Entry of an access code. The code typed in (Code) is compared with the configured ServiceCode
 * and OemCode; Model.WriteParameterToDevice takes IsServiceModeEnabled and IsOemModeEnabled from
 * it, and the ServiceMode and OemMode dependencies then show or hide the menus. The OEM code
 * unlocks the service menus as well. Any other code returns to the user level. Nothing is read from
 * or written to the device.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterCodeInput : EditableParameterBase
    {
        private string _code;

        public string ServiceCode { get; set; }
        public string OemCode { get; set; }

        public override string Name { get; set; }

        public override string Value
        {
            get { return ""; }
        }

        [XmlIgnore]
        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                OnPropertyChanged("Code");
            }
        }

        public bool IsOemModeEnabled
        {
            get { return !String.IsNullOrEmpty(Code) && Code == OemCode; }
        }

        public bool IsServiceModeEnabled
        {
            get { return IsOemModeEnabled || (!String.IsNullOrEmpty(Code) && Code == ServiceCode); }
        }

        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
        }

        public override void WriteToDevice(Device dev)
        {
        }
    }
}
