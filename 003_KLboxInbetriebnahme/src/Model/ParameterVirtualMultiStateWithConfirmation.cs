/*
 * A choice that asks for confirmation before it is written: key "0" stands for no and closes the
 * editor, any other key shows ConfirmMessage first and is written after OK.
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterVirtualMultiStateWithConfirmation : ParameterVirtualMultiState
    {
        public string ConfirmMessage { get; set; }

        public string ActualMessage
        {
            get { return ConfirmMessage; }
            set { }  // muss da sein wg. Serialisierung
        }
    }
}
