/*
 * The weekly ventilation schedule. The device holds it as bytes at ParaId: for each of the two
 * seasons (0 winter, 1 summer), seven days (0 Montag) and four segments the start time, the end
 * time (15-minute units, 96 = 24:00) and the ventilation step, in that order; the byte of a field
 * is at ((season * 7 + day) * 4 + segment) * 3 + field. ReadFromDevice fills Zeitprogramm from it.
 * ZeitprogrammAktuellerTag is the program of the first day chosen in AuswahlTageBoolean. OK on the
 * plot writes the edited day of StoreZp to each of its chosen days.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterScheduleEdit : EditableParameterBase
    {
        protected const int FelderProTag = 4 * 3;

        /// <summary>
        /// Not serialized, so every entry starts in day selection. The view model steps it on its
        /// working copy.
        /// </summary>
        [XmlIgnore]
        public ZpViewState_e ViewState;

        /// <summary>
        /// Made once and changed in place, so the copies the view model makes share them.
        /// </summary>
        [XmlIgnore]
        public Zeitprogramm Zeitprogramm { get; set; }
        [XmlIgnore]
        public ZeitprogrammAuswahlTage AuswahlTageBoolean { get; set; }
        [XmlIgnore]
        public ZeitprogrammEdit StoreZp { get; set; }

        /// <summary>
        /// The points of the plot: hour of the day and ventilation step at the start and the end
        /// of each segment.
        /// </summary>
        [XmlIgnore]
        public ObservableCollection<MultiDataValue> GraphData { get; set; }

        public override string Name { get; set; }

        public override string Value
        {
            get { return ""; }
        }

        /// <summary>
        /// Montag when no day is chosen.
        /// </summary>
        [XmlIgnore]
        public ZeitprogrammTag ZeitprogrammAktuellerTag
        {
            get
            {
                int tag = Math.Max(AuswahlTageBoolean.ErsterTag, 0);
                return Zeitprogramm.Jahreszeit[Jahreszeit(AuswahlTageBoolean)].Tag[tag];
            }
        }

        public ParameterScheduleEdit()
            : base()
        {
            Zeitprogramm = new Zeitprogramm();
            AuswahlTageBoolean = new ZeitprogrammAuswahlTage();
            AuswahlTageBoolean.PropertyChanged += AuswahlTageBoolean_PropertyChanged;
            GraphData = new ObservableCollection<MultiDataValue>();
        }

        private void AuswahlTageBoolean_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("ZeitprogrammAktuellerTag");
        }

        public void ClearSelection()
        {
            AuswahlTageBoolean.Clear();
        }

        public void CreateGraphDataFromSchedule(ZeitprogrammTag tag)
        {
            GraphData.Clear();
            foreach (ZeitProgrammSegment seg in tag.Segment)
            {
                if (seg.EndZeit <= seg.StartZeit)
                    continue;
                GraphData.Add(new MultiDataValue() { IndependentValue = seg.StartZeit / 4.0, DependentValue = (int)seg.Luftstufe });
                GraphData.Add(new MultiDataValue() { IndependentValue = seg.EndZeit / 4.0, DependentValue = (int)seg.Luftstufe });
            }
        }

        /// <summary>
        /// Fills the days in place on the calling thread; a device without the parameter, or with
        /// fewer bytes than the two seasons need, leaves them as they are.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            byte[] data = crawler.ReadFromDevice<byte>(ParaId);
            if (data == null || data.Length < 2 * 7 * FelderProTag)
                return;

            for (int jahreszeit = 0; jahreszeit < 2; jahreszeit++)
            {
                for (int tag = 0; tag < 7; tag++)
                {
                    ZeitprogrammTag zpTag = Zeitprogramm.Jahreszeit[jahreszeit].Tag[tag];
                    int index = (jahreszeit * 7 + tag) * FelderProTag;
                    for (int seg = 0; seg < 4; seg++, index += 3)
                    {
                        if (zpTag.Segment[seg].StartZeit != data[index])
                            zpTag.Segment[seg].StartZeit = data[index];
                        if (zpTag.Segment[seg].EndZeit != data[index + 1])
                            zpTag.Segment[seg].EndZeit = data[index + 1];
                        if (zpTag.Segment[seg].Luftstufe != data[index + 2])
                            zpTag.Segment[seg].Luftstufe = data[index + 2];
                    }
                }
            }
        }

        public override void WriteToDevice(Device dev)
        {
            if (StoreZp != null)
                SchreibeTage(dev, StoreZp.Tag, StoreZp.AuswahlTage);
        }

        /// <summary>
        /// Writes the program of tag to every day chosen in tage, in the season of tage, and keeps
        /// it in Zeitprogramm.
        /// </summary>
        protected void SchreibeTage(Device dev, ZeitprogrammTag tag, ZeitprogrammAuswahlTage tage)
        {
            Parameter para = dev.Parameters[ParaId];
            int jahreszeit = Jahreszeit(tage);
            for (int day = 0; day < 7; day++)
            {
                if (!tage[day])
                    continue;

                ZeitprogrammTag zpTag = Zeitprogramm.Jahreszeit[jahreszeit].Tag[day];
                ushort index = (ushort)((jahreszeit * 7 + day) * FelderProTag);
                for (int seg = 0; seg < 4; seg++)
                {
                    para.WriteToDevice<byte>(tag.Segment[seg].StartZeit, index++);
                    para.WriteToDevice<byte>(tag.Segment[seg].EndZeit, index++);
                    para.WriteToDevice<byte>(tag.Segment[seg].Luftstufe, index++);
                    zpTag.Segment[seg].StartZeit = tag.Segment[seg].StartZeit;
                    zpTag.Segment[seg].EndZeit = tag.Segment[seg].EndZeit;
                    zpTag.Segment[seg].Luftstufe = tag.Segment[seg].Luftstufe;
                }
            }
        }

        private static int Jahreszeit(ZeitprogrammAuswahlTage tage)
        {
            return tage.Sommer ? 1 : 0;
        }
    }
}
