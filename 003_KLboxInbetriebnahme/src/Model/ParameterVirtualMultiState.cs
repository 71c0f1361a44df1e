/*
 * A choice whose states are matched to RawValue by their exact Key, so keys need not be numbers.
 * The Identifier says where the value lives: "Anleitung" (added by Model.AddDokumentationParameter
 * for each manual) keeps the value in the app, and writing a state whose Key is a file path opens
 * that file; any other Identifier reads and writes the device value at ParaId and SubId. A RawValue
 * that matches no state shows FallbackValue.
 */
using System;
using System.Diagnostics;
using System.IO;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualMultiState : ParameterMultiState
    {
        public string FallbackValue;
        public string Identifier;

        public override string Value
        {
            get
            {
                ParameterValueState state = ActualState();
                if (state != null)
                    return state.Value;
                return FallbackValue;
            }
        }

        /// <summary>
        /// RawValue is set on the calling thread; a device value that is missing (null) keeps the
        /// previous one.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            switch (Identifier)
            {
                case "Anleitung":
                    break;

                default:
                    string val = crawler.RawValue(ParaId, SubId, false);
                    if (val != null)
                        this.RawValue = val;
                    break;
            }
        }

        public override void WriteToDevice(Device dev)
        {
            switch (Identifier)
            {
                case "Anleitung":
                    // "nein" has the empty key and opens nothing
                    if (!String.IsNullOrEmpty(RawValue) && File.Exists(RawValue))
                        Process.Start(RawValue);
                    break;

                default:
                    base.WriteToDevice(dev);
                    break;
            }
        }
    }
}
