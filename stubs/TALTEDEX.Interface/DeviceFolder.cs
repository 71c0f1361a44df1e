// Stand-in for the host framework's interface library: the folder of the simulated devices and of
// the files the per-device stores (substitution texts, user comments) are saved in.
using System;
using System.IO;

namespace TALTEDEX.Interface
{
    internal static class DeviceFolder
    {
        public const string Variable = "TALTEDEX_DEVICE_DIR";

        // Taken at start, so that file dialogs changing the current directory do not move the stores
        static readonly string StartDirectory = Environment.CurrentDirectory;

        // Read at each use, so the folder can be switched while the program runs.
        public static string Location
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable(Variable);
                if (!string.IsNullOrEmpty(dir)) return dir;
                return Path.Combine(Path.GetDirectoryName(typeof(DeviceFolder).Assembly.Location), "SimulatedDevices");
            }
        }

        // The device folder when there is one, else the current directory at start.
        public static string StoreFolder
        {
            get
            {
                string dir = Location;
                return Directory.Exists(dir) ? dir : StartDirectory;
            }
        }

        public static string StoreFile(string deviceName, string kind)
        {
            return Path.Combine(StoreFolder, deviceName + "." + kind + ".xml");
        }
    }
}
