/*
 * Builds report data for the Secret template. The stored XML is deserialized into a Secret object
 * and validated with ForceValidate. The result is turned into a header table plus eight result
 * rows. Each row pairs a static caption and default reference from Secret with the measured value.
 * A row is marked for warning when its property name appears among the names ForceValidate
 * returns.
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
	public sealed class SecretProducer : DataProducer
	{
		public SecretProducer(AnalysisViewModel model) : base(model)
		{
		}

		protected override string ReportPath => ReportTemplatesPathes.Secret;
		

		protected override List<ReportData> CreateReportData()
		{
			var results = XmlConverter<Secret>.ConvertFromXml(Model.Model.Results);
			// No AfterInit call precedes validation here, unlike the antibody producer.
			var toWarn = results.ForceValidate();

			var common = CreateCommonData("ИССЛЕДОВАНИЕ  СЕКРЕТА  ПРОСТАТЫ");

			// Every row follows the same pattern. A new field needs a caption, a default and a
			// NameOf check against that same property, or its warning flag will follow the wrong
			// property.
			var tableData = new TableData();
			tableData.Output.AddOutputRow(Secret.EpitaliKletkiName, results.EpitaliKletki, Secret.EpitaliKletkiDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.EpitaliKletki)));
			tableData.Output.AddOutputRow(Secret.LeikocytiName, results.Leikocyti, Secret.LeikocytiDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Leikocyti)));
			tableData.Output.AddOutputRow(Secret.EritrocytiName, results.Eritrocyti, Secret.EritrocytiDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Eritrocyti)));
			tableData.Output.AddOutputRow(Secret.MakrofagiName, results.Makrofagi, Secret.MakrofagiDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Makrofagi)));
			tableData.Output.AddOutputRow(Secret.TrihomonadiName, results.Trihomonadi, Secret.TrihomonadiDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Trihomonadi)));
			tableData.Output.AddOutputRow(Secret.MikrofloraName, results.Mikroflora, Secret.MikrofloraDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Mikroflora)));
			tableData.Output.AddOutputRow(Secret.LecytinZernaName, results.LecytinZerna, Secret.LecytinZernaDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.LecytinZerna)));
			tableData.Output.AddOutputRow(Secret.SlizName, results.Sliz, Secret.SlizDefault, toWarn.Contains(NameOf<Secret>.Property(x => x.Sliz)));


			// The two tables are tagged CommonData and TableData, the same names the other
			// producers use for these tables.
			return new List<ReportData>
			{
				new ReportData {Data = common.Output, DataTableName = "CommonData"},
				new ReportData {Data = tableData.Output, DataTableName = "TableData"}
			};
		}
	}
}
