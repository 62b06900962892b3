// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// the rows given to the report data set of the same name.
using System.Data;

namespace Microsoft.Reporting.WinForms;

public sealed class ReportDataSource
{
    public ReportDataSource(string name, DataTable value)
    {
        Name = name;
        Value = value;
    }

    public string Name { get; }

    public DataTable Value { get; }
}
