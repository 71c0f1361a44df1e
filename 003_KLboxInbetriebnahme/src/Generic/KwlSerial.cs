/*
 * Splits a serial number of 17 to 20 characters into fixed fields and checks its trailing
 * checksum. The constructor does all the work; callers read IsSerialValid and, only when it is
 * true, rely on PartNumberFromSerial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace KLboxInbetriebnahme.Generic
{
    class KwlSerial
    {
        //
        //  Properties
        //

        public string Serial { get; set; }      // this is the complete serial    
        
        
        public string SerialPrefix;             // this is the first char of the serial
        
        /// <summary>
        /// Die Part Number is the Artikelnummer of the device (Bestell-Nummer)
        /// </summary>
        public string PartNumberFromSerial;     // this is the part Number found in the serial from SerialPrefix + 5chars

        public string ProduktionYear;           // this is the Year in the serial
        public string ProduktionWeek;           // this is the Week in the serial
        public string RandomSerialPart;         // this is the random part of the serial
        public string Checksum;                 // this is a Checksum of all chars in serial 0-15

        public bool IsSerialValid;              // if true serial valid, otherwise something in the serial is wrong.
        //
        //  Functions
        //
        /// <summary>
        /// try to get serial infos
        /// </summary>
        /// <param name="serial"></param>
        private void CreateSerialInfoFromSerial(string serial)
        {
            // Set to false first, so every early return leaves the serial invalid and the text
            // fields null.
            IsSerialValid = false;

            if (serial == null)
                return;

            // Sixteen characters of fields plus one to four checksum characters give the allowed
            // length of 17 to 20.
            if (serial.Length < 17)
                return;

            if (serial.Length > 20)
                return;
            
            string workingCopy = String.Copy(serial);
            
            // Layout: 1 prefix, 2 year, 2 week, 5 part number and 6 random characters, with the
            // rest as checksum. For example, a 20-character serial leaves 4 checksum characters.
            SerialPrefix = workingCopy.Substring(0, 1);
            workingCopy = workingCopy.Remove(0, 1);

            ProduktionYear = workingCopy.Substring(0, 2);
            workingCopy = workingCopy.Remove(0, 2);
            
            ProduktionWeek = workingCopy.Substring(0,2);
            workingCopy = workingCopy.Remove(0,2);

            PartNumberFromSerial = workingCopy.Substring(0,5);
            workingCopy = workingCopy.Remove(0,5);

            RandomSerialPart = workingCopy.Substring(0, 6);
            workingCopy = workingCopy.Remove(0, 6);

            Checksum = workingCopy;
            IsSerialValid = CheckSerialChecksum(Checksum, serial);
        }

        /// <summary>
        /// The CRC covers the first 16 characters as UTF-8 bytes, starting from 0. It is compared
        /// as uppercase hex with as many format digits as the checksum has characters.
        /// </summary>
        private bool CheckSerialChecksum(string crc, string serial)
        {
            // das Checksummentes String erstellen
            string sCrc16 = serial.Substring(0, 16);

            
            ushort u16Crc = 0;
            byte[] bData = System.Text.Encoding.UTF8.GetBytes(sCrc16);
            u16Crc = MathCrc16.Calc(u16Crc, bData, (uint)bData.Length);

            switch (crc.Length)
            {
                case 0:
                    return false;

                // The X format only sets a minimum digit count. A one-character checksum therefore
                // matches only CRCs below 0x10, and a two-character one only CRCs below 0x100. For
                // example, CRC 0x3F matches "3F" but never "F". Lowercase checksums never match.
                case 1:
                    if (u16Crc.ToString("X1") == crc)
                        return true;
                    else
                        return false;

                case 2:
                    if (u16Crc.ToString("X2") == crc)
                        return true;
                    else
                        return false;

                case 3:
                    if (u16Crc.ToString("X3") == crc)
                        return true;
                    else
                        return false;

                case 4:
                    if (u16Crc.ToString("X4") == crc)
                        return true;
                    else
                        return false;

                default:
                    break;
            }

            return false;
        }

        //
        //  Konstruktoren
        //
        
        /// <summary>
        /// normaler Konstruktor mit Seriennummer
        /// </summary>
        /// <param name="serial"></param>
        public KwlSerial(string serial)
        {
            CreateSerialInfoFromSerial(serial);
        }
    }
}
