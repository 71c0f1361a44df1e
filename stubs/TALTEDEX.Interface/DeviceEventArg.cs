// Stand-in for the host framework's interface library: arguments of DeviceFound and DeviceLost.
using System;

namespace TALTEDEX.Interface
{
    public class DeviceEventArg : EventArgs
    {
        internal DeviceEventArg(Device device)
        {
            Device = device;
        }

        public Device Device { get; private set; }
    }
}
