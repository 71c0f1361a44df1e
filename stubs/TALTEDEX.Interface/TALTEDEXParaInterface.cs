// Stand-in for the host framework's interface library: the plug-ins' access to the devices. The
// lookups find the simulated devices of the device folder (see SimulatedDevice).
using System;
using System.Collections.Generic;

namespace TALTEDEX.Interface
{
    public class TALTEDEXParaInterface
    {
        public TALTEDEXParaInterface()
        {
            Devices = new List<Device>();
        }

        public List<Device> Devices { get; private set; }

        // Args: ParameterEventArg
        public event EventHandler ParameterReadDone;

        // Args: DeviceEventArg
        public event EventHandler DeviceFound;
        public event EventHandler DeviceLost;

        // Reads each parameter from its device and raises ParameterReadDone for each one read.
        // The simulated devices answer at once, so the flags change nothing.
        public void ReadParameterList(Parameter[] parameters, bool wait, bool silent)
        {
            foreach (Parameter p in parameters)
            {
                if (p != null && p.ReadFromDevice()) OnParameterReadDone(p);
            }
        }

        // vid, pid: -1 = any. Returns how many devices were found.
        public int UsbLookForDevices(int vid, int pid)
        {
            int found = 0;
            foreach (SimulatedDevice s in SimulatedDevice.Scan())
            {
                if (s.Interface != Device.CommInterfaceType.USB) continue;
                if (vid != -1 && s.UsbVendorId != vid) continue;
                if (pid != -1 && s.UsbProductId != -1 && s.UsbProductId != pid) continue;

                found++;
                Connect(s, Device.CommInterfaceType.USB);
            }
            return found;
        }

        // Looks at the bus addresses first..last. Returns how many devices were found.
        public int HeSpV2LookForDevices(string port, byte firstAddress, byte lastAddress, bool reset, bool silent)
        {
            int found = 0;
            foreach (SimulatedDevice s in SimulatedDevice.Scan())
            {
                if (s.Interface != Device.CommInterfaceType.HESPV2) continue;
                if (s.HeSpV2Address < firstAddress || s.HeSpV2Address > lastAddress) continue;

                found++;
                Connect(s, Device.CommInterfaceType.HESPV2);
            }
            return found;
        }

        // Removes the device from Devices
        public void DropDevice(Device device)
        {
            Devices.Remove(device);
            device.Drop();
        }

        // Ends the connection to every device
        public void ShutDown()
        {
            foreach (Device d in Devices.ToArray()) d.Disconnect();
        }

        void Connect(SimulatedDevice s, Device.CommInterfaceType type)
        {
            if (Devices.Exists(d => d.Simulation == s)) return;

            Device device = new Device(s, this, type);
            Devices.Add(device);
            if (DeviceFound != null) DeviceFound(this, new DeviceEventArg(device));
        }

        internal void OnParameterReadDone(Parameter p)
        {
            EventHandler h = ParameterReadDone;
            if (h != null) h(this, new ParameterEventArg(p));
        }

        internal void OnDeviceLost(Device device)
        {
            Devices.Remove(device);
            EventHandler h = DeviceLost;
            if (h != null) h(this, new DeviceEventArg(device));
        }
    }
}
