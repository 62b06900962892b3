/*
 * Parses the stored Dnk results XML from the view model and builds the report data for the Dnk
 * template. That data is common header data under a fixed title and a table of three rows:
 * WithoutFragment, WithFragment and AverageScore. Each row takes its label and default text from
 * static members of Dnk and is flagged when the property's name is among those ForceValidate
 * returned.
 */
using System.Collections.Generic;
using Core.Converters;
using Core.Extensions;

using Reports;
using Reports.ReportGenerator;
using WinUI.Analyses.Additional;

namespace WinUI.Analyses.DataProducers.Additional
{
    public sealed class DnkProducer : DataProducer
    {
        public DnkProducer(AnalysisViewModel model) : base(model) { }

        protected override string ReportPath => ReportTemplatesPathes.Dnk;

        protected override List<ReportData> CreateReportData()
        {
            var data = XmlConverter<Dnk>.ConvertFromXml(Model.Model.Results);
            // Validation runs before any row is added, since each row's flag is read from this
            // result.
            var tireFields = data.ForceValidate();

            var commonData =
                CreateCommonData("Определение количественного показателя фрагментации ДНК сперматозоидов (научный метод)");

            var tableData = new Reports.Data.TableData();
            tableData.Output.AddOutputRow(Dnk.WithoutFragmentName, data.WithoutFragment,
                Dnk.WithoutFragmentDefault, tireFields.Contains(NameOf<Dnk>.Property(x => x.WithoutFragment)));
            tableData.Output.AddOutputRow(Dnk.WithFragmentName, data.WithFragment, Dnk.WithFragmentDefault,
                tireFields.Contains(NameOf<Dnk>.Property(x => x.WithFragment)));
            tableData.Output.AddOutputRow(Dnk.AverageScoreName, data.AverageScore, Dnk.AverageScoreDefault,
                tireFields.Contains(NameOf<Dnk>.Property(x => x.AverageScore)));

            return new List<ReportData>
            {
                new ReportData { DataTableName = "CommonData", Data = commonData.Output },
                new ReportData { DataTableName = "TableData", Data = tableData.Output }
            };
        }
    }
}
