/*
 * Completes the commissioning. OK steps ViewState through the pages of InbetriebnahmeViewState
 * (Back steps back); on the last page the model asks for a folder and ProtocollGenerator writes the
 * protocol with the project (Projekt) and installer (Installateur) entered on the pages. Nothing
 * is read from or written to the device by the entry itself.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterInbetriebnahmeAbschluss : EditableParameterBase
    {
        private InbetriebnahmeViewState _viewState;

        public override string Name { get; set; }

        public override string Value
        {
            get { return ""; }
        }

        [XmlIgnore]
        public InbetriebnahmeViewState ViewState
        {
            get { return _viewState; }
            set
            {
                _viewState = value;
                OnPropertyChanged("ViewState");
            }
        }

        /// <summary>
        /// Made once, so the copy the view model edits shares them with the shown entry.
        /// </summary>
        [XmlIgnore]
        public InbetriebnameProjekt Projekt { get; set; }
        [XmlIgnore]
        public InbetriebnameInfo Installateur { get; set; }

        public ParameterInbetriebnahmeAbschluss()
            : base()
        {
            Projekt = new InbetriebnameProjekt();
            Installateur = new InbetriebnameInfo();
        }

        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
        }

        public override void WriteToDevice(Device dev)
        {
        }
    }
}
