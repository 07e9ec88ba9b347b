using System.Configuration;

namespace Telvovio.WsDms.PubTool.Properties
{
    /// <summary>
    /// User settings of the tool: the template file loaded at the next start.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string TemplateFileName
        {
            get { return (string)this["TemplateFileName"]; }
            set { this["TemplateFileName"] = value; }
        }
    }
}
