/*
 * Turns one bit-field word read from the device into the code of a single active notice.
 * ReadFromDevice reads the word, clears or merges some bits, and walks the bits from lowest to
 * highest. It writes to RawValue the code of the n-th recognized set bit, where Identifier chooses
 * n. The Value getter then translates that code into text through ParameterStates. Instances on
 * the same word with Identifier Hinweis1 to Hinweis5 therefore show the first to fifth notices in
 * bit order. The RawValue write goes through the WPF dispatcher, so bound controls are updated on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;
using System.Windows;


namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterHinweis :ReadOnlyParameterBase
    {
        public string FallbackValue;
        /// <summary>
        /// Selects the rank of the notice to show: "Hinweis1" to "Hinweis5" pick the first to fifth
        /// recognized set bit, and any other text, null included, behaves like "Hinweis1".
        /// </summary>
        public string Identifier;

        /// <summary>
        /// Translation table for Value; each Key is a numeric code held as text and is compared
        /// with RawValue after both are parsed as int.
        /// </summary>
        public List<ParameterValueState> ParameterStates { get; set; }

        public override string Name
        {
            get;
            set;
        }

        public override string Value
        {
            get
            {
                int rawVal;
                int intStateVal;
                // RawValue or a Key that is not an integer parses as 0, so an unparseable RawValue
                // matches the entry whose Key is "0". The first matching entry wins, and "-" is
                // returned when nothing matches or the list is empty.
                int.TryParse(RawValue,out rawVal);

                foreach (ParameterValueState ps in ParameterStates)
                {
                    int.TryParse(ps.Key, out intStateVal);
                    if (rawVal == intStateVal)
                    {
                        return ps.Value;
                    }
                }
                return "-";
            }
        }

        //  Function
        public override void ReadFromDevice(TALTEDEX.Interface.Device dev, ParameterCrawler crawler)
        {
            // Stays 0 when the parameter does not exist, which falls through the loop to code "0".
            uint rawValue = 0;            
            int bitToShow = 0;
            int currMessageCount = 0;

            if (dev.ParameterExists(ParaId))
                rawValue = crawler.ReadFromDevice<uint>(ParaId, SubId);

            // bitToShow is a zero-based rank among recognized set bits, not a bit position.
            switch(Identifier)
            {
                case "Hinweis1":
                    bitToShow = 0;
                    break;

                case "Hinweis2":
                    bitToShow = 1;
                    break;

                case "Hinweis3":
                    bitToShow = 2;
                    break;

                case "Hinweis4":
                    bitToShow = 3;
                    break;

                case "Hinweis5":
                    bitToShow = 4;
                    break;

                default:
                    bitToShow = 0;
                    break;
            }
            

            // When bit 0x800 is set, bit 0x20 is cleared, so it is neither shown nor counted
            // toward the rank.
            if ((rawValue & 0x00000800) == 0x00000800)
                rawValue &= 0xffffffdf;				// alarm clock error if run in test mode

            // Either battery bit, 0x80 or 0x100, is folded into 0x100 alone, so the two count as
            // one notice with code "4"; for example 0x180 becomes 0x100 and 0x080 becomes 0x100.
            if ((rawValue & 0x00000080) == 0x00000080 || (rawValue & 0x00000100) == 0x00000100)
			{
				rawValue &= 0xffffff7f;				// enocean is both battery low and battery empty
				rawValue &= 0xfffffeff;				// enocean is both battery low and battery empty
				rawValue |= 0x00000100;				// enocean is both battery low and battery empty
			}

			// Jetzt nach ID's priorisieren .
			for (int i = 0; i < 32; i++)
            {
                UInt32 bv = (UInt32)(rawValue & (1 << i));

                if (bv != 0) // Value is != 0
                {
                    // Only bits 0x20 to 0x20000 are recognized; lower and higher bits fall to the
                    // default case and are neither shown nor counted.
                    switch (bv)
                    {
                        
                        // Codes rise with the bit: 0x20 gives "2" and each higher bit gives one
                        // more, up to 0x20000 giving "13". A hit on the wanted rank writes the
                        // code and returns at once. Example: raw 0xA20 becomes 0xA00 after the
                        // 0x800 rule, making bit 0x200 rank 0 and bit 0x800 rank 1. Hinweis1 then
                        // writes "5", Hinweis2 writes "7", and Hinweis3 finds nothing and writes
                        // "0".
                        case 0x00000020:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("2");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00000040:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("3");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00000080:
                        case 0x00000100:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("4");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00000200:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("5");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00000400:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("6");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00000800:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("7");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00001000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("8");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00002000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("9");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00004000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("10");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00008000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("11");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00010000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("12");
                                return;
                            }
                            currMessageCount++;
                            break;

                        case 0x00020000:
                            if (currMessageCount == bitToShow)
                            {
                                WriteToRawValue("13");
                                return;
                            }
                            currMessageCount++;
                            break;

                        default:
                            break;
                    }
                }
			}

            // no message found, write 0 to raw value
            WriteToRawValue("0");
        }


        /// <summary>
        /// Sets RawValue and clears Name on the dispatcher thread. Without a running WPF
        /// Application nothing is written, and any exception from Invoke is swallowed, so in both
        /// cases RawValue keeps its previous code.
        /// </summary>
        private void WriteToRawValue(string val)
        {
            if (System.Windows.Application.Current != null)
            {
                try { 
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.RawValue = val));
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.Name = ""));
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
