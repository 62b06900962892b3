using System.Data;

namespace Reports.Data;

public sealed class CommonData : DataSet
{
    public CommonData() : base(nameof(CommonData))
    {
        Tables.Add(Output);
        Tables.Add(Mar);
    }

    public OutputDataTable Output { get; } = new();

    public MarDataTable Mar { get; } = new();

    public sealed class OutputDataTable : DataTable
    {
        public OutputDataTable() : base("Output")
        {
            foreach (var column in new[] { "PatientName", "BirthYear", "SexualAbstinence", "CreationDate", "AnalysisName",
                         "Conclusion", "Doctor", "Phone", "Email", "Executor", "Note" })
            {
                Columns.Add(column);
            }
        }

        public DataRow AddOutputRow(string patientName, string birthYear, string sexualAbstinence, string creationDate,
            string analysisName, string conclusion, string doctor, string phone, string email, string executor, string note) =>
            Rows.Add(patientName, birthYear, sexualAbstinence, creationDate, analysisName, conclusion, doctor, phone, email, executor, note);
    }

    public sealed class MarDataTable : DataTable
    {
        public MarDataTable() : base("Mar") => Columns.Add("Reference");

        public DataRow AddMarRow(string reference) => Rows.Add(reference);
    }
}
