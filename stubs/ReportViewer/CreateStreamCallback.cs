// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// the callback that hands the renderer a stream for each rendered page.
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms;

public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);
