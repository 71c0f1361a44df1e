namespace TALTEDEX.Parametereditor.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool LoadAllParameterOnStartup
        {
            get { return (bool)this["LoadAllParameterOnStartup"]; }
            set { this["LoadAllParameterOnStartup"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ParameterEditorMaximized
        {
            get { return (bool)this["ParameterEditorMaximized"]; }
            set { this["ParameterEditorMaximized"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ViewCustomList
        {
            get { return (bool)this["ViewCustomList"]; }
            set { this["ViewCustomList"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ViewName
        {
            get { return (bool)this["ViewName"]; }
            set { this["ViewName"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ViewValue
        {
            get { return (bool)this["ViewValue"]; }
            set { this["ViewValue"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ViewDescription
        {
            get { return (bool)this["ViewDescription"]; }
            set { this["ViewDescription"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ViewDataType
        {
            get { return (bool)this["ViewDataType"]; }
            set { this["ViewDataType"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("False")]
        public bool ViewMnemonik
        {
            get { return (bool)this["ViewMnemonik"]; }
            set { this["ViewMnemonik"] = value; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("True")]
        public bool ViewUserComment
        {
            get { return (bool)this["ViewUserComment"]; }
            set { this["ViewUserComment"] = value; }
        }
    }
}
