/*
 * A state that is only shown: the device value is looked up in ParameterStates as in
 * ParameterMultiState, comparing as integers, with "-" when no state matches.
 */
using System;
using System.Collections.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ReadOnlyParameterMultiState : ReadOnlyParameterBase
    {
        public List<ParameterValueState> ParameterStates { get; set; }

        public override string Name { get; set; }

        public override string Value
        {
            get
            {
                int intVal = 0;
                int.TryParse(this.RawValue, out intVal);
                foreach (ParameterValueState s in ParameterStates)
                {
                    int intStateVal = 0;
                    int.TryParse(s.Key, out intStateVal);
                    if (intVal == intStateVal)
                        return s.Value;
                }
                return "-";
            }
        }
    }
}
