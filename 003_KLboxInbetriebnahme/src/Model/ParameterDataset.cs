/*
 * Loads one of the datasets the device holds: the states name the datasets and their keys are
 * written to ParaId. The editor always starts at the first state, not at the current value.
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterDataset : ParameterMultiState
    {
    }
}
