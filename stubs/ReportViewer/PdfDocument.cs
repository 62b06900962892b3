// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// writes text lines as a minimal PDF, one page per list; Courier with a windows-1251 encoding, so Cyrillic shows.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Reporting.WinForms;

internal static class PdfDocument
{
    private static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);

    public static byte[] Write(IList<List<string>> pages)
    {
        var cyrillic = Enumerable.Range(0, 32).Select(i => 10017 + i + (i >= 6 ? 1 : 0)).ToList();
        var objects = new List<string>
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            $"<< /Type /Pages /Kids [{string.Join(" ", pages.Select((_, i) => $"{4 + 2 * i} 0 R"))}] /Count {pages.Count} >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Courier /FirstChar 32 /LastChar 255 /Widths ["
            + string.Join(" ", Enumerable.Repeat("600", 224))
            + "] /Encoding << /Type /Encoding /BaseEncoding /WinAnsiEncoding /Differences [168 /afii10023 184 /afii10071 185 /afii61352 192 "
            + string.Join(" ", cyrillic.Select(x => $"/afii{x}").Concat(cyrillic.Select(x => $"/afii{x + 48}")))
            + "] >> >>"
        };

        foreach (var page in pages)
        {
            var text = "BT /F1 9 Tf 12 TL 40 800 Td"
                       + string.Concat(page.Select(x => $" ({x.Replace(@"\", @"\\").Replace("(", @"\(").Replace(")", @"\)")}) '"))
                       + " ET";
            objects.Add($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents {objects.Count + 2} 0 R >>");
            objects.Add($"<< /Length {text.Length} >>\nstream\n{text}\nendstream");
        }

        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Count; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }

        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Count + 1}\n0000000000 65535 f \n");
        offsets.ForEach(x => pdf.Append($"{x:D10} 00000 n \n"));
        pdf.Append($"trailer\n<< /Size {objects.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");

        return Cp1251.GetBytes(pdf.ToString());
    }
}
