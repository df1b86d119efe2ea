/*
 * Declares the user-scoped settings stored through ApplicationSettingsBase, each with the default
 * used when no saved value exists. Every property reads and writes the indexer under its own name,
 * so renaming a property changes its storage key.
 */
using System.Configuration;

namespace EapConverter.Properties
{
    /// <summary>
    /// ユーザー設定
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// One shared instance, wrapped by Synchronized so that access is thread-safe.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("5")]
        public int AutoCnvMin
        {
            get => (int)this[nameof(AutoCnvMin)];
            set => this[nameof(AutoCnvMin)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoCnvDspInTaskTray
        {
            get => (bool)this[nameof(AutoCnvDspInTaskTray)];
            set => this[nameof(AutoCnvDspInTaskTray)] = value;
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoCnvAtStartup
        {
            get => (bool)this[nameof(AutoCnvAtStartup)];
            set => this[nameof(AutoCnvAtStartup)] = value;
        }

        /// <summary>
        /// The empty default means Japanese, as applied in Program.ApplyLanguage.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string Language
        {
            get => (string)this[nameof(Language)];
            set => this[nameof(Language)] = value;
        }
    }
}
