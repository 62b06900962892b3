/*
 * Pairs a DataTable with a separate name string for it.
 */
using System.Data;

namespace Reports.ReportGenerator;

public sealed class ReportData
{
    public DataTable Data { get; set; }
    public string    DataTableName { get; set; }
}
