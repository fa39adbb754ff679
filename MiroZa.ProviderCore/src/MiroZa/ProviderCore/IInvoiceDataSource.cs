/*
 * GetInvoices returns a list of InvoiceData, and ignoredInvoices is optional, defaulting to null.
 */
using System.Collections.Generic;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore
{
    public interface IInvoiceDataSource
    {
        List<InvoiceData> GetInvoices(List<string> ignoredInvoices = null);
    }
}
