/*
 * Classes that XmlSerializer maps to and from an invoice data document in the data and base schema
 * namespaces. InvoiceData is the root element. It holds an InvoiceMainType, whose invoice entries
 * each split into a head (supplier, customer, details), lines and a summary, with each amount
 * paired with a HUF variant. The classes only hold values: no property here computes, checks or
 * converts anything. Optional value-type elements use a paired Specified flag that must be true
 * for the element to be written. Object-typed Item members pick their element from the runtime
 * type they hold.
 */
namespace Nav.Gov.Hu.OSA
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The root element is named InvoiceData, taken from the class name because XmlRoot gives no
    /// name. AnonymousType keeps it from being a named schema type, and all of its members come
    /// from InvoiceDataType.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    [XmlRoot(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IsNullable = false)]
    public class InvoiceData : InvoiceDataType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceDataType
    {
        private string invoiceNumberField;
        private string invoiceIssueDateField;
        private bool completenessIndicatorField;
        private InvoiceMainType invoiceMainField;

        public string invoiceNumber
        {
            get => this.invoiceNumberField;
            set => this.invoiceNumberField = value;
        }

        /// <summary>
        /// Kept as a string, so the text is written exactly as assigned; unlike
        /// DateIntervalParamType, no date formatting or parsing happens.
        /// </summary>
        public string invoiceIssueDate
        {
            get => this.invoiceIssueDateField;
            set => this.invoiceIssueDateField = value;
        }

        /// <summary>
        /// Has no Specified flag, so it is always written, and it is false when never set.
        /// </summary>
        public bool completenessIndicator
        {
            get => this.completenessIndicatorField;
            set => this.completenessIndicatorField = value;
        }

        /// <summary>
        /// A null value leaves the invoiceMain element out entirely.
        /// </summary>
        public InvoiceMainType invoiceMain
        {
            get => this.invoiceMainField;
            set => this.invoiceMainField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceMainType
    {
        private object[] itemsField;

        /// <summary>
        /// The only mapping is invoice to InvoiceType, so every entry must be an InvoiceType, and
        /// any other object makes serialisation fail. Each entry is written as a sibling invoice
        /// element with no wrapper, in array order, and reading fills the array the same way.
        /// </summary>
        [XmlElement("invoice", typeof(InvoiceType))]
        public object[] Items
        {
            get => this.itemsField;
            set => this.itemsField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceType
    {
        private InvoiceHeadType invoiceHeadField;
        private LinesType invoiceLinesField;
        private SummaryType invoiceSummaryField;

        public InvoiceHeadType invoiceHead
        {
            get => this.invoiceHeadField;
            set => this.invoiceHeadField = value;
        }

        public LinesType invoiceLines
        {
            get => this.invoiceLinesField;
            set => this.invoiceLinesField = value;
        }

        public SummaryType invoiceSummary
        {
            get => this.invoiceSummaryField;
            set => this.invoiceSummaryField = value;
        }
    }

    /// <summary>
    /// Head of an invoice: supplierInfo, customerInfo and invoiceDetail, each omitted from the XML
    /// when null.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceHeadType
    {
        private SupplierInfoType supplierInfoField;
        private CustomerInfoType customerInfoField;
        private InvoiceDetailType invoiceDetailField;

        public SupplierInfoType supplierInfo
        {
            get => this.supplierInfoField;
            set => this.supplierInfoField = value;
        }

        public CustomerInfoType customerInfo
        {
            get => this.customerInfoField;
            set => this.customerInfoField = value;
        }

        public InvoiceDetailType invoiceDetail
        {
            get => this.invoiceDetailField;
            set => this.invoiceDetailField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SupplierInfoType
    {
        /// <summary>
        /// The supplier's tax number uses the base-namespace TaxNumberType directly, while the
        /// customer side wraps its tax number inside CustomerVatDataType.
        /// </summary>
        private TaxNumberType supplierTaxNumberField;
        private string supplierNameField;
        private AddressType supplierAddressField;

        public TaxNumberType supplierTaxNumber
        {
            get => this.supplierTaxNumberField;
            set => this.supplierTaxNumberField = value;
        }

        public string supplierName
        {
            get => this.supplierNameField;
            set => this.supplierNameField = value;
        }

        public AddressType supplierAddress
        {
            get => this.supplierAddressField;
            set => this.supplierAddressField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class CustomerInfoType
    {
        private CustomerVatStatusType customerVatStatusField;
        private CustomerVatDataType customerVatDataField;
        private string customerNameField;
        private AddressType customerAddressField;

        public CustomerVatStatusType customerVatStatus
        {
            get => this.customerVatStatusField;
            set => this.customerVatStatusField = value;
        }

        /// <summary>
        /// A null value omits the customerVatData element; when it is set, its Item must be a
        /// CustomerTaxNumberType.
        /// </summary>
        public CustomerVatDataType customerVatData
        {
            get => this.customerVatDataField;
            set => this.customerVatDataField = value;
        }

        public string customerName
        {
            get => this.customerNameField;
            set => this.customerNameField = value;
        }

        public AddressType customerAddress
        {
            get => this.customerAddressField;
            set => this.customerAddressField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class CustomerVatDataType
    {
        private object itemField;
        private ItemChoiceType itemElementNameField;

        /// <summary>
        /// customerTaxNumber is the only mapping, so Item must hold a CustomerTaxNumberType.
        /// XmlChoiceIdentifier reads ItemElementName to pick the element name. ItemChoiceType has
        /// one member, which is also its default, so that property never needs setting.
        /// </summary>
        [XmlElement("customerTaxNumber", typeof(CustomerTaxNumberType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }

        /// <summary>
        /// XmlIgnore keeps this property off the wire; the serializer reads it only to choose
        /// Item's element name.
        /// </summary>
        [XmlIgnore]
        public ItemChoiceType ItemElementName
        {
            get => this.itemElementNameField;
            set => this.itemElementNameField = value;
        }
    }

    /// <summary>
    /// IncludeInSchema false keeps this enum out of generated schemas; it exists only to name the
    /// chosen element for XmlChoiceIdentifier.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        customerTaxNumber
    }

    /// <summary>
    /// Adds no members. The subclass gives the customer tax number its own type in the data
    /// namespace, and that type is what CustomerVatDataType.Item accepts.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class CustomerTaxNumberType : TaxNumberType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class InvoiceDetailType
    {
        private InvoiceCategoryType invoiceCategoryField;
        private string invoiceDeliveryDateField;
        private string currencyCodeField;
        private decimal exchangeRateField;
        private PaymentMethodType paymentMethodField;
        private bool paymentMethodFieldSpecified;
        private InvoiceAppearanceType invoiceAppearanceField;

        public InvoiceCategoryType invoiceCategory
        {
            get => this.invoiceCategoryField;
            set => this.invoiceCategoryField = value;
        }

        public string invoiceDeliveryDate
        {
            get => this.invoiceDeliveryDateField;
            set => this.invoiceDeliveryDateField = value;
        }

        public string currencyCode
        {
            get => this.currencyCodeField;
            set => this.currencyCodeField = value;
        }

        /// <summary>
        /// Has no Specified flag, so exchangeRate is always written, and it is 0 when never set.
        /// </summary>
        public decimal exchangeRate
        {
            get => this.exchangeRateField;
            set => this.exchangeRateField = value;
        }

        /// <summary>
        /// Written only when paymentMethodSpecified is true. For example, setting paymentMethod to
        /// CASH alone writes nothing, because the flag stays false. Reading a document that has the
        /// element sets the flag to true.
        /// </summary>
        public PaymentMethodType paymentMethod
        {
            get => this.paymentMethodField;
            set => this.paymentMethodField = value;
        }

        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; XmlSerializer finds it by the member
        /// name paymentMethod followed by Specified.
        /// </summary>
        [XmlIgnore]
        public bool paymentMethodSpecified
        {
            get => this.paymentMethodFieldSpecified;
            set => this.paymentMethodFieldSpecified = value;
        }

        /// <summary>
        /// Always written, and PAPER, the first member, when never set.
        /// </summary>
        public InvoiceAppearanceType invoiceAppearance
        {
            get => this.invoiceAppearanceField;
            set => this.invoiceAppearanceField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LinesType
    {
        private bool mergedItemIndicatorField;
        private LineType[] lineField;

        /// <summary>
        /// mergedItemIndicator and LineType.lineExpressionIndicator have no Specified flag, so both
        /// are always written, and both are false when unset.
        /// </summary>
        public bool mergedItemIndicator
        {
            get => this.mergedItemIndicatorField;
            set => this.mergedItemIndicatorField = value;
        }

        /// <summary>
        /// XmlElement on an array writes each LineType as a line element directly inside
        /// invoiceLines, with no wrapper, and a null array writes no line elements.
        /// ManageAnnulmentRequest.annulmentOperations works differently: it uses XmlArrayItem and
        /// so gets a wrapper element.
        /// </summary>
        [XmlElement("line")]
        public LineType[] line
        {
            get => this.lineField;
            set => this.lineField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineType
    {
        private string lineNumberField;
        private bool lineExpressionIndicatorField;
        private string lineDescriptionField;
        private decimal quantityField;
        private bool quantityFieldSpecified;
        private UnitOfMeasureType unitOfMeasureField;
        private bool unitOfMeasureFieldSpecified;
        private string unitOfMeasureOwnField;
        private decimal unitPriceField;
        private bool unitPriceFieldSpecified;
        private decimal unitPriceHUFField;
        private bool unitPriceHUFFieldSpecified;
        private object itemField;

        /// <summary>
        /// Held as text with the XML Schema nonNegativeInteger type, so the number is written as
        /// the string that was assigned.
        /// </summary>
        [XmlElement(DataType = "nonNegativeInteger")]
        public string lineNumber
        {
            get => this.lineNumberField;
            set => this.lineNumberField = value;
        }

        public bool lineExpressionIndicator
        {
            get => this.lineExpressionIndicatorField;
            set => this.lineExpressionIndicatorField = value;
        }

        public string lineDescription
        {
            get => this.lineDescriptionField;
            set => this.lineDescriptionField = value;
        }

        /// <summary>
        /// quantity, unitOfMeasure, unitPrice and unitPriceHUF each pair with a Specified flag, and
        /// each is written only when its flag is true. A line with quantity 3 but quantitySpecified
        /// false sends no quantity.
        /// </summary>
        public decimal quantity
        {
            get => this.quantityField;
            set => this.quantityField = value;
        }

        [XmlIgnore]
        public bool quantitySpecified
        {
            get => this.quantityFieldSpecified;
            set => this.quantityFieldSpecified = value;
        }

        public UnitOfMeasureType unitOfMeasure
        {
            get => this.unitOfMeasureField;
            set => this.unitOfMeasureField = value;
        }

        [XmlIgnore]
        public bool unitOfMeasureSpecified
        {
            get => this.unitOfMeasureFieldSpecified;
            set => this.unitOfMeasureFieldSpecified = value;
        }

        /// <summary>
        /// A plain string kept beside the enum unitOfMeasure; a null value omits it.
        /// </summary>
        public string unitOfMeasureOwn
        {
            get => this.unitOfMeasureOwnField;
            set => this.unitOfMeasureOwnField = value;
        }

        public decimal unitPrice
        {
            get => this.unitPriceField;
            set => this.unitPriceField = value;
        }

        [XmlIgnore]
        public bool unitPriceSpecified
        {
            get => this.unitPriceFieldSpecified;
            set => this.unitPriceFieldSpecified = value;
        }

        public decimal unitPriceHUF
        {
            get => this.unitPriceHUFField;
            set => this.unitPriceHUFField = value;
        }

        [XmlIgnore]
        public bool unitPriceHUFSpecified
        {
            get => this.unitPriceHUFFieldSpecified;
            set => this.unitPriceHUFFieldSpecified = value;
        }

        /// <summary>
        /// lineAmountsNormal is the only mapping, so Item must be a LineAmountsNormalType or null,
        /// and null writes no amounts element for the line.
        /// </summary>
        [XmlElement("lineAmountsNormal", typeof(LineAmountsNormalType))]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }
    }

    /// <summary>
    /// Line amounts: net, VAT and gross, each as an amount with its HUF counterpart, plus the rate.
    /// The values are stored as set; nothing here derives gross from net and VAT.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineAmountsNormalType
    {
        private LineNetAmountDataType lineNetAmountDataField;
        private VatRateType lineVatRateField;
        private LineVatDataType lineVatDataField;
        private LineGrossAmountDataType lineGrossAmountDataField;

        public LineNetAmountDataType lineNetAmountData
        {
            get => this.lineNetAmountDataField;
            set => this.lineNetAmountDataField = value;
        }

        /// <summary>
        /// A null value omits the lineVatRate element; when it is set, its Item holds the rate as a
        /// decimal.
        /// </summary>
        public VatRateType lineVatRate
        {
            get => this.lineVatRateField;
            set => this.lineVatRateField = value;
        }

        public LineVatDataType lineVatData
        {
            get => this.lineVatDataField;
            set => this.lineVatDataField = value;
        }

        public LineGrossAmountDataType lineGrossAmountData
        {
            get => this.lineGrossAmountDataField;
            set => this.lineGrossAmountDataField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineNetAmountDataType
    {
        /// <summary>
        /// This pair and the other net, VAT and gross pairs below have no Specified flags, so both
        /// values are always written, and each is 0 when unset.
        /// </summary>
        private decimal lineNetAmountField;
        private decimal lineNetAmountHUFField;

        public decimal lineNetAmount
        {
            get => this.lineNetAmountField;
            set => this.lineNetAmountField = value;
        }

        public decimal lineNetAmountHUF
        {
            get => this.lineNetAmountHUFField;
            set => this.lineNetAmountHUFField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineVatDataType
    {
        private decimal lineVatAmountField;
        private decimal lineVatAmountHUFField;

        public decimal lineVatAmount
        {
            get => this.lineVatAmountField;
            set => this.lineVatAmountField = value;
        }

        public decimal lineVatAmountHUF
        {
            get => this.lineVatAmountHUFField;
            set => this.lineVatAmountHUFField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class LineGrossAmountDataType
    {
        private decimal lineGrossAmountNormalField;
        private decimal lineGrossAmountNormalHUFField;

        public decimal lineGrossAmountNormal
        {
            get => this.lineGrossAmountNormalField;
            set => this.lineGrossAmountNormalField = value;
        }

        public decimal lineGrossAmountNormalHUF
        {
            get => this.lineGrossAmountNormalHUFField;
            set => this.lineGrossAmountNormalHUFField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateType
    {
        private object itemField;
        private ItemChoiceType2 itemElementNameField;

        /// <summary>
        /// Item must hold a boxed decimal, which is written as vatPercentage. ItemChoiceType2 has
        /// only that name, and it is the default, so ItemElementName needs no setting. Assigning an
        /// int or a double instead of a decimal does not match the typeof(decimal) mapping and
        /// makes serialisation fail.
        /// </summary>
        [XmlElement("vatPercentage", typeof(decimal))]
        [XmlChoiceIdentifier("ItemElementName")]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }

        [XmlIgnore]
        public ItemChoiceType2 ItemElementName
        {
            get => this.itemElementNameField;
            set => this.itemElementNameField = value;
        }
    }

    /// <summary>
    /// Same pattern as ItemChoiceType: a schema-hidden enum that only names the chosen element for
    /// VatRateType.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data", IncludeInSchema = false)]
    public enum ItemChoiceType2
    {
        vatPercentage
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryType
    {
        private object[] itemsField;

        /// <summary>
        /// Every entry must be a SummaryNormalType, and the entries are written as repeated
        /// summaryNormal elements with no wrapper.
        /// </summary>
        [XmlElement("summaryNormal", typeof(SummaryNormalType))]
        public object[] Items
        {
            get => this.itemsField;
            set => this.itemsField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryNormalType
    {
        private SummaryByVatRateType[] summaryByVatRateField;
        private decimal invoiceNetAmountField;
        private decimal invoiceNetAmountHUFField;
        private decimal invoiceVatAmountField;
        private decimal invoiceVatAmountHUFField;

        /// <summary>
        /// Writes one summaryByVatRate element per entry, with no wrapper. The invoice totals below
        /// are separate stored values, not sums computed from these entries.
        /// </summary>
        [XmlElement("summaryByVatRate")]
        public SummaryByVatRateType[] summaryByVatRate
        {
            get => this.summaryByVatRateField;
            set => this.summaryByVatRateField = value;
        }

        public decimal invoiceNetAmount
        {
            get => this.invoiceNetAmountField;
            set => this.invoiceNetAmountField = value;
        }

        public decimal invoiceNetAmountHUF
        {
            get => this.invoiceNetAmountHUFField;
            set => this.invoiceNetAmountHUFField = value;
        }

        public decimal invoiceVatAmount
        {
            get => this.invoiceVatAmountField;
            set => this.invoiceVatAmountField = value;
        }

        public decimal invoiceVatAmountHUF
        {
            get => this.invoiceVatAmountHUFField;
            set => this.invoiceVatAmountHUFField = value;
        }
    }

    /// <summary>
    /// Breakdown for one rate: the rate plus its net, VAT and gross amounts, each with a HUF
    /// variant.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class SummaryByVatRateType
    {
        private VatRateType vatRateField;
        private VatRateNetDataType vatRateNetDataField;
        private VatRateVatDataType vatRateVatDataField;
        private VatRateGrossDataType vatRateGrossDataField;

        public VatRateType vatRate
        {
            get => this.vatRateField;
            set => this.vatRateField = value;
        }

        public VatRateNetDataType vatRateNetData
        {
            get => this.vatRateNetDataField;
            set => this.vatRateNetDataField = value;
        }

        public VatRateVatDataType vatRateVatData
        {
            get => this.vatRateVatDataField;
            set => this.vatRateVatDataField = value;
        }

        public VatRateGrossDataType vatRateGrossData
        {
            get => this.vatRateGrossDataField;
            set => this.vatRateGrossDataField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateNetDataType
    {
        private decimal vatRateNetAmountField;
        private decimal vatRateNetAmountHUFField;

        public decimal vatRateNetAmount
        {
            get => this.vatRateNetAmountField;
            set => this.vatRateNetAmountField = value;
        }

        public decimal vatRateNetAmountHUF
        {
            get => this.vatRateNetAmountHUFField;
            set => this.vatRateNetAmountHUFField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateVatDataType
    {
        private decimal vatRateVatAmountField;
        private decimal vatRateVatAmountHUFField;

        public decimal vatRateVatAmount
        {
            get => this.vatRateVatAmountField;
            set => this.vatRateVatAmountField = value;
        }

        public decimal vatRateVatAmountHUF
        {
            get => this.vatRateVatAmountHUFField;
            set => this.vatRateVatAmountHUFField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public class VatRateGrossDataType
    {
        private decimal vatRateGrossAmountField;
        private decimal vatRateGrossAmountHUFField;

        public decimal vatRateGrossAmount
        {
            get => this.vatRateGrossAmountField;
            set => this.vatRateGrossAmountField = value;
        }

        public decimal vatRateGrossAmountHUF
        {
            get => this.vatRateGrossAmountHUFField;
            set => this.vatRateGrossAmountHUFField = value;
        }
    }

    /// <summary>
    /// The three parts of a tax number as separate strings in the base namespace;
    /// CustomerTaxNumberType inherits all three.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class TaxNumberType
    {
        private string taxpayerIdField;
        private string vatCodeField;
        private string countyCodeField;

        public string taxpayerId
        {
            get => this.taxpayerIdField;
            set => this.taxpayerIdField = value;
        }

        public string vatCode
        {
            get => this.vatCodeField;
            set => this.vatCodeField = value;
        }

        public string countyCode
        {
            get => this.countyCodeField;
            set => this.countyCodeField = value;
        }
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class AddressType
    {
        private object itemField;

        /// <summary>
        /// simpleAddress is the only mapping, so Item must be a SimpleAddressType, and null omits
        /// the address content.
        /// </summary>
        [XmlElement("simpleAddress", typeof(SimpleAddressType))]
        public object Item
        {
            get => this.itemField;
            set => this.itemField = value;
        }
    }

    /// <summary>
    /// All four parts are strings, so a postal code keeps any leading zeros.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class SimpleAddressType
    {
        private string countryCodeField;
        private string postalCodeField;
        private string cityField;
        private string additionalAddressDetailField;

        public string countryCode
        {
            get => this.countryCodeField;
            set => this.countryCodeField = value;
        }

        public string postalCode
        {
            get => this.postalCodeField;
            set => this.postalCodeField = value;
        }

        public string city
        {
            get => this.cityField;
            set => this.cityField = value;
        }

        public string additionalAddressDetail
        {
            get => this.additionalAddressDetailField;
            set => this.additionalAddressDetailField = value;
        }
    }

    /// <summary>
    /// An address form with a street name and a public place category in place of a single detail
    /// line; all five fields are strings written as set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public class DetailedAddressType
    {
        private string countryCodeField;
        private string postalCodeField;
        private string cityField;
        private string streetNameField;
        private string publicPlaceCategoryField;

        public string countryCode
        {
            get => this.countryCodeField;
            set => this.countryCodeField = value;
        }

        public string postalCode
        {
            get => this.postalCodeField;
            set => this.postalCodeField = value;
        }

        public string city
        {
            get => this.cityField;
            set => this.cityField = value;
        }

        public string streetName
        {
            get => this.streetNameField;
            set => this.streetNameField = value;
        }

        public string publicPlaceCategory
        {
            get => this.publicPlaceCategoryField;
            set => this.publicPlaceCategoryField = value;
        }
    }
}
