/*
 * Holds one error text entry, keyed by error number and sub-number, which ReadOnlyParameterError
 * matches against device values.
 */
using System;

namespace KLboxInbetriebnahme.Generic
{
    [Serializable]
    public class ErrorDefinition
    {
        public byte ErrorId { get; set; }
        public byte ErrorSubId { get; set; }
        public string ErrorText { get; set; }
        public bool IsConfirmable {get;set;}
    }
}
