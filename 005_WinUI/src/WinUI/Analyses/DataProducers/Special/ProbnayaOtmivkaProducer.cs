/*
 * Turns ProbnayaOtmivka results stored as XML on the analysis into the simple report template. The
 * results are deserialised and validated, then returned as the shared header table plus one
 * TableData row for Concentration.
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
    public sealed class ProbnayaOtmivkaProducer : DataProducer
    {
        public ProbnayaOtmivkaProducer(AnalysisViewModel model) : base(model)
        {

        }

        protected override String ReportPath
        {
            get { return ReportTemplatesPathes.SimpleReport; }
        }

        protected override List<ReportData> CreateReportData()
        {
            var otmivka = XmlConverter<ProbnayaOtmivka>.ConvertFromXml(Model.Model.Results);
            // The names of invalid properties are kept so the row can be flagged; invalid input
            // still produces a report.
            var invalidProperties = otmivka.ForceValidate();

            var common = CreateCommonData("Пробная отмывка");
            var tableData = new TableData();
            // Concentration is passed as it stands, with no unit suffix. NameOf yields the same
            // property name that ForceValidate reports, so the Contains check sets the invalid
            // flag.
            tableData.Output.AddOutputRow(ProbnayaOtmivka.ConcentrationName, otmivka.Concentration,
                ProbnayaOtmivka.ConcentrationDefault, invalidProperties.Contains(NameOf<ProbnayaOtmivka>.Property(x=>x.Concentration)));


            // The table names "CommonData" and "TableData" must match the names the report
            // template expects.
            return new List<ReportData>
            {
                new ReportData{Data = common.Output, DataTableName = "CommonData"},
                new ReportData{Data = tableData.Output, DataTableName = "TableData"}
            };
        }
    }
}
