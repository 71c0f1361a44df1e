/*
 * An IP address held by the device as four bytes at the sub-indices 0 to 3 of ParaId.
 * ReadFromDevice shows them dotted; the editor works on SelectedIp, which starts as the shown
 * address, and OK writes its four parts.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;
using KLboxInbetriebnahme.Steuerelemente.Picker;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterIpAdr : EditableParameterBase
    {
        private KwlIpAdr _selectedIp;

        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        /// <summary>
        /// Parsed from the shown address on first use; parts that do not parse count as 0.
        /// </summary>
        [XmlIgnore]
        public KwlIpAdr SelectedIp
        {
            get
            {
                if (_selectedIp == null)
                {
                    int[] part = new int[4];
                    string[] text = (this.RawValue ?? "").Split('.');
                    for (int i = 0; i < part.Length && i < text.Length; i++)
                        int.TryParse(text[i], out part[i]);
                    _selectedIp = new KwlIpAdr(part[0], part[1], part[2], part[3]);
                }
                return _selectedIp;
            }
            set
            {
                _selectedIp = value;
                OnPropertyChanged("SelectedIp");
            }
        }

        /// <summary>
        /// RawValue is set on the calling thread; with fewer than four bytes it keeps its text.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            byte[] ip = crawler.ReadFromDevice<byte>(ParaId);
            if (ip != null && ip.Length >= 4)
                this.RawValue = new KwlIpAdr(ip[0], ip[1], ip[2], ip[3]).ToString();
        }

        public override void WriteToDevice(Device dev)
        {
            Parameter para = dev.Parameters[ParaId];
            para.WriteToDevice<byte>((byte)SelectedIp.IpAdr1, 0);
            para.WriteToDevice<byte>((byte)SelectedIp.IpAdr2, 1);
            para.WriteToDevice<byte>((byte)SelectedIp.IpAdr3, 2);
            para.WriteToDevice<byte>((byte)SelectedIp.IpAdr4, 3);
        }
    }
}
