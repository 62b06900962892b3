// Stands in for Microsoft ReportViewer (Microsoft.Reporting.WinForms), which NuGet does not serve here:
// writes text lines as one EMF page (a header, an EMR_EXTTEXTOUTW record per line, EMR_EOF) for printing.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms;

internal static class EmfPage
{
    private const int Width = 827;
    private const int Height = 1169;
    private const int LineHeight = 18;
    private const int CharWidth = 8;

    public static byte[] Write(List<string> lines)
    {
        var records = new MemoryStream();
        var writer = new BinaryWriter(records);
        var count = 2;
        for (var i = 0; i < lines.Count; i++)
        {
            if (lines[i].Length == 0)
            {
                continue;
            }

            var text = Encoding.Unicode.GetBytes(lines[i]);
            var offDx = 76 + (text.Length + 3) / 4 * 4;
            Write(writer, 84, offDx + 4 * lines[i].Length, 0, 0, -1, -1, 1);
            writer.Write(1f);
            writer.Write(1f);
            Write(writer, 40, 30 + i * LineHeight, lines[i].Length, 76, 0, 0, 0, -1, -1, offDx);
            writer.Write(text);
            writer.Write(new byte[offDx - 76 - text.Length]);
            for (var c = 0; c < lines[i].Length; c++)
            {
                writer.Write(CharWidth);
            }

            count++;
        }

        Write(writer, 14, 20, 0, 16, 20);

        var page = new MemoryStream();
        var header = new BinaryWriter(page);
        Write(header, 1, 88, 0, 0, Width - 1, Height - 1, 0, 0, 20999, 29699, 0x464D4520, 0x10000, 88 + (int)records.Length, count);
        header.Write((short)1);
        header.Write((short)0);
        Write(header, 0, 0, 0, Width, Height, 210, 297);
        records.WriteTo(page);

        return page.ToArray();
    }

    private static void Write(BinaryWriter writer, params int[] values)
    {
        foreach (var value in values)
        {
            writer.Write(value);
        }
    }
}
