/*
 * Typed user settings: each property reads or writes the entry of the ApplicationSettingsBase
 * store whose name is the same string, and the default value in the attribute applies until a user
 * value has been saved. The single shared instance is wrapped by Synchronized.
 */
using System.Configuration;

namespace ObraTix.Tools.FastrakApiTestApplication.Properties
{
    /// <summary>
    /// User settings of the program, edited in FormOptions and saved when the main window closes.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a wrapper whose property access is thread-safe.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("1")]
        public short ComPortNumber
        {
            get
            {
                // The key must match a declared property exactly, or the base class throws
                // SettingsPropertyNotFoundException; the unboxing cast works because the base
                // converts the default string to the property's type.
                return ((short)(this["ComPortNumber"]));
            }
            set
            {
                this["ComPortNumber"] = value;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("9600")]
        public int ComPortBaudrate
        {
            get
            {
                return ((int)(this["ComPortBaudrate"]));
            }
            set
            {
                this["ComPortBaudrate"] = value;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("0.5")]
        public double MinPointDistance
        {
            get
            {
                return ((double)(this["MinPointDistance"]));
            }
            set
            {
                this["MinPointDistance"] = value;
            }
        }
    }
}
