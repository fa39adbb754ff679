/*
 * Exposes Amount as the fixed integer 5 for VAT sums.
 */
namespace MiroZa.ProviderCore.DataConverter.Abas
{
    public static class VatSum
    {
        public static int Amount { get { return 5; } }
    }
}
