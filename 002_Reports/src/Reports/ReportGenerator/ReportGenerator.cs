/*
 * Renders a local report from the definition at data.ReportPath, either into a PDF result or as
 * EMF page images sent to the default printer. For printing, ExportAndPrint loads the data sources
 * and Export renders each page into a MemoryStream handed out by CreateStream. Print then draws
 * those streams one page per PrintPage event. The streams list and currentPageIndex are shared
 * instance state, so Export must run before Print, and print calls on one instance must not
 * overlap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using Microsoft.Reporting.WinForms;
using NLog;

namespace Reports.ReportGenerator;

public sealed class ReportGenerator : IReportGenerator
{
    private readonly Logger log = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Index into streams of the next page PrintPage draws; reset to 0 just before each print job.
    /// </summary>
    private int currentPageIndex;

    /// <summary>
    /// One stream per rendered page, filled through CreateStream; disposed and cleared at the end
    /// of every ExportAndPrint.
    /// </summary>
    private List<Stream> streams;

    public void ExportAndPrint(DataForExport data)
    {
        try
        {
            var report = new LocalReport
            {
                ReportPath = data.ReportPath
            };

            data.ReportDataList.ForEach(x =>
                report.DataSources.Add(new ReportDataSource(x.DataTableName, x.Data)));

            // Created before Export because the CreateStream callback appends each page to this
            // list.
            streams = new List<Stream>();
            Export(report);
            Print();
        }
        catch (Exception exception)
        {
            // Failures, including a missing printer, are only logged here, so the caller gets no
            // error back.
            log.Error(exception);
        }
        finally
        {
            streams.ForEach(x => x.Dispose());
            streams.Clear();
        }
    }

    public ExportResult ExportReportToPdf(DataForExport data)
    {
        var report = new LocalReport
        {
            ReportPath = data.ReportPath
        };

        foreach(var x in data.ReportDataList)
        {
            report.DataSources.Add(new ReportDataSource(x.DataTableName, x.Data));
        }

        report.Refresh();
        // Renders the whole document into one byte array; the renderer supplies the MIME type and
        // file extension.
        var pdf = report.Render("Pdf", string.Empty, out var contentType, out _, out var extension, out _, out _);

        return new ExportResult
        {
            ContentType = contentType,
            Data = pdf,
            Extension = extension
        };
    }

    /// <summary>
    /// Routine to provide to the report renderer, in order for it to
    /// stream its output.</summary>
    /// <param name="name">Name of the stream (will be file name if
    /// accessed via setup.Stream)</param>
    /// <param name="fileNameExtension">Extension indicating the output format</param>
    /// <param name="encoding">Encoding to be used</param>
    /// <param name="mimeType">Mime type</param>
    /// <param name="willSeek">Indicates whether seeks will be done
    /// on output stream</param>
    /// <returns></returns>
    private Stream CreateStream(string name,
        string fileNameExtension, Encoding encoding,
        string mimeType, bool willSeek)
    {
        // Called once per page by the renderer; the arguments are ignored, and the stream stays
        // open until ExportAndPrint disposes it.
        Stream stream = new MemoryStream();
        streams.Add(stream);

        return stream;
    }

    /// <summary>
    /// Export the given report as an EMF (Enhanced Metafile) file.</summary>
    /// <param name="report">Local report.</param>
    private void Export(LocalReport report)
    {
        const string deviceInfo =
            @"
            <DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
            </DeviceInfo>";

        report.Render("Image",
            deviceInfo, CreateStream,
            out _);

        // Rewinds every page stream so each Metafile reads its page from the start.
        streams.ForEach(x => x.Position = 0);
    }

    private void Print()
    {
        if (streams == null || streams.Count == 0)
        {
            throw new Exception("Error: no stream to print.");
        }

        var printDoc = new PrintDocument();
        printDoc.DefaultPageSettings = new PageSettings { Margins = new Margins(0, 0, 0, 0) };

        if (!printDoc.PrinterSettings.IsValid)
        {
            throw new Exception("Error: cannot find the default printer.");
        }

        // Orientation is set from the first page only: a page 1100 wide and 850 high makes the
        // whole job landscape.
        using (var pageImage = new Metafile(streams[0]))
        {
            // Rewinds after Metafile has read the stream, so PrintPage can read page one again.
            streams[0].Position = 0;
            printDoc.DefaultPageSettings.Landscape = pageImage.Width > pageImage.Height;
        }

        printDoc.PrintPage += PrintPage;
        currentPageIndex = 0;
        printDoc.Print();
    }

    private void PrintPage(object sender, PrintPageEventArgs ev)
    {
        var pageImage = new Metafile(streams[currentPageIndex]);

        var rectangle = new Rectangle(
            ev.PageBounds.Left,
            ev.PageBounds.Top,
            ev.PageBounds.Width,
            ev.PageBounds.Height);

        // Clears the page to white, then stretches the image over the full page bounds, since the
        // margins are zero.
        ev.Graphics.FillRectangle(Brushes.White, rectangle);
        ev.Graphics.DrawImage(pageImage, rectangle);
        pageImage.Dispose();

        currentPageIndex++;
        // With 3 streams, the third call leaves the index at 3, so HasMorePages is false and the
        // job ends.
        ev.HasMorePages = currentPageIndex < streams.Count;
    }
}
