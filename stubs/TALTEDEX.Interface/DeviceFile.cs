// Stand-in for the host framework's interface library: the XML device file, written by
// Device.WriteToFile and read by Device.ReadFromFile and by the simulated devices.
//
// <Device Name Description UserName FileNameSuggestion>
//   <Groups><Group GroupID Name ParentGroupID Details Parameters="id id ..." /></Groups>
//   <Parameters>
//     <Parameter ParameterID GroupID Name Description Details Unit DataType AccessModes SubIDCount
//                [MinValue] [MaxValue] [DefaultValue]>
//       <Sub ID Mnemonik [Value] />   (no Value = none)
//     </Parameter>
//   </Parameters>
// </Device>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace TALTEDEX.Interface
{
    internal static class DeviceFile
    {
        public const string Root = "Device";

        public static void Write(Device d, string path)
        {
            XElement groups = new XElement("Groups");
            foreach (Group g in d.Groups)
            {
                groups.Add(new XElement("Group",
                    new XAttribute("GroupID", g.GroupID),
                    new XAttribute("Name", g.Name ?? string.Empty),
                    new XAttribute("ParentGroupID", g.ParentGroupID),
                    new XAttribute("Details", g.Details ?? string.Empty),
                    new XAttribute("Parameters", string.Join(" ", g.Parameters.Keys))));
            }

            XElement parameters = new XElement("Parameters");
            foreach (Parameter p in d.Parameters.Values.OrderBy(x => x.ParameterID))
            {
                XElement e = new XElement("Parameter",
                    new XAttribute("ParameterID", p.ParameterID),
                    new XAttribute("GroupID", p.GroupID),
                    new XAttribute("Name", p.Name ?? string.Empty),
                    new XAttribute("Description", p.Description ?? string.Empty),
                    new XAttribute("Details", p.Details ?? string.Empty),
                    new XAttribute("Unit", p.Unit ?? string.Empty),
                    new XAttribute("DataType", p.DataType),
                    new XAttribute("AccessModes", p.AccessModes),
                    new XAttribute("SubIDCount", p.SubIDCount));
                if (p.MinValue != null) e.Add(new XAttribute("MinValue", p.MinValueStr));
                if (p.MaxValue != null) e.Add(new XAttribute("MaxValue", p.MaxValueStr));
                if (p.DefaultValue != null) e.Add(new XAttribute("DefaultValue", p.DefaultValueStr));

                for (int i = 0; i < p.SubIDCount; i++)
                {
                    XElement sub = new XElement("Sub",
                        new XAttribute("ID", i),
                        new XAttribute("Mnemonik", p.Mnemonik[i] ?? string.Empty));
                    if (p.Values[i] != null) sub.Add(new XAttribute("Value", p.Values[i]));
                    e.Add(sub);
                }
                parameters.Add(e);
            }

            XElement root = new XElement(Root,
                new XAttribute("Name", d.Name ?? string.Empty),
                new XAttribute("Description", d.Description ?? string.Empty),
                new XAttribute("UserName", d.UserName ?? "-"),
                new XAttribute("FileNameSuggestion", d.FileNameSuggestion ?? string.Empty),
                groups,
                parameters);
            new XDocument(root).Save(path);
        }

        // The root element of a device file, null for any other file
        public static XElement Load(string path)
        {
            try
            {
                XElement root = XDocument.Load(path).Root;
                return root.Name == Root ? root : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        // Fills d from the file (values only when withValues); null on any failure
        public static Device Read(string path, Device d, bool withValues)
        {
            XElement root = Load(path);
            if (root == null) return null;

            try
            {
                d.Name = (string)root.Attribute("Name") ?? string.Empty;
                d.Description = (string)root.Attribute("Description") ?? d.Name;
                d.UserName = (string)root.Attribute("UserName") ?? "-";
                d.FileNameSuggestion = (string)root.Attribute("FileNameSuggestion") ?? d.Name;

                Dictionary<ushort, Parameter> parameters = new Dictionary<ushort, Parameter>();
                foreach (XElement e in root.Elements("Parameters").Elements("Parameter"))
                {
                    Parameter p = ReadParameter(d, e, withValues);
                    parameters[p.ParameterID] = p;
                }

                List<Group> groups = new List<Group>();
                foreach (XElement e in root.Elements("Groups").Elements("Group"))
                {
                    Group g = new Group(d, UShort(e, "GroupID"), (string)e.Attribute("Name") ?? string.Empty);
                    g.ParentGroupID = UShort(e, "ParentGroupID");
                    g.Details = (string)e.Attribute("Details") ?? string.Empty;

                    string ids = (string)e.Attribute("Parameters") ?? string.Empty;
                    foreach (string s in ids.Split(new[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Parameter p;
                        if (parameters.TryGetValue(ushort.Parse(s, CultureInfo.InvariantCulture), out p)) g.Parameters[p.ParameterID] = p;
                    }
                    groups.Add(g);
                }

                d.Parameters.Clear();
                foreach (KeyValuePair<ushort, Parameter> kv in parameters) d.Parameters.Add(kv.Key, kv.Value);
                d.Groups.Clear();
                d.Groups.AddRange(groups);
                return d;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static Parameter ReadParameter(Device d, XElement e, bool withValues)
        {
            Parameter.DataTypes type = (Parameter.DataTypes)Enum.Parse(typeof(Parameter.DataTypes), (string)e.Attribute("DataType"));
            ushort count = e.Attribute("SubIDCount") != null ? UShort(e, "SubIDCount") : (ushort)1;

            Parameter p = new Parameter(d,
                UShort(e, "GroupID"),
                UShort(e, "ParameterID"),
                (string)e.Attribute("Name") ?? string.Empty,
                (string)e.Attribute("Description") ?? string.Empty,
                (string)e.Attribute("Unit") ?? string.Empty,
                count,
                type,
                UShort(e, "AccessModes"),
                string.Empty);
            p.Details = (string)e.Attribute("Details") ?? string.Empty;

            if (e.Attribute("MinValue") != null) p.MinValue = DataTypeCodec.Parse(type, (string)e.Attribute("MinValue"));
            if (e.Attribute("MaxValue") != null) p.MaxValue = DataTypeCodec.Parse(type, (string)e.Attribute("MaxValue"));
            if (e.Attribute("DefaultValue") != null) p.DefaultValue = DataTypeCodec.Parse(type, (string)e.Attribute("DefaultValue"));

            string[] values = new string[count];
            foreach (XElement s in e.Elements("Sub"))
            {
                ushort i = UShort(s, "ID");
                if (i >= count) continue;
                p.Mnemonik[i] = (string)s.Attribute("Mnemonik") ?? string.Empty;
                values[i] = (string)s.Attribute("Value");
            }
            if (withValues) p.SetValues(values);

            return p;
        }

        // Decimal or hex with 0x
        public static int Number(string text)
        {
            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return int.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return int.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        static ushort UShort(XElement e, string name)
        {
            return (ushort)Number((string)e.Attribute(name));
        }
    }
}
