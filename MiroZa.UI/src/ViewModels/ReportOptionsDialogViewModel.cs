/*
 * Backs the modal date-range dialog used by QueryViewModel.CreateReport; OK and Cancel close it
 * with true or false, which becomes the result ShowDialog returns.
 */
using System;
using Caliburn.Micro;

namespace MiroZa.UI.ViewModels
{
    public class ReportOptionsDialogViewModel : Screen
    {
        private DateTime dateFrom;
        public DateTime DateFrom
        {
            get { return dateFrom; }
            set
            {
                dateFrom = value;
                NotifyOfPropertyChange("DateFrom");
            }
        }

        private DateTime dateTo;
        public DateTime DateTo
        {
            get { return dateTo; }
            set
            {
                dateTo = value;
                NotifyOfPropertyChange("DateTo");
            }
        }

        /// <summary>
        /// Defaults to the current month so far: opened on day 17 at 14:30, DateFrom is day 1 at
        /// midnight and DateTo is day 17 at 14:30.
        /// </summary>
        public ReportOptionsDialogViewModel()
        {
            DateTo = DateTime.Now;
            DateFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        }

        public void OK()
        {
            TryClose(true);
        }

        public void Cancel()
        {
            TryClose(false);
        }
    }
}
