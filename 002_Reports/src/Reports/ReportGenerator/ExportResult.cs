/*
 * Carries exported bytes together with their content type and file extension.
 */
namespace Reports.ReportGenerator;

public sealed class ExportResult
{
    public string ContentType { get; set; }
    public byte[] Data { get; set; }
    public string Extension { get; set; }
}
