/*
 * Holds one day's four time segments and raises PropertyChanged only when the whole segment array
 * is replaced, so bound views refresh; copies share that array.
 */
using System;
using System.ComponentModel;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ZeitprogrammTag : INotifyPropertyChanged
    {
        protected ZeitProgrammSegment[] _segment;     
        public ZeitProgrammSegment[] Segment
        {
            get { return _segment;  }
            // Writing Segment[i] or changing a segment raises no notification; only assigning a
            // new array does.
            set { _segment = value; InvokePropertyChanged("Segment"); }
        }
        public ZeitprogrammTag()
        {
            Segment = new ZeitProgrammSegment[4];                        
            for( int i=0; i < Segment.Length; i++ )
                Segment[i] = new ZeitProgrammSegment();                        
        }

        public ZeitprogrammTag ShallowCopy()
        {
            // The copy shares the same segment array and, through the copied event field, the
            // original's subscribers.
            return (ZeitprogrammTag)this.MemberwiseClone();
        }

        public ZeitprogrammTag DeepClone()
        {
            // A new day with new segments and no subscribers, so edits of the copy reach no one
            // who watches the original.
            ZeitprogrammTag copy = new ZeitprogrammTag();
            for (int i = 0; i < Segment.Length; i++)
            {
                copy.Segment[i].StartZeit = Segment[i].StartZeit;
                copy.Segment[i].EndZeit = Segment[i].EndZeit;
                copy.Segment[i].Luftstufe = Segment[i].Luftstufe;
            }
            return copy;
        }

        #region INotifyPropertyChanged Members
        private void InvokePropertyChanged(String propertyName)
        {
            // The local copy keeps a handler removed between the check and the call from causing a
            // null invocation.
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
