using System.Data;

namespace Reports.Data;

public sealed class SpermoData : DataSet
{
    public SpermoData() : base(nameof(SpermoData))
    {
        Tables.Add(Output);
        Tables.Add(ExtendedData);
    }

    public OutputDataTable Output { get; } = new();

    public ExtendedDataDataTable ExtendedData { get; } = new();

    public sealed class OutputDataTable : DataTable
    {
        public OutputDataTable() : base("Output")
        {
            foreach (var column in new[] { "PatientName", "BirthYear", "SexualAbstinence", "CreationDate", "Conclusion",
                         "Obiem", "VneshniyVid", "Consistence", "Ph", "Razjijenie", "SpermCountInOne", "SpermCountAll",
                         "ProgressMovement", "FastForwardMove", "SlowForwardMove", "NotForwardMove", "NotSpermoMove",
                         "Jiznesposob", "NormalForms", "PatologyForms", "GolovkaDefects", "MiddlePartDefects", "HvostDefects",
                         "MixedPatology", "NezrelieKletki", "Leiko", "Eritro", "Epiteali", "Lipoidi", "Agglutina", "Agrega",
                         "Doctor", "Phone", "Email", "Executor", "Note" })
            {
                Columns.Add(column);
            }
        }

        public DataRow AddOutputRow(string patientName, string birthYear, string sexualAbstinence, string creationDate,
            string conclusion, string obiem, string vneshniyVid, string consistence, string ph, string razjijenie,
            string spermCountInOne, string spermCountAll, string progressMovement, string fastForwardMove,
            string slowForwardMove, string notForwardMove, string notSpermoMove, string jiznesposob, string normalForms,
            string patologyForms, string golovkaDefects, string middlePartDefects, string hvostDefects,
            string mixedPatology, string nezrelieKletki, string leiko, string eritro, string epiteali, string lipoidi,
            string agglutina, string agrega, string doctor, string phone, string email, string executor, string note) =>
            Rows.Add(patientName, birthYear, sexualAbstinence, creationDate, conclusion, obiem, vneshniyVid, consistence,
                ph, razjijenie, spermCountInOne, spermCountAll, progressMovement, fastForwardMove, slowForwardMove,
                notForwardMove, notSpermoMove, jiznesposob, normalForms, patologyForms, golovkaDefects, middlePartDefects,
                hvostDefects, mixedPatology, nezrelieKletki, leiko, eritro, epiteali, lipoidi, agglutina, agrega, doctor,
                phone, email, executor, note);
    }

    public sealed class ExtendedDataDataTable : DataTable
    {
        public ExtendedDataDataTable() : base("ExtendedData") => Columns.Add("IsSpermogrammaByKruger", typeof(bool));

        public DataRow AddExtendedDataRow(bool isSpermogrammaByKruger) => Rows.Add(isSpermogrammaByKruger);
    }
}
