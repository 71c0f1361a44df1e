/*
 * Switching test of one output: each Edit switches the output at ParaId and SubId to the other
 * state, "1" when it is off and "0" when it is on, as long as the entry is enabled by its
 * dependencies (for example while the device is in test mode). Value shows OnState or OffState as
 * ParameterBinary does.
 */
using System;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterSchalttest : ParameterBinary
    {
        public bool CanSwitchState()
        {
            return this.IsElementEnabled;
        }

        /// <summary>
        /// The new state is kept in RawValue at once, so a second Edit before the next read
        /// switches back.
        /// </summary>
        public override void WriteToDevice(Device dev)
        {
            float rv = 0.0F;
            float.TryParse(this.RawValue, out rv);
            string newState = rv > 0 ? "0" : "1";
            dev.Parameters[ParaId].WriteToDevice(newState, SubId);
            this.RawValue = newState;
        }
    }
}
