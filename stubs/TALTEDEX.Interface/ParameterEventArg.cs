// Stand-in for the host framework's interface library: arguments of ParameterReadDone.
using System;

namespace TALTEDEX.Interface
{
    public class ParameterEventArg : EventArgs
    {
        internal ParameterEventArg(Parameter parameter)
        {
            Parameter = parameter;
        }

        public Parameter Parameter { get; private set; }
    }
}
