using System.Data;

namespace Reports.Data;

public sealed class TableData : DataSet
{
    public TableData() : base(nameof(TableData)) => Tables.Add(Output);

    public OutputDataTable Output { get; } = new();

    public sealed class OutputDataTable : DataTable
    {
        public OutputDataTable() : base("Output")
        {
            Columns.Add("Name");
            Columns.Add("Value");
            Columns.Add("Default");
            Columns.Add("IsWarning", typeof(bool));
        }

        public DataRow AddOutputRow(string name, string value, string defaultValue, bool isWarning) =>
            Rows.Add(name, value, defaultValue, isWarning);
    }
}
