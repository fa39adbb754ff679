/*
 * Lists invoice statuses fetched through the current TransactionManager and builds a status report
 * for a chosen date range. Refreshes run on the thread pool, at construction and whenever
 * RefreshList is called, and toggle IsRefreshing, which through Caliburn.Micro's Can-prefix
 * convention disables the refresh action while one runs. CreateReport opens a date dialog, filters
 * the list loaded so far and shows the report in a second modal dialog.
 */
using Caliburn.Micro;
using MiroZa.ProviderCore;
using MiroZa.UI.Models;
using MiroZa.UI.Reporting;
using MiroZa.UI.Reporting.ViewModels;
using MiroZa.UI.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Linq;

namespace MiroZa.UI.ViewModels
{
    public class QueryViewModel : Screen
    {
        private bool isRefreshing;
        private InvoiceStatus selectedInvoice;
        private TransactionManager transactionManager;
        public TransactionManager TransactionManager
        {
            get { return transactionManager; }
            set
            {
                // A running refresh keeps the manager it started with; the next one uses this.
                transactionManager = value;
            }
        }

        public QueryViewModel(TransactionManager manager)
        {
            TransactionManager = manager;
            _ = Task.Run(() => RefreshInvoices());
        }

        /// <summary>
        /// Awaits the manager's transactions and converts them with InvoiceStatus.GetStatuses; any
        /// failure, including a null manager, is written to Trace and the previous list stays in
        /// place.
        /// </summary>
        public async Task RefreshInvoices()
        {
            try
            {
                IsRefreshing = true;
                var transactions = await TransactionManager.GetTransactions();
                Invoices = InvoiceStatus.GetStatuses(transactions);
                // Invoices is an auto-property without notification, so the new list is announced
                // here.
                NotifyOfPropertyChange("Invoices");
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            finally
            {
                // In finally so the refresh action is enabled again even after a failure.
                IsRefreshing = false;
            }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                NotifyOfPropertyChange("IsRefreshing");
                // CanRefreshList is derived from this flag and has no setter of its own to notify.
                NotifyOfPropertyChange("CanRefreshList");
            }
        }
        public List<InvoiceStatus> Invoices { get; set; }
        public InvoiceStatus SelectedInvoice
        {
            get { return selectedInvoice; }
            set
            {
                selectedInvoice = value;
                NotifyOfPropertyChange("SelectedInvoice");
            }
        }
        /// <summary>
        /// Read by Caliburn.Micro as the guard of the RefreshList action.
        /// </summary>
        public bool CanRefreshList
        {
            get { return !IsRefreshing; }

        }

        public void RefreshList()
        {
            // Not awaited; errors are handled inside RefreshInvoices.
            _ = Task.Run(() => RefreshInvoices());
        }

        public void CreateReport()
        {
            var viewModel = new ReportOptionsDialogViewModel();
            var windowManager = new WindowManager();

            var settings = new Dictionary<string, object>
            {
                { "Title", Resources.report_dialog_title }
            };

            // ShowDialog returns a nullable bool; GetValueOrDefault turns null into false, so only
            // OK leads on to the report.
            var result = windowManager.ShowDialog(viewModel,null, settings);
            if (result.GetValueOrDefault())
            {
                // A date left at DateTime's default value skips the report.
                if (viewModel.DateFrom != default && viewModel.DateTo != default)
                {
                    DateTime from = viewModel.DateFrom;
                    DateTime to = viewModel.DateTo;

                    // A reversed range is swapped, so picking from day 20 to day 5 reports day 5
                    // through day 20.
                    if(from > to)
                    {
                        var temp = to;
                        to = from;
                        from = temp;
                    }

                    // Both ends inclusive; To carries a time of day, so invoices issued later that
                    // day on the last date are left out when IssueDate has a time part.
                    // Before the first load succeeds there are no invoices to report.
                    var filteredInvoices = (Invoices ?? new List<InvoiceStatus>()).Where(x => x.IssueDate <= to && x.IssueDate >= from);
                    var report = new StatusReport(filteredInvoices, from, to);

                    var reportSettings =  new Dictionary<string, object>
                    {
                        { "Title", Resources.report_tilte },
                        { "MinWidth", 670},
                        { "MinHeight", 450 },
                    };

                    // The report opens as a second modal dialog, at least 670 by 450.
                    windowManager.ShowDialog(new ReportViewModel(report), null, reportSettings);
                }
            }
        }
    }
}
