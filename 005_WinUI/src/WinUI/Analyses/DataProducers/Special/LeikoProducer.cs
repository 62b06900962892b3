/*
 * Turns Leiko results stored as XML on the analysis into the simple report template. The results
 * are deserialised and validated, then returned as the shared header table plus one TableData row
 * for Leikocyti.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Converters;
using Core.Extensions;
using Reports.Data;
using Reports.ReportGenerator;
using WinUI.Analyses.Special;

namespace WinUI.Analyses.DataProducers.Special
{
    public sealed class LeikoProducer : DataProducer
    {
        public LeikoProducer(AnalysisViewModel model) : base(model)
        {
        }

        protected override String ReportPath
        {
            get { return ReportTemplatesPathes.SimpleReport; }
        }

        protected override List<ReportData> CreateReportData()
        {
            var leiko = XmlConverter<Leiko>.ConvertFromXml(Model.Model.Results);
            // ForceValidate returns the names of invalid properties. Invalid values are flagged in
            // their row rather than stopping the report.
            var invalidProperties = leiko.ForceValidate();

            var common = CreateCommonData("Лейкоскрин");
            var tableData = new TableData();
            // The value is concatenated with a fixed unit suffix into text. The last argument is
            // true only when Leikocyti's property name is among the invalid ones.
            tableData.Output.AddOutputRow(Leiko.LeikocytiName, leiko.Leikocyti+"млн./мл",
                Leiko.LeikocytiDefault, invalidProperties.Contains(NameOf<Leiko>.Property(x=>x.Leikocyti)));

            
            // The DataTableName values are the names under which the report template binds each
            // table.
            return new List<ReportData>
            {
                new ReportData{Data = common.Output, DataTableName = "CommonData"},
                new ReportData{Data = tableData.Output, DataTableName = "TableData"}
            };
        }
    }
}
