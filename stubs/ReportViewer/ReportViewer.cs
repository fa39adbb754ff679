// Compile-time stand-in for the ReportViewer WinForms control (not served here; non-Windows builds only):
// the members this project uses. It takes only the data sets and parameters that the RDLC at ReportPath
// declares, and refuses a parameter declared without a Prompt (read-only to the report engine); it draws
// nothing. Not a WinForms Control (one can't be built without a display under Mono); the WindowsFormsHost
// in XAML still compiles with it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local,
        Remote,
    }

    public class ReportViewer
    {
        public ProcessingMode ProcessingMode { get; set; }

        public LocalReport LocalReport { get; } = new LocalReport();

        public void RefreshReport()
        {
        }
    }

    public class LocalReport
    {
        private readonly Dictionary<string, ReportParameter> parameters = new Dictionary<string, ReportParameter>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection(this);
        }

        public string ReportPath { get; set; }

        public ReportDataSourceCollection DataSources { get; }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                if (!CheckDeclared("ReportParameter", parameter.Name).Elements().Any(x => x.Name.LocalName == "Prompt"))
                {
                    throw new InvalidOperationException($"The report parameter '{parameter.Name}' is read-only and cannot be modified.");
                }
                this.parameters[parameter.Name] = parameter;
            }
        }

        public IList<ReportParameter> GetParameters() => parameters.Values.ToList();

        internal XElement CheckDeclared(string element, string name)
        {
            var declared = XDocument.Load(ReportPath).Descendants().FirstOrDefault(x => x.Name.LocalName == element && (string)x.Attribute("Name") == name);
            if (declared == null)
            {
                throw new ArgumentException($"{element} '{name}' is not declared in {ReportPath}.");
            }
            return declared;
        }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
        private readonly LocalReport report;

        internal ReportDataSourceCollection(LocalReport report)
        {
            this.report = report;
        }

        protected override void InsertItem(int index, ReportDataSource item)
        {
            report.CheckDeclared("DataSet", item.Name);
            base.InsertItem(index, item);
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; set; }

        public List<string> Values { get; }
    }
}
