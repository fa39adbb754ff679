using Caliburn.Micro;
using MiroZa.ProviderCore;

namespace MiroZa.UI
{
    /// <summary>
    /// An ERP whose invoice exports can be read; ViewModel edits its settings, which are stored
    /// as the JSON of SettingsJson.
    /// </summary>
    public abstract class ConverterApplication
    {
        public abstract string Name { get; }

        public abstract Screen ViewModel { get; }

        public abstract IInvoiceDataSource DataSource { get; }

        public abstract string SettingsJson();
    }
}
