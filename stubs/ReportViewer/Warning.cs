// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// a rendering warning; the plain renderer raises errors instead, so it reports none.
namespace Microsoft.Reporting.WinForms;

public sealed class Warning
{
}
