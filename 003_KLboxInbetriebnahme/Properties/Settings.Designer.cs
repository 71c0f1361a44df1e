namespace KLboxInbetriebnahme.Properties
{
    /// <summary>
    /// Paths relative to the current folder, like BoxContent and InterfaceContent.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        // The factory dataset file that SerialInputCommand looks the serial number up in
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Werksdaten.dat")]
        public string FactoryDatasetFile
        {
            get { return (string)this["FactoryDatasetFile"]; }
            set { this["FactoryDatasetFile"] = value; }
        }

        // Each subfolder is a group of manuals, each PDF in it a manual (Model.AddDokumentationParameter)
        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("Anleitungen")]
        public string ManualsFolder
        {
            get { return (string)this["ManualsFolder"]; }
            set { this["ManualsFolder"] = value; }
        }
    }
}
