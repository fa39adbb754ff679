/*
 * Carries the ApplicationSettingType that a settings event is about; it is set once in the
 * constructor and is read-only.
 */
using System;

namespace MiroZa.UI
{
    public class ApplicationSettingsEventArgs : EventArgs
    {
        public ApplicationSettingsEventArgs(ApplicationSettingType settingType)
        {
            SettingType = settingType;
        }

        public ApplicationSettingType SettingType { get; }
    }
}
