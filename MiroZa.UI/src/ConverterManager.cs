using MiroZa.UI.ViewModels;
using System.Linq;

namespace MiroZa.UI
{
    /// <summary>
    /// The converters on offer; each reads the stored settings when it is the stored data source.
    /// </summary>
    public static class ConverterManager
    {
        public static ConverterApplication[] Applications => new ConverterApplication[] { new AbasERPApplication() };

        public static ConverterApplication CurrentApplication => Applications.FirstOrDefault(x => x.Name == Properties.Settings.Default.DataSourceApp);
    }
}
