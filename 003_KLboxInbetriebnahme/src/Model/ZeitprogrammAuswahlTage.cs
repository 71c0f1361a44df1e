/*
 * The days chosen on a schedule screen, Montag (0) to Sonntag (6), and the season they belong to
 * (Sommer, else winter). Every change raises PropertyChanged, so the schedule entry can show the
 * program of the first chosen day.
 */
using System;
using System.ComponentModel;

namespace KLboxInbetriebnahme.Model
{
    public class ZeitprogrammAuswahlTage : INotifyPropertyChanged
    {
        private bool[] _tage = new bool[7];
        private bool _sommer;

        public bool Montag { get { return this[0]; } set { this[0] = value; } }
        public bool Dienstag { get { return this[1]; } set { this[1] = value; } }
        public bool Mittwoch { get { return this[2]; } set { this[2] = value; } }
        public bool Donnerstag { get { return this[3]; } set { this[3] = value; } }
        public bool Freitag { get { return this[4]; } set { this[4] = value; } }
        public bool Samstag { get { return this[5]; } set { this[5] = value; } }
        public bool Sonntag { get { return this[6]; } set { this[6] = value; } }

        public bool Sommer
        {
            get { return _sommer; }
            set
            {
                _sommer = value;
                InvokePropertyChanged("Sommer");
            }
        }

        /// <summary>
        /// The day by its number, 0 = Montag.
        /// </summary>
        public bool this[int tag]
        {
            get { return _tage[tag]; }
            set
            {
                _tage[tag] = value;
                InvokePropertyChanged(TagName(tag));
            }
        }

        /// <summary>
        /// The number of the first chosen day, -1 when none is chosen.
        /// </summary>
        public int ErsterTag
        {
            get { return Array.IndexOf(_tage, true); }
        }

        public void Clear()
        {
            for (int i = 0; i < _tage.Length; i++)
                this[i] = false;
        }

        public ZeitprogrammAuswahlTage DeepClone()
        {
            // Copied by hand: the subscribers of the original stay with the original.
            ZeitprogrammAuswahlTage copy = new ZeitprogrammAuswahlTage();
            copy._tage = (bool[])_tage.Clone();
            copy._sommer = _sommer;
            return copy;
        }

        private static string TagName(int tag)
        {
            switch (tag)
            {
                case 0: return "Montag";
                case 1: return "Dienstag";
                case 2: return "Mittwoch";
                case 3: return "Donnerstag";
                case 4: return "Freitag";
                case 5: return "Samstag";
                default: return "Sonntag";
            }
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
