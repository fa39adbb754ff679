/*
 * Exposes Amount as the fixed integer 5 for gross sums.
 */
namespace MiroZa.ProviderCore.DataConverter.Abas
{
    public static class GrossSum
    {
        public static int Amount { get { return 5; } }
    }
}
