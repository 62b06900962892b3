// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// a plain renderer. It loads the .rdlc, checks that every data source is a data set the template declares (and the
// other way round) and that the rows have the declared fields, and renders the field values of each data set as text:
// "Pdf" as a PDF document, "Image" as EMF pages.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms;

public sealed class LocalReport
{
    private const int LinesPerPage = 60;
    private const int CharsPerLine = 95;

    public IList<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();

    public string ReportPath { get; set; }

    // The program builds its paths with backslashes (Templates\Default\X.rdlc).
    private string FilePath => (ReportPath ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar);

    public void Refresh() => Process();

    public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
        out string fileNameExtension, out string[] streams, out Warning[] warnings)
    {
        var pages = RenderPages(format, out mimeType, out fileNameExtension);
        encoding = null;
        streams = new string[0];
        warnings = new Warning[0];

        return pages[0];
    }

    public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
    {
        var pages = RenderPages(format, out var mimeType, out var extension);
        for (var i = 0; i < pages.Count; i++)
        {
            createStream($"{Path.GetFileNameWithoutExtension(FilePath)}_{i}", extension, null, mimeType, false)
                .Write(pages[i], 0, pages[i].Length);
        }

        warnings = new Warning[0];
    }

    private List<byte[]> RenderPages(string format, out string mimeType, out string extension)
    {
        var lines = Process()
            .SelectMany(x => x.Replace("\r", string.Empty).Split('\n'))
            .SelectMany(x => Enumerable.Range(0, Math.Max(1, (x.Length + CharsPerLine - 1) / CharsPerLine))
                .Select(i => x.Substring(i * CharsPerLine, Math.Min(CharsPerLine, x.Length - i * CharsPerLine))))
            .ToList();
        var pages = Enumerable.Range(0, (lines.Count + LinesPerPage - 1) / LinesPerPage)
            .Select(i => lines.Skip(i * LinesPerPage).Take(LinesPerPage).ToList())
            .ToList();

        switch (format)
        {
            case "Pdf":
                mimeType = "application/pdf";
                extension = "pdf";
                return new List<byte[]> { PdfDocument.Write(pages) };
            case "Image":
                mimeType = "image/x-emf";
                extension = "emf";
                return pages.Select(EmfPage.Write).ToList();
            default:
                throw new NotSupportedException($"The rendering extension '{format}' is not supported.");
        }
    }

    private List<string> Process()
    {
        if (!File.Exists(FilePath))
        {
            throw new FileNotFoundException($"The report definition '{ReportPath}' has not been found.", FilePath);
        }

        var report = XDocument.Load(FilePath).Root;
        var ns = report.Name.Namespace;
        if (report.Name.LocalName != "Report")
        {
            throw new InvalidDataException($"'{ReportPath}' is not a report definition.");
        }

        var dataSets = report.Element(ns + "DataSets")?.Elements(ns + "DataSet").ToList() ?? new List<XElement>();
        var undeclared = DataSources.FirstOrDefault(x => dataSets.All(d => (string)d.Attribute("Name") != x.Name));
        if (undeclared != null)
        {
            throw new ArgumentException($"The report definition '{ReportPath}' has no data set '{undeclared.Name}'.");
        }

        var lines = new List<string>();
        foreach (var dataSet in dataSets)
        {
            var name = (string)dataSet.Attribute("Name");
            var table = DataSources.FirstOrDefault(x => x.Name == name)?.Value
                ?? throw new InvalidOperationException($"A data source instance has not been supplied for the data source '{name}'.");
            var fields = dataSet.Element(ns + "Fields")?.Elements(ns + "Field")
                .Select(x => (Name: (string)x.Attribute("Name"), Column: (string)x.Element(ns + "DataField")))
                .ToList() ?? new List<(string Name, string Column)>();
            var missing = fields.FirstOrDefault(x => !table.Columns.Contains(x.Column));
            if (missing.Name != null)
            {
                throw new InvalidOperationException($"The data source '{name}' has no field '{missing.Column}'.");
            }

            lines.Add(name);
            foreach (DataRow row in table.Rows)
            {
                lines.Add(string.Empty);
                lines.AddRange(fields.Select(x => $"  {x.Name}: {row[x.Column]}"));
            }
        }

        return lines;
    }
}
