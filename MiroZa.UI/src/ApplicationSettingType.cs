/*
 * Lists the two kinds of application setting, with explicit numeric values 0 and 1.
 */
namespace MiroZa.UI
{
    public enum ApplicationSettingType
    {
        TechnicalUser = 0,
        InvoiceSource = 1,
    }
}
