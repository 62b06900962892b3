/*
 * Builds the data for a blank spermogram form. It fetches the patient, fills the header and footer
 * cells of one output row, and leaves every result cell empty. That row is returned with a
 * Warnings table that has no rows and with the Kruger flag.
 */
using Reports;
using Reports.Data;
using Reports.ReportGenerator;
using System.Collections.Generic;
using WinUI.Communication;

namespace WinUI.Analyses.DataProducers.Main
{
	public sealed class SpermogrammaBlankProducer : DataProducer
	{
		public SpermogrammaBlankProducer(AnalysisViewModel model) : base(model)
		{
		}

		/// <summary>
		/// Researches created before the Spermogramma2 version date get the older template, and
		/// later ones get the newer template.
		/// </summary>
		protected override string ReportPath => Reports.AnalysisVersions.Spermogramma2 > Model.Model.Research.CreationDate
			? ReportTemplatesPathes.Spermogramma
			: ReportTemplatesPathes.Spermogramma2;

		protected override List<ReportData> CreateReportData()
		{
			var patient = ServerConnector.GetPatientById(Model.Model.Research.PatientId);

			var data = new SpermoData();
			// The 26 empty strings fill the result columns, and the empty string before the note
			// fills the executor column. This keeps the column order the same as in the filled
			// report.
			data.Output.AddOutputRow(
				patient.ToString(), patient.BirthYear, Model.Model.Research.SexualAbstinence, Model.Model.Research.CreationDate.ToLongDateString(),
				Model.Model.Conclusion,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
				string.Empty, string.Empty,
				patient.Doctor == null ? "нет"  : patient.Doctor.ToString(), patient.Phone , patient.Email, string.Empty, Model.Model.Note);
			data.ExtendedData.AddExtendedDataRow(Model.ResultsViewModel.IsSpermogrammaByKruger);

			var warnings = new SpermoData();

			return new List<ReportData>
			{
				new ReportData {Data = data.Output, DataTableName = "CommonData"},
				new ReportData {Data = warnings.Output, DataTableName = "Warnings"},
				new ReportData {Data = data.ExtendedData, DataTableName = "ExtendedData"}
			};
		}
	}
}
