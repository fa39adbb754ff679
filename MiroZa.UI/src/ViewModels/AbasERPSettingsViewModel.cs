/*
 * Holds the ABAS ERP converter's settings and builds its data source from them. AbasERPApplication
 * owns one AbasERPSettingsViewModel and fills it from the stored JSON only while this converter is
 * the stored DataSourceApp. It shows that object as the editing screen and writes it back through
 * SettingsJson. DataSource builds a new AbasERP reader from the current values on every read.
 */
using Caliburn.Micro;
using MiroZa.ProviderCore;
using MiroZa.ProviderCore.DataConverter;
using Nav.Gov.Hu.OSA;
using Newtonsoft.Json;

namespace MiroZa.UI.ViewModels
{
    /// <summary>
    /// Settings of the ABAS ERP converter: the export folder and the supplier data every invoice
    /// head carries.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class AbasERPSettingsViewModel : Screen
    {
        /// <summary>
        /// With MemberSerialization.OptIn, only members marked like this one reach the stored JSON,
        /// so Screen's own properties stay out of it.
        /// </summary>
        [JsonProperty]
        public string BaseDirectory { get; set; }

        [JsonProperty]
        public TaxNumberType SupplierTaxNumber { get; set; } = new TaxNumberType();

        [JsonProperty]
        public string SupplierName { get; set; }

        [JsonProperty]
        public SimpleAddressType SupplierAddress { get; set; } = new SimpleAddressType { countryCode = "HU" };
    }

    public class AbasERPApplication : ConverterApplication
    {
        private AbasERPSettingsViewModel settings = new AbasERPSettingsViewModel();

        public AbasERPApplication()
        {
            // The stored settings are this converter's only while it is the stored data source.
            if (Properties.Settings.Default.DataSourceApp == Name)
            {
                // PopulateObject writes only the keys present in the JSON onto the existing
                // object, so a missing key keeps its default, such as the HU country code.
                JsonConvert.PopulateObject(Properties.Settings.Default.DataSourceAppSettings, settings);
            }
        }

        public override string Name => "ABAS ERP";

        public override Screen ViewModel => settings;

        public override IInvoiceDataSource DataSource => new AbasERP(settings.BaseDirectory)
        {
            SupplierInfo = new SupplierInfoType
            {
                supplierTaxNumber = settings.SupplierTaxNumber,
                supplierName = settings.SupplierName,
                supplierAddress = new AddressType { Item = settings.SupplierAddress }
            }
        };

        public override string SettingsJson() => JsonConvert.SerializeObject(settings);
    }
}
