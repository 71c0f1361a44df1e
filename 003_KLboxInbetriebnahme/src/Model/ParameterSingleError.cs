/*
 * Shows whether one error is pending: the error number read from ParaId and SubId is compared with
 * Error; a match shows the error's text, anything else "-".
 */
using System;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterSingleError : ReadOnlyParameterBase
    {
        public ErrorDefinition Error { get; set; }

        public override string Name { get; set; }

        public override string Value
        {
            get
            {
                ushort number;
                if (Error != null && ushort.TryParse(this.RawValue, out number) && number != 0 && number == Error.ErrorId)
                    return Error.ErrorText;
                return "-";
            }
        }
    }
}
