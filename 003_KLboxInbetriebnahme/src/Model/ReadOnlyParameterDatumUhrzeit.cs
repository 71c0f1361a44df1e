/*
 * Shows the device clock as text. ReadFromDevice reads the whole ParaId as an array of ushort and
 * formats the first five entries as day.month.year, four spaces, then hour:minute. The result goes
 * into RawValue, which Value returns unchanged.
 */
using System;
using System.Linq;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;


namespace KLboxInbetriebnahme.Model
{   
    [Serializable]
    public class ReadOnlyParameterDatumUhrzeit : ReadOnlyParameterBase
    {

        public override string Name
        {
            get;
            set;
        }

        public override string Value
        {
            get
            {
                return RawValue;
            }
        }

        /// <summary>
        /// this function reads values from the device and writes them to the parameter value
        /// </summary>
        /// <param name="dev"></param>
        public override void ReadFromDevice(TALTEDEX.Interface.Device dev, ParameterCrawler crawler)
        {
            string devDate = "";
            
            if (dev != null)
            {

                // Index order used below: [0] year, [1] month, [2] day, [3] hour, [4] minute. For
                // example {1, 2, 3, 4, 5} gives "03.02.1    04:05", because the year is not zero
                // padded.
                ushort[] timeval = crawler.ReadFromDevice<ushort>(ParaId);

                if (timeval != null)
                {
                    // With a null result or fewer than five entries, RawValue keeps its previous
                    // text. RawValue is set directly on the calling thread, not through the
                    // dispatcher.
                    if (timeval.Length >= 5)
                    {
                        //  especial formating for time and date
                        devDate = timeval[2].ToString("00") + "." + timeval[1].ToString("00") + "." + timeval[0].ToString();
                        devDate += "    ";
                        devDate += timeval[3].ToString("00") + ":" + timeval[4].ToString("00");

                        RawValue = devDate;
                    }
                }
            }
        }
    }
}
