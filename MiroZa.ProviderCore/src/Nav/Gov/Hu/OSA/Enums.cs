/*
 * Enumerations used by the XML message classes of the invoice reporting API. Each enum's XmlType
 * puts it in one schema namespace, and XmlSerializer writes and reads each member by its exact
 * name, so renaming a member changes the text on the wire. XML text that matches no member makes
 * deserialisation fail. OriginalRequestVersionType is the only enum that maps members to different
 * text, through XmlEnum. A field of any of these types that is never set holds the first member,
 * because that member is 0.
 */
namespace Nav.Gov.Hu.OSA
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/annul")]
    public enum AnnulmentCodeType
    {
        ERRATIC_DATA,
        ERRATIC_INVOICE_NUMBER,
        ERRATIC_INVOICE_ISSUE_DATE,
        ERRATIC_ELECTRONIC_HASH_VALUE
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum AnnulmentVerificationStatusType
    {
        NOT_VERIFIABLE,
        VERIFICATION_PENDING,
        VERIFICATION_DONE,
        VERIFICATION_REJECTED
    }

    /// <summary>
    /// The result code enums sit in the NTCA common namespace, unlike the OSA enums around them;
    /// ResultCodeType and TechnicalResultCodeType share that namespace.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum BusinessResultCodeType
    {
        ERROR,
        WARN,
        INFO
    }

    /// <summary>
    /// CustomerInfoType.customerVatStatus has no Specified flag, so it is always written, and it is
    /// DOMESTIC when never set.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum CustomerVatStatusType
    {
        DOMESTIC,
        OTHER,
        PRIVATE_PERSON
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum IncorporationType
    {
        ORGANIZATION,
        SELF_EMPLOYED,
        TAXABLE_PERSON
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum InvoiceAppearanceType
    {
        PAPER,
        ELECTRONIC,
        EDI,
        UNKNOWN
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum InvoiceCategoryType
    {
        NORMAL,
        SIMPLIFIED,
        AGGREGATE
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum InvoiceDirectionType
    {
        INBOUND,
        OUTBOUND
    }

    /// <summary>
    /// This is separate from RequestStatusType. Both begin RECEIVED, PROCESSING, SAVED, but this
    /// one ends DONE, ABORTED and that one ends FINISHED, NOTIFIED. Casting between them by number
    /// therefore maps DONE to FINISHED and ABORTED to NOTIFIED.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum InvoiceStatusType
    {
        RECEIVED,
        PROCESSING,
        SAVED,
        DONE,
        ABORTED
    }

    /// <summary>
    /// ANNUL is the only member, so every AnnulmentOperationType.annulmentOperation is ANNUL
    /// whether it was set or not.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum ManageAnnulmentOperationType
    {
        ANNUL
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum ManageInvoiceOperationType
    {
        CREATE,
        MODIFY,
        STORNO
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum OriginalRequestVersionType
    {
        /// <summary>
        /// C# identifiers cannot be 1.0, so XmlEnum supplies the text: Item30 is written as 3.0,
        /// and reading 3.0 yields Item30.
        /// </summary>
        [XmlEnum("1.0")]
        Item10,
        [XmlEnum("1.1")]
        Item11,
        [XmlEnum("2.0")]
        Item20,
        [XmlEnum("3.0")]
        Item30
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/base")]
    public enum PaymentMethodType
    {
        TRANSFER,
        CASH,
        CARD,
        VOUCHER,
        OTHER
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum RequestStatusType
    {
        RECEIVED,
        PROCESSING,
        SAVED,
        FINISHED,
        NOTIFIED
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum ResultCodeType
    {
        OK,
        ERROR
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum SoftwareOperationType
    {
        LOCAL_SOFTWARE,
        ONLINE_SERVICE
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum SourceType
    {
        WEB,
        XML,
        MGM,
        OPG,
        OSZ
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/api")]
    public enum TaxpayerAddressTypeType
    {
        HQ,
        SITE,
        BRANCH
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/NTCA/1.0/common")]
    public enum TechnicalResultCodeType
    {
        CRITICAL,
        ERROR
    }

    [Serializable]
    [XmlType(Namespace = "http://schemas.nav.gov.hu/OSA/3.0/data")]
    public enum UnitOfMeasureType
    {
        PIECE,
        KILOGRAM,
        TON,
        KWH,
        DAY,
        HOUR,
        MINUTE,
        MONTH,
        LITER,
        KILOMETER,
        CUBIC_METER,
        METER,
        LINEAR_METER,
        CARTON,
        PACK,
        OWN
    }
}
