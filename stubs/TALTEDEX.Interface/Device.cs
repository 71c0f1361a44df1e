// Stand-in for the host framework's interface library: a device, found on an interface (then
// answered by its simulated device) or offline (read from a file or new).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace TALTEDEX.Interface
{
    public class Device
    {
        public enum CommInterfaceType
        {
            FILE,
            USB,
            HESPV2
        }

        // The simulated device that answers; null when offline
        internal SimulatedDevice Simulation { get; private set; }

        // The interface that found the device
        TALTEDEXParaInterface owner;

        // A new blank offline device
        public Device()
        {
            Name = "New Device";
            Description = "New Device";
            UserName = "-";
            FileNameSuggestion = "NewDevice";
            ConnectionType = CommInterfaceType.FILE;
            Parameters = new Dictionary<ushort, Parameter>();
            Groups = new List<Group>();
        }

        internal Device(SimulatedDevice simulation, TALTEDEXParaInterface owner, CommInterfaceType connectionType)
            : this()
        {
            Simulation = simulation;
            this.owner = owner;
            ConnectionType = connectionType;
            Name = simulation.Name;
            Description = simulation.Description;
            FileNameSuggestion = simulation.FileNameSuggestion;
        }

        public string Name { get; set; }
        public string Description { get; set; }

        // "-" = none
        public string UserName { get; set; }

        public string FileNameSuggestion { get; set; }

        public CommInterfaceType ConnectionType { get; private set; }

        public bool isInitialized { get; private set; }

        public Dictionary<ushort, Parameter> Parameters { get; private set; }

        public List<Group> Groups { get; private set; }

        // Per device name; see Wertersatztexte
        public Wertersatztexte SubstitutionalTexts
        {
            get { return Wertersatztexte.FuerGeraet(Name); }
            set { Wertersatztexte.Setzen(Name, value); }
        }

        // Per device name; see ParameterUserComment
        public ParameterUserComment ParameterUserComments
        {
            get { return ParameterUserComment.ForDevice(Name); }
            set { ParameterUserComment.Set(Name, value); }
        }

        // Loads groups and parameters from the device (values stay unread). The simulated device
        // answers at once, so the flags change nothing.
        public bool DeviceInitialize(bool wait, bool silent)
        {
            if (Simulation == null) return false;
            if (isInitialized) return true;

            Device d = DeviceFile.Read(Simulation.FilePath, this, false);
            if (d == null) return false;

            isInitialized = true;
            return true;
        }

        // Reads every parameter; with notify each read raises ParameterReadDone of the interface
        public void ReadAllParameterValues(bool notify)
        {
            foreach (Parameter p in Parameters.Values.ToList())
            {
                if (p.ReadFromDevice() && notify && owner != null) owner.OnParameterReadDone(p);
            }
        }

        public bool ParameterExists(ushort id)
        {
            return Parameters.ContainsKey(id);
        }

        public bool WriteToDevice(ushort id, ushort sub, string value)
        {
            Parameter p;
            if (!Parameters.TryGetValue(id, out p)) return false;
            return p.WriteToDevice(value, sub);
        }

        // All mnemonics the device knows; empty for an offline device
        public List<string> ReadMnemonikList()
        {
            SimulatedDevice s = Simulation;
            return s != null ? s.Mnemonics() : new List<string>();
        }

        // Ends the connection: the interface drops the device and raises DeviceLost
        public void Disconnect()
        {
            if (Simulation == null) return;

            Simulation = null;
            ConnectionType = CommInterfaceType.FILE;

            TALTEDEXParaInterface o = owner;
            owner = null;
            if (o != null) o.OnDeviceLost(this);
        }

        internal void Drop()
        {
            owner = null;
        }

        internal string[] ReadValues(Parameter p)
        {
            SimulatedDevice s = Simulation;
            if (s == null) return null;
            return s.Read(p.ParameterID, p.Mnemonik.Length > 0 ? p.Mnemonik[0] : null);
        }

        internal bool WriteValue(Parameter p, ushort sub, string text)
        {
            SimulatedDevice s = Simulation;
            if (s == null) return false;
            return s.Write(p.ParameterID, p.Mnemonik.Length > 0 ? p.Mnemonik[0] : null, sub, text);
        }

        #region Files
        // null when the file is no device file
        public static Device ReadFromFile(string path)
        {
            Device d = DeviceFile.Read(path, new Device(), true);
            if (d != null) d.isInitialized = true;
            return d;
        }

        public void WriteToFile(string path)
        {
            DeviceFile.Write(this, path);
        }

        // Readable text: one line per parameter and sub id
        public void ExportToFile(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Device: " + Name + " (" + Description + ")");
            if (UserName != "-") sb.AppendLine("User name: " + UserName);
            sb.AppendLine("ID\tSub\tName\tValue");

            foreach (Parameter p in Parameters.Values.OrderBy(x => x.ParameterID))
            {
                for (ushort i = 0; i < p.SubIDCount; i++)
                {
                    sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3}", p.ParameterID, i, p.Name, p[i]));
                }
            }
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
        #endregion

        public override string ToString()
        {
            if (UserName != "-") return Name + " (" + UserName + ")";
            return Name;
        }
    }
}
