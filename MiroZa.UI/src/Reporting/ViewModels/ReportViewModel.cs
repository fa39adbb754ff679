/*
 * A Screen that keeps an IReport and hands it to the ReportView once Caliburn.Micro reports the
 * view as ready.
 */
namespace MiroZa.UI.Reporting.ViewModels
{
    using Caliburn.Micro;

    public class ReportViewModel : Screen
    {
        private IReport report;

        public ReportViewModel(IReport report)
        {
            this.report = report;
        }

        protected override void OnViewReady(object view)
        {
            base.OnViewReady(view);
            ((Views.ReportView)view).Report = this.report;
        }
    }
}
