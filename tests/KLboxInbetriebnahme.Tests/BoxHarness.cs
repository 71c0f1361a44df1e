using System;
using System.IO;
using KLboxInbetriebnahme.Generic;
using TALTEDEX.Interface;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KLboxInbetriebnahme.Tests
{
    // Connects a fresh copy of a simulated device folder (devices/Box or devices/Interface), so no
    // test sees what another one wrote, and runs in the output folder, where the app's content lies.
    class BoxHarness : IDisposable
    {
        public TALTEDEXParaInterface ParaInterface = new TALTEDEXParaInterface();
        public string TempDir;
        string SavedDir = Environment.CurrentDirectory;

        public BoxHarness(string deviceFolder = "Box")
        {
            TempDir = Path.Combine(Path.GetTempPath(), "klbox-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(TempDir);
            foreach (string f in Directory.GetFiles(Path.Combine(OutputDir, "devices", deviceFolder)))
                File.Copy(f, Path.Combine(TempDir, Path.GetFileName(f)));
            Environment.SetEnvironmentVariable("TALTEDEX_DEVICE_DIR", TempDir);
            Environment.CurrentDirectory = OutputDir;
        }

        public static string OutputDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        // The device found as the app's Connect finds it
        public Device Connect()
        {
            ParaInterface.UsbLookForDevices(0x24A8, -1);
            ParaInterface.UsbLookForDevices(0x1252, -1);
            Device dev = ParaInterface.Devices[0];
            dev.DeviceInitialize(true, true);
            return dev;
        }

        // A model bound to the device as Connect binds it
        public Model.Model ConnectModel(Model.Model model, out Device dev)
        {
            dev = Connect();
            model.OnDeviceConnectionLost = delegate { };
            model.Initialize(ParaInterface, dev);
            return model;
        }

        // Reads the device's value through a parameter object of its own
        public static string DeviceValue(Device dev, ushort id, ushort sub = 0)
        {
            Parameter p = dev.Parameters[id];
            p.ReadFromDevice();
            return p.RawValue(sub);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = SavedDir;
            Environment.SetEnvironmentVariable("TALTEDEX_DEVICE_DIR", null);
            try { Directory.Delete(TempDir, true); } catch (IOException) { }
        }
    }
}
