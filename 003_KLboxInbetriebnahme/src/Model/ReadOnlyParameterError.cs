/*
 * Shows the device's current error. ReadFromDevice reads the error number, sub-number, time stamp
 * and pending flag from four separate parameters. It packs the first three into a
 * "number|sub|stamp" RawValue and sets IsPending. The Name getter splits that text and looks up
 * the number pair in ErrorList to get the error text, falling back to UnknownErrorString. Value is
 * always empty, so Name carries what is shown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

using System.Windows;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterError : ReadOnlyParameterBase
    {
        //  Fields
        protected bool _isPending;
        
        //properties
        public List<ErrorDefinition> ErrorList { get; set; }

        //  Properties
        public ushort ErrorStackParaId { get; set; }                        // ParameterId to query the actual pending error
        public ushort ErrorStackSubId { get; set; }                         // SubId to query the actual pending error
        public ushort ErrorStackDT { get; set; }                            // ParameterID to the time stamp of the actual error (UINT32)
        public ushort ErrorStackPending { get; set; }                       // ParameterID to the actual state of the error, is it pending or not.
        /// <summary>
        /// Returned by Name whenever RawValue holds a number pair that has no entry in ErrorList.
        /// </summary>
        public string UnknownErrorString { get; set; }



        /// <summary>
        /// Unlike the EnOcean properties, this setter raises a change notification on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public bool IsPending
        {
            get
            {
                return _isPending;
            }
            set
            {
                _isPending = value;
                OnPropertyChanged("IsPending");
            }
        }

        public string IsPendingIconPath { get; set; }
        public string IsNotPendingIconPath { get; set; }
        

        // Über dieses Objekt soll man nicht bearbeiten und nix soll auch gezeichnet werden.
        public override string Value
        {
            get
            {
                return "";
            }
        }

        //  Name ist das Hauptattribute dieser ReadOnly-Variablen
        public override string Name
        {
            get
            {
                string[] ss = (RawValue ?? "").Split('|');

                if (ss != null)
                {
                    // Missing or non-numeric parts parse as 0; for example "12|3|0" looks up
                    // ErrorId 12 with ErrorSubId 3.
                    ushort number;
                    ushort.TryParse(ss[0],out number);
                    ushort desc;
                    ushort.TryParse(ss.Length > 1 ? ss[1] : null,out desc);
                    uint dt;
                    uint.TryParse(ss.Length > 2 ? ss[2] : null,out dt);
                    
                    // ErrorId and ErrorSubId are bytes, so a number or sub-number above 255 read
                    // from the device never matches and ends in UnknownErrorString. The first
                    // entry matching both wins.
                    foreach (ErrorDefinition e in ErrorList)
                    {
                        // lets compare the id's 
                        if (e.ErrorId == number && e.ErrorSubId == desc)
                        {
                            return e.ErrorText;
                        }
                    }
                }
                return UnknownErrorString;
            }
            // The setter discards its value, so Name is always recomputed from RawValue and
            // ErrorList.
            set
            {

            }
        }



        /// <summary>
        /// Create a report time string from rawvalue (uint32)
        /// </summary>
        /// <param name="DT"></param>
        /// <returns></returns>
        private string GetErrorDTString(uint DT)
        {
            uint sec;
            uint hh;
            uint dd;
            uint mm;
            uint year;

            sec = ((DT >> 16) & 0x3F);
            hh = ((DT >> 16) >> 6) & 0x1F;
            year = (DT & 0x7F) + 2000;
            mm = (DT >> 7) & 0xF;
            dd = (DT >> 11) & 0x1F;

            if(sec == 0 && hh == 0 && dd == 0 && mm == 0)
                return "";

            string devDate = string.Format("{0:00.}",dd) + "." 
                        + string.Format("{0:00.}",mm) + "." 
                        + string.Format("{0:0000.}",year)
                        + "    ";

            return devDate + string.Format("{0:00.}",hh) + ":" + string.Format("{0:00.}",sec) + " Uhr";
        }

        //  Funktionen
        public override void ReadFromDevice(TALTEDEX.Interface.Device dev, ParameterCrawler crawler)
        {
            // Each value stays 0 when its parameter does not exist, so an absent error reads as
            // "0|0|0". All four reads use this parameter's SubId with their own parameter ids.
            ushort description = 0;
            uint devDT = 0;
            ushort PendingFlag = 0;
            ushort errorNummber = 0;
            string errorRawValue;

            if(dev.ParameterExists(ErrorStackParaId))
                errorNummber= crawler.ReadFromDevice<ushort>(ErrorStackParaId, SubId);

            if(dev.ParameterExists(ErrorStackSubId))
                description= crawler.ReadFromDevice<ushort>(ErrorStackSubId, SubId);

            if(dev.ParameterExists(ErrorStackDT))
                devDT= crawler.ReadFromDevice<uint>(ErrorStackDT, SubId);

            if(dev.ParameterExists(ErrorStackPending))
                PendingFlag= crawler.ReadFromDevice<ushort>(ErrorStackPending, SubId);

            
            // Example: error 12 with sub-number 3 and stamp 0 becomes "12|3|0", which is the
            // format the Name getter splits on '|'.
            errorRawValue = errorNummber.ToString() + "|" + description.ToString() + "|" + devDT.ToString();            
            WriteToRawValue(errorRawValue);

            // Any non-zero flag counts as pending. IsPending is set on the calling thread after
            // the dispatcher write, not through the dispatcher.
            if (PendingFlag != 0)
                IsPending = true;
            else
                IsPending = false;
        }


        /// <summary>
        /// Skipped without a WPF Application, and exceptions from Invoke are swallowed. The Name
        /// assignment reaches the empty setter, so only the RawValue write takes effect.
        /// </summary>
        private void WriteToRawValue(string val)
        {
            if (System.Windows.Application.Current != null)
            {
                try { 
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.RawValue = val));
                    System.Windows.Application.Current.Dispatcher.Invoke(new System.Func<string>(() => this.Name = val));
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
