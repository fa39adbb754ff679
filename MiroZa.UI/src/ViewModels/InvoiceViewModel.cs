using Caliburn.Micro;
using MiroZa.ProviderCore;
using MiroZa.UI.Properties;
using Nav.Gov.Hu.OSA;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace MiroZa.UI.ViewModels
{
    /// <summary>
    /// Lists the exported invoices that are not yet accepted or in progress, and sends the chosen
    /// ones.
    /// </summary>
    public class InvoiceViewModel : Screen
    {
        public delegate void InvoicesSentEventHandler();
        public event InvoicesSentEventHandler OnInvoicesSent;

        public TransactionManager TransactionManager { get; set; }

        public InvoiceViewModel(TransactionManager manager)
        {
            TransactionManager = manager;
        }

        public List<InvoiceItem> Invoices { get; set; }

        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                NotifyOfPropertyChange("IsBusy");
                NotifyOfPropertyChange("CanRefreshList");
                NotifyOfPropertyChange("CanSendInvoices");
            }
        }

        public bool CanRefreshList => !IsBusy;

        public bool CanSendInvoices => !IsBusy;

        protected override void OnViewReady(object view)
        {
            base.OnViewReady(view);
            // Loaded when the screen is first shown; RefreshList reads the export folder again.
            _ = RefreshList();
        }

        public async Task RefreshList()
        {
            try
            {
                IsBusy = true;
                // GetInvoices syncs the transactions first and blocks meanwhile.
                var invoices = await Task.Run(() => TransactionManager.GetInvoices());
                Invoices = invoices.Select(x => new InvoiceItem(x)).ToList();
                NotifyOfPropertyChange("Invoices");
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public async Task SendInvoices()
        {
            try
            {
                IsBusy = true;
                await TransactionManager.SendInvoices(Invoices.Where(x => x.IsSelected).Select(x => x.Invoice));
                OnInvoicesSent?.Invoke();
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
            finally
            {
                IsBusy = false;
            }
            // Sent invoices are now in progress, so the new list leaves them out.
            await RefreshList();
        }

        // A method of its own, so the ones above also run where WPF is missing (tests under Mono).
        private static void ShowError(string message)
        {
            MessageBox.Show(message, Resources.messagebox_error, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public class InvoiceItem
        {
            public InvoiceItem(InvoiceData invoice)
            {
                Invoice = invoice;
            }

            public InvoiceData Invoice { get; }

            public bool IsSelected { get; set; }

            // Read as InvoiceStatus reads them: from the normal summary of the first invoice.
            private SummaryNormalType Summary => (Invoice.invoiceMain.Items[0] as InvoiceType).invoiceSummary.Items[0] as SummaryNormalType;

            public decimal? NetAmount => Summary?.invoiceNetAmountHUF;

            public decimal? VatAmount => Summary?.invoiceVatAmountHUF;
        }
    }
}
