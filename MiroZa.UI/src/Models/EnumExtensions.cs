/*
 * Lists the locales a user can choose and adds extension methods that turn each one into a display
 * name, a culture code or a Locale wrapper.
 */
namespace MiroZa.UI.Models
{
    using System;

    public enum AppLocale
    {
        Autodetermine,
        HuHu,
        EnUs,
    }

    public static class EnumExtensions
    {

        public static string GetName(this AppLocale language)
        {
            switch (language)
            {
                case AppLocale.Autodetermine:
                    // Only the Autodetermine label comes from the localized resources, while the
                    // two concrete locales keep fixed names in their own language.
                    return Properties.Resources.settings_autodetermine;
                case AppLocale.HuHu:
                    return "Magyar (hu-HU)";
                case AppLocale.EnUs:
                    return "English (en-US)";
                default:
                    // Any value outside the three declared members, such as a cast integer, ends
                    // up here.
                    throw new NotImplementedException();
            }
        }

        public static string GetCode(this AppLocale locale)
        {
            switch (locale)
            {
                case AppLocale.HuHu:
                    return "hu-HU";
                case AppLocale.EnUs:
                    return "en-US";
                // Autodetermine has no code of its own, so asking for one throws, and only HuHu
                // and EnUs return a culture code.
                case AppLocale.Autodetermine:
                    throw new InvalidOperationException();
                default:
                    throw new NotImplementedException();
            }
        }

        public static Locale ToLocale(this AppLocale locale)
        {
            return new Locale(locale);
        }
    }
}
