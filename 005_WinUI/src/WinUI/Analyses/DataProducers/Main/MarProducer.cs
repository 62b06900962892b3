/*
 * Builds the data tables for the antisperm antibody report. The stored XML results are
 * deserialized into a Mar object, initialised against the view model and validated. They are then
 * turned into common header data, a reference-text row and two result rows. A row is flagged for
 * warning when its property name is among those returned by ForceValidate.
 */
using Core.Converters;
using Core.Extensions;
using Reports;
using Reports.Data;
using Reports.ReportGenerator;
using System.Collections.Generic;
using WinUI.Analyses.Main;
using WinUI.Models.EntityData;

namespace WinUI.Analyses.DataProducers.Main
{
	public sealed class MarProducer : DataProducer
	{
		/// <summary>
		/// Format string whose {0} and {1} placeholders receive the Min and IgAMiddle reference
		/// values from GetReferences.
		/// </summary>
		const string Reference =
			"* <{0}% - норма; {0}-{1}% - имунный фактор бесплодия значим; >{1}% - иммунное беслодие высоко вероятно;\r\n«Примечание: иммунное бесплодие возможно при нормальных показателях базового исследования эякулята»\r\n";

		public MarProducer(AnalysisViewModel model) : base(model)
		{
		}

		protected override string ReportPath => ReportTemplatesPathes.Mar;

		protected override List<ReportData> CreateReportData()
		{
			var results = XmlConverter<Mar>.ConvertFromXml(Model.Model.Results);
			results.AfterInit(Model);
			// AfterInit runs before this call, so validation sees the initialised object. The
			// returned names are matched below against NameOf for each property.
			var toWarn = results.ForceValidate();
			var common = CreateCommonData($"Антиспермальные антитела {Model.Model.PriceListItem.Name}");
			common.Mar.AddMarRow(string.Format(Reference, results.GetReferences().Min, results.GetReferences().IgAMiddle));
			var tableData = new TableData();
			// Unlike the other producers, the default comes from the results instance rather than
			// a static member.
			tableData.Output.AddOutputRow(Mar.MarIgGTestName, results.MarIgGTest, results.MarIgGTestDefault, toWarn.Contains(NameOf<Mar>.Property(x => x.MarIgGTest)));
			tableData.Output.AddOutputRow(Mar.MarIgATestName, results.MarIgATest, results.MarIgATestDefault, toWarn.Contains(NameOf<Mar>.Property(x => x.MarIgATest)));

			return new List<ReportData>
			{
				new ReportData {Data = common.Output, DataTableName = "CommonData"},
				new ReportData {Data = common.Mar, DataTableName = "MarData"},
				new ReportData {Data = tableData.Output, DataTableName = "TableData"}
			};
		}
	}
}
