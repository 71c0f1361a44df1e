// Stand-in for the host framework's interface library: the substitution texts of a device, kept per
// device name in a file of the device folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace TALTEDEX.Interface
{
    public class Wertersatztexte
    {
        const string Kind = "SubstitutionalTexts";

        // One store per file, shared by all devices of that name
        static readonly Dictionary<string, Wertersatztexte> Stores = new Dictionary<string, Wertersatztexte>();

        internal string DeviceName;

        public List<Wertersatztext> Texte { get; set; }

        internal Wertersatztexte(string deviceName)
        {
            DeviceName = deviceName;
            Texte = new List<Wertersatztext>();
        }

        internal static Wertersatztexte FuerGeraet(string deviceName)
        {
            string file = DeviceFolder.StoreFile(deviceName, Kind);
            lock (Stores)
            {
                Wertersatztexte w;
                if (!Stores.TryGetValue(file, out w))
                {
                    w = Laden(file) ?? new Wertersatztexte(deviceName);
                    w.DeviceName = deviceName;
                    Stores[file] = w;
                }
                return w;
            }
        }

        internal static void Setzen(string deviceName, Wertersatztexte w)
        {
            w.DeviceName = deviceName;
            lock (Stores)
            {
                Stores[DeviceFolder.StoreFile(deviceName, Kind)] = w;
            }
        }

        public void InDateiSpeichern()
        {
            XElement root = new XElement(Kind, new XAttribute("Device", DeviceName));
            foreach (Wertersatztext w in Texte)
            {
                root.Add(new XElement("Text",
                    new XAttribute("ParameterID", w.ParameterID),
                    new XAttribute("DeviceText", w.DeviceText ?? string.Empty),
                    new XAttribute("Text", w.Text ?? string.Empty)));
            }
            new XDocument(root).Save(DeviceFolder.StoreFile(DeviceName, Kind));
        }

        // Makes this store the one of all devices with its device name
        public static void ReInitialize(Wertersatztexte texte)
        {
            Setzen(texte.DeviceName, texte);
        }

        // Merges the texts of a saved file into the store of the device it names and saves that store
        public static void ImportWertersatztexte(string file)
        {
            Wertersatztexte imported = Laden(file);
            if (imported == null || string.IsNullOrEmpty(imported.DeviceName)) return;

            Wertersatztexte store = FuerGeraet(imported.DeviceName);
            foreach (Wertersatztext w in imported.Texte)
            {
                store.Texte.RemoveAll(t => t.ParameterID == w.ParameterID && t.DeviceText == w.DeviceText);
                store.Texte.Add(w);
            }
            try
            {
                store.InDateiSpeichern();
            }
            catch (Exception) { }
        }

        static Wertersatztexte Laden(string file)
        {
            try
            {
                XElement root = XDocument.Load(file).Root;
                if (root.Name != Kind) return null;

                Wertersatztexte w = new Wertersatztexte((string)root.Attribute("Device") ?? string.Empty);
                foreach (XElement e in root.Elements("Text"))
                {
                    w.Texte.Add(new Wertersatztext
                    {
                        ParameterID = ushort.Parse((string)e.Attribute("ParameterID"), CultureInfo.InvariantCulture),
                        DeviceText = (string)e.Attribute("DeviceText") ?? string.Empty,
                        Text = (string)e.Attribute("Text") ?? string.Empty
                    });
                }
                return w;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
