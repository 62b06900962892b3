/*
 * Turns the stored Gistoni results XML into report data for the simple report template, the same
 * template BioProducer uses. The header comes from CreateCommonData with a fixed title. The table
 * holds four rows, ZrelieSpermatozoidi, Dekondensa, NezreliyHromatin and StepOfCondAndStab, each
 * with the label and default text from Gistoni's static members.
 */
using System.Collections.Generic;
using Core.Converters;
using Core.Extensions;

using Reports;
using Reports.ReportGenerator;
using WinUI.Analyses.Additional;

namespace WinUI.Analyses.DataProducers.Additional
{
    public sealed class GistoniProducer : DataProducer
    {
        public GistoniProducer(AnalysisViewModel model) : base(model) { }

        protected override string ReportPath
        {
            get
            {
                return ReportTemplatesPathes.SimpleReport;
            }
        }

        protected override List<ReportData> CreateReportData()
        {
            var data = XmlConverter<Gistoni>.ConvertFromXml(Model.Model.Results);
            // tireFields holds the property names ForceValidate reported; a row's last argument is
            // true only when the name NameOf gives for that property is in this set.
            var tireFields = data.ForceValidate();

            var commonData = CreateCommonData("АНОМАЛЬНАЯ КОНДЕНСАЦИЯ ХРОМАТИНА СПЕРМАТОЗОИДОВ");

            var tableData = new Reports.Data.TableData();
            tableData.Output.AddOutputRow(Gistoni.ZrelieSpermatozoidiName, data.ZrelieSpermatozoidi,
                Gistoni.ZrelieSpermatozoidiDefault, tireFields.Contains(NameOf<Gistoni>.Property(x => x.ZrelieSpermatozoidi)));
            tableData.Output.AddOutputRow(Gistoni.DekondensaName, data.Dekondensa, Gistoni.DekondensaDefault,
                tireFields.Contains(NameOf<Gistoni>.Property(x => x.Dekondensa)));
            tableData.Output.AddOutputRow(Gistoni.NezreliyHromatinName, data.NezreliyHromatin,
                Gistoni.NezreliyHromatinDefault, tireFields.Contains(NameOf<Gistoni>.Property(x => x.NezreliyHromatin)));
            tableData.Output.AddOutputRow(Gistoni.StepOfCondAndStabName, data.StepOfCondAndStab,
                Gistoni.StepOfCondAndStabDefault, tireFields.Contains(NameOf<Gistoni>.Property(x => x.StepOfCondAndStab)));
            
            // Rows go under "TableData" and the header under "CommonData", the same two keys every
            // other producer here returns.
            return new List<ReportData>
            {
                new ReportData { DataTableName = "CommonData", Data = commonData.Output },
                new ReportData { DataTableName = "TableData", Data = tableData.Output }
            };
        }
    }
}
