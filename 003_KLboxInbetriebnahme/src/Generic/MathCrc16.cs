/*
 * Computes the 16-bit checksum used for serial numbers by feeding bytes, one at a time, through a
 * right-shifting bit loop with a fixed reversed polynomial.
 */
using System;

namespace KLboxInbetriebnahme.Generic
{
    class MathCrc16
    {
        // Constants
        private const UInt16 CRC16POLYREV = 0x8048;	    // CCITT x16 + x12 + x5 + x0

        /// <summary>
        /// Eine Zahl wird den CRC hinzugefügt
        /// </summary>
        /// <param name="crc"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static UInt16 Add(UInt16 crc, UInt16 data)
        {
            // We shift data and CRC to right, CRCPOLY should be reversed for right shift
            for (UInt16 i = 0; i <= 16; i++)
            {
                // Each pass compares the lowest bits of data and crc. When they differ, crc is
                // shifted right and XORed with the polynomial; otherwise it is only shifted. Data
                // shifts too, so its next bit comes up.
                UInt16 bd = (UInt16)(data & 0x1);
                UInt16 bc = (UInt16)(crc & 0x1);

                if (bc != bd)
                    crc = (UInt16)((crc >> 1) ^ CRC16POLYREV);
                else
                    crc >>= 1;

                data >>= 1;
            }
            return crc;
        }

        // Return Calculated CRC for given Buffer with given length
        public static ushort Calc(ushort StartValue, byte[] Adr, uint length)
        {
	        ushort Data;
	        UInt32 i;
	        // Folds Adr[0] through Adr[length-1] into StartValue in order. A length of 0 returns
	        // StartValue, and a length beyond the array throws IndexOutOfRangeException.
	        for (i = 0 ; i < length ;i ++)
	        {
                Data = Adr[i];
		        StartValue = Add(StartValue, Data);
	        }
	         return StartValue;
        }
    }
}
