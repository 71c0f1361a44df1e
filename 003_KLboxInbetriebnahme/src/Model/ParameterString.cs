/*
 * A text entry. The editor works on SelectedValue, which the view model seeds with the current
 * Value when the editor opens; OK sends SelectedValue to ParaId and SubId.
 */
using System;
using System.Xml.Serialization;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterString : EditableParameterBase
    {
        private string _selectedValue;

        public override string Name { get; set; }

        public override string Value
        {
            get { return this.RawValue; }
        }

        [XmlIgnore]
        public string SelectedValue
        {
            get { return _selectedValue; }
            set
            {
                _selectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }

        public ParameterString()
            : base()
        {
            this.RawValue = "";
        }

        public override void WriteToDevice(Device dev)
        {
            dev.Parameters[ParaId].WriteToDevice(SelectedValue ?? "", SubId);
        }
    }
}
