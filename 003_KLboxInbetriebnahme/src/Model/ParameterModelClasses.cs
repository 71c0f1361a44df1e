/*
 * Plain data holders filled from the XML configuration: key/value pairs for state lists and
 * dependencies, project and contact details, actions and checks that address a device parameter,
 * selectable states, and value ranges. They carry no logic of their own.
 */
using System;
using System.Windows;
using System.Xml.Serialization;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Model
{
    public class ParameterValueState
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class ParameterDependencyElement
    {
        public string Key { get; set; }
        public string Identifier { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class InbetriebnameProjekt
    {
        public string Bezeichnung { get; set; }
        public string Nummer { get; set; }
    }
    public class InbetriebnameInfo
    {
        public string Firma { get; set; }
        public string Straße { get; set; }
        public string PlzOrt { get; set; }
        public string Land { get; set; }

        public string Name { get; set; }
        public string Vorname { get; set; }
        public string Telefon { get; set; }
        public string eMail { get; set; }
    }
    /// <summary>
    /// All members are strings, so a consumer must parse ParaId and SubId itself.
    /// ParameterMultiStateWithEnterMsg reads them with UInt16.TryParse, which turns unparsable text
    /// into 0.
    /// </summary>
    [Serializable]
    public class ParameterAction
    {
        public string ParaId { get; set; }
        public string SubId { get; set; }
        public string Value { get; set; }
        public string ConnectAddr { get; set; }
        public string Command { get; set; }
    }
    /// <summary>
    /// Adds no members. It is the type of MessageDependency, whose Value is compared as a string
    /// with the device value.
    /// </summary>
    [Serializable]
    public class ParameterCheck : ParameterAction
    {

    }

    public class ParameterValueStateSelection
    {
        public string Key { get; set; }
        public string Value { get; set; }
		public bool Selected { get; set; }
    }

    public class ParameterValueRegion
    {
        public float Begin { get; set; }
        public float End { get; set; }
        public string Value { get; set; }
    }
}
