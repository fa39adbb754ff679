/*
 * Base for invoice sources: subclasses implement GetInvoices, optionally given ignored invoices,
 * and share a BaseDirectory that one constructor sets and the other leaves null.
 */
using System.Collections.Generic;
using Nav.Gov.Hu.OSA;

namespace MiroZa.ProviderCore.DataConverter
{
    public abstract class ConverterBase : IInvoiceDataSource
    {
        public string BaseDirectory { get; set; }

        public abstract List<InvoiceData> GetInvoices(List<string> ignoredInvoices = null);

        public ConverterBase(string baseDirectory)
        {
            BaseDirectory = baseDirectory;
        }

        public ConverterBase()
        {
        }
    }
}
