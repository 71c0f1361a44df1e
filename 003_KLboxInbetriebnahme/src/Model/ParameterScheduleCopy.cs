/*
 * Copies the schedule of one source day (AuswahlTageBoolean) onto the target days chosen in
 * AuswahlZielTageBoolean. OK on the target days writes the source day of StoreZp to each of
 * StoreZp.AuswahlTargetTage.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterScheduleCopy : ParameterScheduleEdit
    {
        [XmlIgnore]
        public ZeitprogrammAuswahlTage AuswahlZielTageBoolean { get; set; }

        public ParameterScheduleCopy()
            : base()
        {
            AuswahlZielTageBoolean = new ZeitprogrammAuswahlTage();
        }

        public override void WriteToDevice(Device dev)
        {
            if (StoreZp != null)
                SchreibeTage(dev, StoreZp.Tag, StoreZp.AuswahlTargetTage);
        }
    }
}
