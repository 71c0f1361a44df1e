// Stand-in for the host framework's interface library: stands in for a real device on USB or
// HeSpV2. It is described by a device file in the device folder whose root also names, for the
// simulation:
//   Interface="USB|HESPV2"  (required: files without it are not found as devices)
//   UsbVendorId, UsbProductId  (hex with 0x or decimal)
//   HeSpV2Address  (bus address)
//   Mnemonics="a b c"  (extra mnemonics the device knows beyond its parameter list)
// It keeps the values in memory and acts on the command registers P4 and P28.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TALTEDEX.Interface
{
    internal class SimulatedDevice
    {
        const ushort CommandRegister = 4;
        const ushort RestartRegister = 28;
        const uint CmdStore = 1;
        const uint CmdStoreNVRam = 2;
        const uint CmdStoreAll = 12345;
        const uint CmdFactoryArm = 0x55AA;
        const uint CmdFactoryRestore = 0xAA55;
        // The editor writes the first, the commissioning app the second
        const uint CmdRestart = 336742804;
        const uint CmdRestartHex = 0x141249D4;

        // One per file, so a device keeps its memory over reconnects while its file is unchanged
        static readonly Dictionary<string, SimulatedDevice> Known = new Dictionary<string, SimulatedDevice>();

        readonly object sync = new object();
        readonly Dictionary<ushort, string[]> memory = new Dictionary<ushort, string[]>();
        readonly Dictionary<ushort, string[]> defaults = new Dictionary<ushort, string[]>();
        readonly Dictionary<string, string> extraMemory = new Dictionary<string, string>();
        readonly List<string> mnemonics = new List<string>();
        bool factoryArmed;

        public string FilePath { get; private set; }
        DateTime fileTime;

        public string Name { get; private set; }
        public string Description { get; private set; }
        public string FileNameSuggestion { get; private set; }
        public Device.CommInterfaceType Interface { get; private set; }
        public int UsbVendorId { get; private set; }
        public int UsbProductId { get; private set; }
        public int HeSpV2Address { get; private set; }

        // The simulated devices of the device folder
        public static List<SimulatedDevice> Scan()
        {
            List<SimulatedDevice> found = new List<SimulatedDevice>();
            string dir = DeviceFolder.Location;
            if (!Directory.Exists(dir)) return found;

            foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                string path = Path.GetFullPath(file);
                DateTime time = File.GetLastWriteTimeUtc(path);
                lock (Known)
                {
                    SimulatedDevice s;
                    if (!Known.TryGetValue(path, out s) || s.fileTime != time)
                    {
                        s = Load(path);
                        if (s == null)
                        {
                            Known.Remove(path);
                            continue;
                        }
                        s.fileTime = time;
                        Known[path] = s;
                    }
                    found.Add(s);
                }
            }
            return found;
        }

        static SimulatedDevice Load(string path)
        {
            XElement root = DeviceFile.Load(path);
            if (root == null || root.Attribute("Interface") == null) return null;

            Device d = DeviceFile.Read(path, new Device(), true);
            if (d == null) return null;

            try
            {
                SimulatedDevice s = new SimulatedDevice();
                s.FilePath = path;
                s.Name = d.Name;
                s.Description = d.Description;
                s.FileNameSuggestion = d.FileNameSuggestion;
                s.Interface = (Device.CommInterfaceType)Enum.Parse(typeof(Device.CommInterfaceType), (string)root.Attribute("Interface"), true);
                s.UsbVendorId = Optional(root, "UsbVendorId");
                s.UsbProductId = Optional(root, "UsbProductId");
                s.HeSpV2Address = Optional(root, "HeSpV2Address");

                foreach (Parameter p in d.Parameters.Values.OrderBy(x => x.ParameterID))
                {
                    string[] start = new string[p.SubIDCount];
                    string[] def = new string[p.SubIDCount];
                    for (int i = 0; i < p.SubIDCount; i++)
                    {
                        def[i] = p.DefaultValue != null ? p.DefaultValueStr : DataTypeCodec.Format(DataTypeCodec.Zero(p.DataType));
                        start[i] = p.Values[i] ?? def[i];
                        if (!string.IsNullOrEmpty(p.Mnemonik[i]) && !s.mnemonics.Contains(p.Mnemonik[i])) s.mnemonics.Add(p.Mnemonik[i]);
                    }
                    s.memory[p.ParameterID] = start;
                    s.defaults[p.ParameterID] = def;
                }

                string extra = (string)root.Attribute("Mnemonics") ?? string.Empty;
                foreach (string m in extra.Split(new[] { ' ', ',', ';', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (s.mnemonics.Contains(m)) continue;
                    s.mnemonics.Add(m);
                    s.extraMemory[m] = string.Empty;
                }
                return s;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static int Optional(XElement root, string name)
        {
            XAttribute a = root.Attribute(name);
            return a != null ? DeviceFile.Number(a.Value) : -1;
        }

        public List<string> Mnemonics()
        {
            lock (sync)
            {
                return new List<string>(mnemonics);
            }
        }

        // By parameter id, else by one of the extra mnemonics; null when the device knows neither
        public string[] Read(ushort id, string mnemonik)
        {
            lock (sync)
            {
                string[] values;
                if (memory.TryGetValue(id, out values)) return (string[])values.Clone();
                if (mnemonik != null && extraMemory.ContainsKey(mnemonik)) return new[] { extraMemory[mnemonik] };
                return null;
            }
        }

        public bool Write(ushort id, string mnemonik, ushort sub, string text)
        {
            lock (sync)
            {
                string[] values;
                if (memory.TryGetValue(id, out values))
                {
                    if (sub >= values.Length) return false;
                    values[sub] = text;
                    if (sub == 0) Command(id, text);
                    return true;
                }
                if (mnemonik != null && extraMemory.ContainsKey(mnemonik) && sub == 0)
                {
                    extraMemory[mnemonik] = text;
                    return true;
                }
                return false;
            }
        }

        // The command registers finish at once and read 0 again
        void Command(ushort id, string text)
        {
            uint cmd;
            if (!uint.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out cmd)) return;

            if (id == CommandRegister)
            {
                if (cmd == CmdStore || cmd == CmdStoreNVRam || cmd == CmdStoreAll)
                {
                    memory[CommandRegister][0] = "0";
                    factoryArmed = false;
                }
                else if (cmd == CmdFactoryArm)
                {
                    factoryArmed = true;
                }
                else if (cmd == CmdFactoryRestore && factoryArmed)
                {
                    foreach (KeyValuePair<ushort, string[]> kv in defaults) memory[kv.Key] = (string[])kv.Value.Clone();
                    memory[CommandRegister][0] = "0";
                    factoryArmed = false;
                }
                else
                {
                    factoryArmed = false;
                }
            }
            else if (id == RestartRegister && (cmd == CmdRestart || cmd == CmdRestartHex))
            {
                memory[RestartRegister][0] = "0";
                factoryArmed = false;
            }
        }
    }
}
