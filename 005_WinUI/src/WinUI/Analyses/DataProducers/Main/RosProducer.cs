/*
 * Builds report data for the simple report template. The stored XML results are deserialized into
 * a Ros object and validated without an AfterInit step. A common header and four result rows are
 * then built. Each row pairs a static caption and default from Ros with the measured value.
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
	public sealed class RosProducer : DataProducer
	{
		public RosProducer(AnalysisViewModel model) : base(model)
		{
		}

		protected override string ReportPath => ReportTemplatesPathes.SimpleReport;

		protected override List<ReportData> CreateReportData()
		{
			var results = XmlConverter<Ros>.ConvertFromXml(Model.Model.Results);
			// The property names returned here decide which of the four rows are flagged for
			// warning.
			var toWarn = results.ForceValidate();
			
			var common = CreateCommonData("Продукция АФК в эякуляте");
			
			var tableData = new TableData();
			// Each warning flag is tied to its own row by comparing the NameOf result for that
			// row's property.
			tableData.Output.AddOutputRow(Ros.AfkNativeAyakulatName, results.Svetosumma, Ros.AfkNativeAyakulatDefault, toWarn.Contains(NameOf<Ros>.Property(x => x.Svetosumma)));
			tableData.Output.AddOutputRow(Ros.AfkOtmitieSpermoName, results.MaxSvetimost, Ros.AfkOtmitieSpermoDefault, toWarn.Contains(NameOf<Ros>.Property(x => x.MaxSvetimost)));
			tableData.Output.AddOutputRow(Ros.AntiokislActiveName, results.Naklon, Ros.AntiokislActiveDefault, toWarn.Contains(NameOf<Ros>.Property(x => x.Naklon)));
			tableData.Output.AddOutputRow(Ros.FormazanEstimationName, results.FormazanEstimation, Ros.FormazanEstimationDefault, toWarn.Contains(NameOf<Ros>.Property(x => x.FormazanEstimation)));
			
			// Only the header and result tables are returned; no reference table is built for this
			// template.
			return new List<ReportData>
			{
				new ReportData {Data = common.Output, DataTableName = "CommonData"},
				new ReportData {Data = tableData.Output, DataTableName = "TableData"}
			};
		}
	}
}
