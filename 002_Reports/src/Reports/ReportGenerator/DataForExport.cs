/*
 * Bundles a list of ReportData entries with a report path string.
 */
using System.Collections.Generic;

namespace Reports.ReportGenerator;

public sealed class DataForExport
{
    public List<ReportData> ReportDataList { get; set; }

    public string ReportPath { get; set; }
}
