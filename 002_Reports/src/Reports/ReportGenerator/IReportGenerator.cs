namespace Reports.ReportGenerator;

public interface IReportGenerator
{
    void ExportAndPrint(DataForExport data);

    ExportResult ExportReportToPdf(DataForExport data);
}
