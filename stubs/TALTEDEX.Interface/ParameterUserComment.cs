// Stand-in for the host framework's interface library: the user comments on the parameters of a
// device, kept per device name in a file of the device folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace TALTEDEX.Interface
{
    public class ParameterUserComment
    {
        const string Kind = "ParameterUserComments";

        // One store per file, shared by all devices of that name
        static readonly Dictionary<string, ParameterUserComment> Stores = new Dictionary<string, ParameterUserComment>();

        internal string DeviceName;

        public List<ParameterUserCommentEntry> Comments { get; set; }

        internal ParameterUserComment(string deviceName)
        {
            DeviceName = deviceName;
            Comments = new List<ParameterUserCommentEntry>();
        }

        internal static ParameterUserComment ForDevice(string deviceName)
        {
            string file = DeviceFolder.StoreFile(deviceName, Kind);
            lock (Stores)
            {
                ParameterUserComment c;
                if (!Stores.TryGetValue(file, out c))
                {
                    c = Load(file) ?? new ParameterUserComment(deviceName);
                    c.DeviceName = deviceName;
                    Stores[file] = c;
                }
                return c;
            }
        }

        internal static void Set(string deviceName, ParameterUserComment c)
        {
            c.DeviceName = deviceName;
            lock (Stores)
            {
                Stores[DeviceFolder.StoreFile(deviceName, Kind)] = c;
            }
        }

        // "" when there is none; sub 0xFFFF is the parameter itself
        public string ParameterComment(ushort id, ushort sub)
        {
            ParameterUserCommentEntry e = Comments.Find(c => c.ParameterID == id && c.SubID == sub);
            return e == null || e.Comment == null ? string.Empty : e.Comment;
        }

        public void InDateiSpeichern()
        {
            XElement root = new XElement(Kind, new XAttribute("Device", DeviceName));
            foreach (ParameterUserCommentEntry c in Comments)
            {
                root.Add(new XElement("Comment",
                    new XAttribute("ParameterID", c.ParameterID),
                    new XAttribute("SubID", c.SubID),
                    new XAttribute("Comment", c.Comment ?? string.Empty)));
            }
            new XDocument(root).Save(DeviceFolder.StoreFile(DeviceName, Kind));
        }

        // Makes this store the one of all devices with its device name
        public static void ReInitialize(ParameterUserComment comments)
        {
            Set(comments.DeviceName, comments);
        }

        // Merges the comments of a saved file into the store of the device it names and saves that store
        public static void ImportParameterUserComments(string file)
        {
            ParameterUserComment imported = Load(file);
            if (imported == null || string.IsNullOrEmpty(imported.DeviceName)) return;

            ParameterUserComment store = ForDevice(imported.DeviceName);
            foreach (ParameterUserCommentEntry c in imported.Comments)
            {
                store.Comments.RemoveAll(x => x.ParameterID == c.ParameterID && x.SubID == c.SubID);
                store.Comments.Add(c);
            }
            try
            {
                store.InDateiSpeichern();
            }
            catch (Exception) { }
        }

        static ParameterUserComment Load(string file)
        {
            try
            {
                XElement root = XDocument.Load(file).Root;
                if (root.Name != Kind) return null;

                ParameterUserComment c = new ParameterUserComment((string)root.Attribute("Device") ?? string.Empty);
                foreach (XElement e in root.Elements("Comment"))
                {
                    c.Comments.Add(new ParameterUserCommentEntry
                    {
                        ParameterID = ushort.Parse((string)e.Attribute("ParameterID"), CultureInfo.InvariantCulture),
                        SubID = ushort.Parse((string)e.Attribute("SubID"), CultureInfo.InvariantCulture),
                        Comment = (string)e.Attribute("Comment") ?? string.Empty
                    });
                }
                return c;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
