using System.Data;

namespace Reports.Data;

public sealed class PatientsByAnalysesData : DataSet
{
    public PatientsByAnalysesData() : base(nameof(PatientsByAnalysesData)) => Tables.Add(Output);

    public OutputDataTable Output { get; } = new();

    public sealed class OutputDataTable : DataTable
    {
        public OutputDataTable() : base("Output")
        {
            Columns.Add("AnalysisType");
            Columns.Add("PatientName");
            Columns.Add("BirthYear");
            Columns.Add("SexualAbstinence");
            Columns.Add("Number", typeof(int));
            Columns.Add("PriceListItem");
            Columns.Add("Doctor");
        }

        public DataRow AddOutputRow(string analysisType, string patientName, string birthYear, string sexualAbstinence,
            int number, string priceListItem, string doctor) =>
            Rows.Add(analysisType, patientName, birthYear, sexualAbstinence, number, priceListItem, doctor);
    }
}
