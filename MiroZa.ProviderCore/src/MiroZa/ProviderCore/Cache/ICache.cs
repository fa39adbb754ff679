/*
 * Cache of transaction models: read them all, add one, or change one invoice's status within a
 * transaction, with Metadata exposing the cache's last sync time.
 */
using System.Collections.Generic;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.Cache
{
    public interface ICache
    {
        ICacheMetadata Metadata { get; }

        IEnumerable<MiroZa.ProviderCore.Models.Transaction> GetTransactions();

        void AddTransaction(MiroZa.ProviderCore.Models.Transaction transaction);

        void UpdateInvoiceStatus(MiroZa.ProviderCore.Models.Transaction transaction, MiroZa.ProviderCore.Models.Invoice invoice, InvoiceStatusType newStatus);
    }
}
