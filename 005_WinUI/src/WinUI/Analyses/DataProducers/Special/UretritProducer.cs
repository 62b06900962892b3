/*
 * Builds the data for a simple urethral discharge report. The stored XML results are deserialized
 * and validated, and a common header is created with a fixed title. Eight table rows follow, each
 * holding the parameter's display name, the measured value, its default value and whether
 * validation flagged that property. The header and the table are returned as CommonData and
 * TableData.
 */
using Core.Converters;
using Core.Extensions;
using Reports;
using Reports.Data;
using Reports.ReportGenerator;
using System.Collections.Generic;
using WinUI.Analyses.Special;
using WinUI.Models.EntityData;

namespace WinUI.Analyses.DataProducers.Special
{
	public sealed class UretritProducer : DataProducer
	{
		public UretritProducer(AnalysisViewModel model) : base(model)
		{
		}

		/// <summary>
		/// Uses the shared simple template rather than an analysis-specific one.
		/// </summary>
		protected override string ReportPath => ReportTemplatesPathes.SimpleReport;

		protected override List<ReportData> CreateReportData()
		{
			var results = XmlConverter<Uretrit>.ConvertFromXml(Model.Model.Results);
			// Returns the names of the properties to flag; each row below checks its own property
			// name against this collection.
			var toWarn = results.ForceValidate();
			
			var common = CreateCommonData("ИССЛЕДОВАНИЕ ОТДЕЛЯЕМОГО ИЗ УРЕТРЫ");

			var tableData = new TableData();
			// Rows are added in this fixed order, and each boolean marks whether that parameter
			// was flagged.
			tableData.Output.AddOutputRow(Uretrit.EpitaliKletkiName, results.EpitaliKletki, Uretrit.EpitaliKletkiDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.EpitaliKletki)));
			tableData.Output.AddOutputRow(Uretrit.LeikocytiName, results.Leikocyti, Uretrit.LeikocytiDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Leikocyti)));
			tableData.Output.AddOutputRow(Uretrit.EritrocytiName, results.Eritrocyti, Uretrit.EritrocytiDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Eritrocyti)));
			tableData.Output.AddOutputRow(Uretrit.SlizName, results.Sliz, Uretrit.SlizDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Sliz)));
			tableData.Output.AddOutputRow(Uretrit.MikrofloraName, results.Mikroflora, Uretrit.MikrofloraDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Mikroflora)));
			tableData.Output.AddOutputRow(Uretrit.TrihomonadiName, results.Trihomonadi, Uretrit.TrihomonadiDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Trihomonadi)));
			tableData.Output.AddOutputRow(Uretrit.NeisseriaName, results.Neisseria, Uretrit.NeisseriaDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Neisseria)));
			tableData.Output.AddOutputRow(Uretrit.MushroomName, results.Mushroom, Uretrit.MushroomDefault, toWarn.Contains(NameOf<Uretrit>.Property(x => x.Mushroom)));

			return new List<ReportData>
			{
				new ReportData {Data = common.Output, DataTableName = "CommonData"},
				new ReportData {Data = tableData.Output, DataTableName = "TableData"}
			};
		}
	}
}
