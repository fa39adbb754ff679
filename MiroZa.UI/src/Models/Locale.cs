/*
 * Wraps an AppLocale and reads its display name from GetName on every access; the parameterless
 * constructor leaves the value at Autodetermine.
 */
namespace MiroZa.UI.Models
{
    using System.Windows;

    public class Locale
    {
        public Locale()
        {
        }

        public Locale(AppLocale locale)
        {
            this.AppLocale = locale;
        }

        public AppLocale AppLocale { get; set; }

        public string Name
        {
            get => AppLocale.GetName();
        }
    }
}
