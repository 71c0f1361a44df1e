/*
 * The working copy of the schedule screens: the day being edited (Tag), the days it is for
 * (AuswahlTage) and, when copying, the target days (AuswahlTargetTage). Choosing an element
 * (SelectedElementType) loads its time into Stunde and Minute or its ventilation step into
 * SelectedLuftstufe; SetzeZeitImZeitprogramm and SetzeLuftstufeImZeitprogramm put the edited value
 * back into Tag. Times are held in the day in 15-minute units, 0 to 96, where 96 (24:00) is shown
 * and entered as 23:59.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace KLboxInbetriebnahme.Model
{
    public class ZeitprogrammEdit : INotifyPropertyChanged
    {
        private ZeitprogrammTag _tag;
        private ZpSelectedElementType _selectedElementType;
        private int _stunde;
        private int _minute;
        private ParameterValueState _selectedLuftstufe;

        public ZeitprogrammTag Tag
        {
            get { return _tag; }
            set { _tag = value; InvokePropertyChanged("Tag"); }
        }

        public ZeitprogrammAuswahlTage AuswahlTage { get; set; }
        public ZeitprogrammAuswahlTage AuswahlTargetTage { get; set; }

        /// <summary>
        /// Setting it loads the element's current value from Tag for the editor.
        /// </summary>
        public ZpSelectedElementType SelectedElementType
        {
            get { return _selectedElementType; }
            set
            {
                _selectedElementType = value;
                LadeElement();
                InvokePropertyChanged("SelectedElementType");
            }
        }

        public int Stunde
        {
            get { return _stunde; }
            set { _stunde = value; InvokePropertyChanged("Stunde"); }
        }

        public int Minute
        {
            get { return _minute; }
            set { _minute = value; InvokePropertyChanged("Minute"); }
        }

        /// <summary>
        /// The ventilation steps offered by the step editor, keyed by step number.
        /// </summary>
        public List<ParameterValueState> LuftstufenAuswahl { get; private set; }

        public ParameterValueState SelectedLuftstufe
        {
            get { return _selectedLuftstufe; }
            set { _selectedLuftstufe = value; InvokePropertyChanged("SelectedLuftstufe"); }
        }

        public ZeitprogrammEdit()
        {
            Tag = new ZeitprogrammTag();
            AuswahlTage = new ZeitprogrammAuswahlTage();
            AuswahlTargetTage = new ZeitprogrammAuswahlTage();
            LuftstufenAuswahl = new List<ParameterValueState>();
        }

        /// <summary>
        /// Offers the steps 0 (Aus) to 4 (Intensiv); the zone steps 5 to 7 are left out.
        /// </summary>
        public void FillVentStepSelectionWithoutZone()
        {
            List<ParameterValueState> auswahl = new List<ParameterValueState>();
            ZeitProgrammSegment seg = new ZeitProgrammSegment();
            for (byte stufe = 0; stufe <= 4; stufe++)
            {
                seg.Luftstufe = stufe;
                auswahl.Add(new ParameterValueState() { Key = stufe.ToString(), Value = seg.LuftstufeString });
            }
            LuftstufenAuswahl = auswahl;
            InvokePropertyChanged("LuftstufenAuswahl");
        }

        /// <summary>
        /// Puts Stunde:Minute into the start or end time of the chosen segment, rounded down to
        /// 15 minutes; 23:59 becomes 96, the end of the day. E.g. 6:40 gives 26 (6:30).
        /// </summary>
        public void SetzeZeitImZeitprogramm()
        {
            int segment;
            bool start;
            if (!ZeitElement(out segment, out start))
                return;

            byte zeit;
            if (Stunde == 23 && Minute == 59)
                zeit = 96;
            else
                zeit = (byte)((Stunde * 60 + Minute) / 15);

            if (start)
                Tag.Segment[segment].StartZeit = zeit;
            else
                Tag.Segment[segment].EndZeit = zeit;
        }

        public void SetzeLuftstufeImZeitprogramm()
        {
            byte stufe;
            int segment = LuftstufeSegment();
            if (segment < 0 || SelectedLuftstufe == null || !byte.TryParse(SelectedLuftstufe.Key, out stufe))
                return;
            Tag.Segment[segment].Luftstufe = stufe;
        }

        private void LadeElement()
        {
            int segment;
            bool start;
            if (ZeitElement(out segment, out start))
            {
                int zeit = (start ? Tag.Segment[segment].StartZeit : Tag.Segment[segment].EndZeit) * 15;
                if (zeit >= 1440)
                    zeit = 1439;
                Stunde = zeit / 60;
                Minute = zeit % 60;
                return;
            }

            segment = LuftstufeSegment();
            if (segment >= 0)
            {
                string key = Tag.Segment[segment].Luftstufe.ToString();
                SelectedLuftstufe = LuftstufenAuswahl.FirstOrDefault(x => x.Key == key);
            }
        }

        private bool ZeitElement(out int segment, out bool start)
        {
            int index = (int)SelectedElementType;
            segment = index % 4;
            start = index < (int)ZpSelectedElementType.EndZeitSeg1;
            return index < (int)ZpSelectedElementType.LuftstufeSeg1;
        }

        private int LuftstufeSegment()
        {
            int index = (int)SelectedElementType - (int)ZpSelectedElementType.LuftstufeSeg1;
            return index >= 0 && index < 4 ? index : -1;
        }

        #region INotifyPropertyChanged Members
        private void InvokePropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
