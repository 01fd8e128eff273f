using System.Configuration;

namespace TeamTelemetry_F1_2021.Properties
{
    // User settings of the side-table font (used as Pro in Preferences), stored per user by .NET.
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("Arial Rounded MT Bold")]
        public string pFamilyFont
        {
            get { return (string)this["pFamilyFont"]; }
            set { this["pFamilyFont"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("20")]
        public double pSideTableFontSize
        {
            get { return (double)this["pSideTableFontSize"]; }
            set { this["pSideTableFontSize"] = value; }
        }
    }
}
