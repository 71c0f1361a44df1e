/*
 * An IPv4 address as its four parts, the value of the IpPicker and of ParameterIpAdr. Two
 * addresses are equal when all four parts are, so the picker stores a new address only when a part
 * really changed. ToString gives the dotted form, e.g. 192.168.1.100.
 */
using System;

namespace KLboxInbetriebnahme.Steuerelemente.Picker
{
    public class KwlIpAdr
    {
        public int IpAdr1 { get; set; }
        public int IpAdr2 { get; set; }
        public int IpAdr3 { get; set; }
        public int IpAdr4 { get; set; }

        public KwlIpAdr(int ipAdr1, int ipAdr2, int ipAdr3, int ipAdr4)
        {
            IpAdr1 = ipAdr1;
            IpAdr2 = ipAdr2;
            IpAdr3 = ipAdr3;
            IpAdr4 = ipAdr4;
        }

        public override bool Equals(object obj)
        {
            KwlIpAdr ip = obj as KwlIpAdr;
            if (ip == null)
                return false;
            return IpAdr1 == ip.IpAdr1 && IpAdr2 == ip.IpAdr2 && IpAdr3 == ip.IpAdr3 && IpAdr4 == ip.IpAdr4;
        }

        public override int GetHashCode()
        {
            return (IpAdr1 << 24) ^ (IpAdr2 << 16) ^ (IpAdr3 << 8) ^ IpAdr4;
        }

        public static bool operator ==(KwlIpAdr a, KwlIpAdr b)
        {
            if (ReferenceEquals(a, null))
                return ReferenceEquals(b, null);
            return a.Equals(b);
        }

        public static bool operator !=(KwlIpAdr a, KwlIpAdr b)
        {
            return !(a == b);
        }

        public override string ToString()
        {
            return String.Format("{0}.{1}.{2}.{3}", IpAdr1, IpAdr2, IpAdr3, IpAdr4);
        }
    }
}
