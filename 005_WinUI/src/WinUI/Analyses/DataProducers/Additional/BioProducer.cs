/*
 * Builds report data for the simple report template, picking one of two result layouts by the
 * research's creation date. Both layouts parse the same stored results XML, validate it, and
 * return common header data under the same fixed title plus three output rows. They differ in the
 * middle row and in the type, Bio or Bio2, used to read the XML. Each row's flag is set when
 * ForceValidate returned that property's name.
 */
using System.Collections.Generic;
using Core.Converters;
using Core.Extensions;

using Reports;
using Reports.Data;
using Reports.ReportGenerator;
using WinUI.Analyses.Additional;

namespace WinUI.Analyses.DataProducers.Additional
{
    public sealed class BioProducer : DataProducer
    {
        public BioProducer(AnalysisViewModel model) : base(model) { }

        protected override string ReportPath
        {
            get
            {
                return ReportTemplatesPathes.SimpleReport;
            }
        }

        protected override List<ReportData> CreateReportData()
        {
            // A creation date equal to or later than AnalysisVersions.Bio2 selects the zinc
            // layout. Only strictly earlier research falls back to the citrate one, so research
            // dated exactly at the cutoff is read as Bio2.
            return AnalysisVersions.Bio2 <= Model.Model.Research.CreationDate
                ? this.CreateZincData()
                : this.CreateCitrateData();
        }

        /// <summary>
        /// Reads results as Bio and fills rows Fructoza, Cytrat and AlfaGlikozidaza, taking label
        /// and default text from Bio's static members.
        /// </summary>
        private List<ReportData> CreateCitrateData()
        {
            var data = XmlConverter<Bio>.ConvertFromXml(Model.Model.Results);
            var tireFields = data.ForceValidate();

            var commonData = CreateCommonData("БИОХИМИЧЕСКОЕ ИССЛЕДОВАНИЕ ЭЯКУЛЯТА");

            var tableData = new TableData();
            tableData.Output.AddOutputRow(Bio.FructozaName, data.Fructoza, Bio.FructozaDefault,
                tireFields.Contains(NameOf<Bio>.Property(x => x.Fructoza)));
            tableData.Output.AddOutputRow(Bio.CytratName, data.Cytrat, Bio.CytratDefault,
                tireFields.Contains(NameOf<Bio>.Property(x => x.Cytrat)));
            tableData.Output.AddOutputRow(Bio.AlfaGlikozidazaName, data.AlfaGlikozidaza, Bio.AlfaGlikozidazaDefault,
                tireFields.Contains(NameOf<Bio>.Property(x => x.AlfaGlikozidaza)));

            return new List<ReportData>
            {
                new ReportData { DataTableName = "CommonData", Data = commonData.Output },
                new ReportData { DataTableName = "TableData", Data = tableData.Output }
            };
        }

        /// <summary>
        /// Same shape as CreateCitrateData, but reads results as Bio2 and puts Zinc in the middle
        /// row instead of Cytrat.
        /// </summary>
        private List<ReportData> CreateZincData()
        {
            var data = XmlConverter<Bio2>.ConvertFromXml(Model.Model.Results);
            var tireFields = data.ForceValidate();

            var commonData = CreateCommonData("БИОХИМИЧЕСКОЕ ИССЛЕДОВАНИЕ ЭЯКУЛЯТА");

            var tableData = new TableData();
            tableData.Output.AddOutputRow(Bio2.FructozaName, data.Fructoza, Bio2.FructozaDefault,
                tireFields.Contains(NameOf<Bio2>.Property(x => x.Fructoza)));
            tableData.Output.AddOutputRow(Bio2.ZincName, data.Zinc, Bio2.ZincDefault,
                tireFields.Contains(NameOf<Bio2>.Property(x => x.Zinc)));
            tableData.Output.AddOutputRow(Bio2.AlfaGlikozidazaName, data.AlfaGlikozidaza, Bio2.AlfaGlikozidazaDefault,
                tireFields.Contains(NameOf<Bio2>.Property(x => x.AlfaGlikozidaza)));

            return new List<ReportData>
            {
                new ReportData { DataTableName = "CommonData", Data = commonData.Output },
                new ReportData { DataTableName = "TableData", Data = tableData.Output }
            };
        }
    }
}
