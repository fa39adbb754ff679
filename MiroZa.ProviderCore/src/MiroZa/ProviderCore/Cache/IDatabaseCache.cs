using System.Collections.Generic;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Cache
{
    /// <summary>
    /// The cache's own row models, as stored.
    /// </summary>
    public interface IDatabaseCache
    {
        void AddTransaction(Models.Transaction transaction);

        IEnumerable<Models.Transaction> GetCacheTransactions();

        void UpdateInvoiceStatus(Models.Invoice invoice, InvoiceStatusType newStatus);
    }
}
