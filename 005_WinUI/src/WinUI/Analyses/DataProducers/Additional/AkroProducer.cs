/*
 * Reads the stored Akro results XML from the view model, validates it, and turns it into the two
 * data tables a report is built from. These are common header data under a fixed title and three
 * output rows. Each row carries the label, measured value and default text from Akro, plus a flag
 * that is set when ForceValidate listed that property in tireFields.
 */
using System.Collections.Generic;
using Core.Converters;
using Core.Extensions;

using Reports;
using Reports.ReportGenerator;
using WinUI.Analyses.Additional;

namespace WinUI.Analyses.DataProducers.Additional
{
    public sealed class AkroProducer : DataProducer
    {
        public AkroProducer(AnalysisViewModel model) : base(model) { }

        protected override string ReportPath => ReportTemplatesPathes.Akro;

        protected override List<ReportData> CreateReportData()
        {
            var data = XmlConverter<Akro>.ConvertFromXml(Model.Model.Results);
            // ForceValidate returns the property names the row flags below are looked up in, so it
            // has to run before any row is added.
            var tireFields = data.ForceValidate();

            var commonData =
                CreateCommonData(
                    "Исследование активности акрозина в сперматозоидах (научный метод)");

            var tableData = new Reports.Data.TableData();
            tableData.Output.AddOutputRow(Akro.ActivnostName, data.Aktivnost, Akro.ActivnostDefault,
                tireFields.Contains(NameOf<Akro>.Property(x => x.Aktivnost)));
            tableData.Output.AddOutputRow(Akro.IndexName, data.Index, Akro.IndexDefault,
                tireFields.Contains(NameOf<Akro>.Property(x => x.Index)));
            // Concatenation turns the count into text, so 40 is sent as "40*10^6"; the other rows
            // pass their value unchanged.
            tableData.Output.AddOutputRow(Akro.AllSpermCountName, data.AllSpermCount + "*10^6",
                Akro.AllSpermCountDefault, tireFields.Contains(NameOf<Akro>.Property(x => x.AllSpermCount)));

            return new List<ReportData>
            {
                new ReportData { DataTableName = "CommonData", Data = commonData.Output },
                new ReportData { DataTableName = "TableData", Data = tableData.Output }
            };
        }
    }
}
