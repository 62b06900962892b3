/*
 * Builds the report data for a completed spermogram. It deserializes the stored XML results into
 * the result type that matches the research creation date, validates them, and loads the patient
 * and the executor from the server. It produces two rows with the same column order: the
 * CommonData row carries the values, and the Warnings row repeats the header but puts a mark in
 * each result column whose property validation flagged. The Kruger flag goes into a third table.
 */
using Core.Converters;
using Core.Extensions;
using Reports;
using Reports.Data;
using Reports.ReportGenerator;
using System.Collections.Generic;
using WinUI.Analyses.Main;
using WinUI.Communication;
using WinUI.Models.EntityData;

namespace WinUI.Analyses.DataProducers.Main
{
	public sealed class SpermogrammaProducer : DataProducer
	{
		private const string warnMark = "+++";

		public SpermogrammaProducer(AnalysisViewModel model) : base(model)
		{
		}

		/// <summary>
		/// Uses the same date cutoff as CreateReportData, so the chosen template matches the
		/// deserialized result type.
		/// </summary>
		protected override string ReportPath => Reports.AnalysisVersions.Spermogramma2 > Model.Model.Research.CreationDate
			? ReportTemplatesPathes.Spermogramma
			: ReportTemplatesPathes.Spermogramma2;

		protected override List<ReportData> CreateReportData()
		{
			ISpermogramma results;
			// Researches created before the Spermogramma2 version date are read as Spermogramma
			// and later ones as Spermogramma2. Both expose their fields through ISpermogramma.
			if (Reports.AnalysisVersions.Spermogramma2 > Model.Model.Research.CreationDate)
				results = XmlConverter<Spermogramma>.ConvertFromXml(Model.Model.Results);
			else
				results = XmlConverter<Spermogramma2>.ConvertFromXml(Model.Model.Results);
			// AfterInit runs on the deserialized object before ForceValidate, which returns the
			// property names to flag.
			results.AfterInit(null);
			var toWarn = results.ForceValidate();
			var patient = ServerConnector.GetPatientById(Model.Model.Research.PatientId);
			
			// ExecutorId must have a value, because reading Value of an empty nullable throws
			// InvalidOperationException.
			var user = ServerConnector.GetUserById(Model.Model.ExecutorId.Value);
			var data = new SpermoData();
			// Each argument maps to a column by position, so any reordering must be repeated in
			// the warnings row. NezrelieKletki gets the unit suffix unless it already contains a
			// percent sign: "5%" stays "5%", "3" becomes "3млн./мл", and null becomes just the
			// suffix, because concatenating null adds nothing. Leiko always gets the suffix.
			data.Output.AddOutputRow(
				patient.ToString(), patient.BirthYear, Model.Model.Research.SexualAbstinence, Model.Model.Research.CreationDate.ToLongDateString(),
				Model.Model.Conclusion,
				results.Obiem, results.VneshniyVid, results.Consistence, results.Ph, results.Razjijenie,
				results.SpermCountInOne, results.SpermCountAll, results.ProgressMovement, results.FastForwardMove,
				results.SlowForwardMove, results.NotForwardMove, results.NotSpermoMove, results.Jiznesposob,
				results.NormalForms, results.PatologyForms, results.GolovkaDefects, results.MiddlePartDefects,
				results.HvostDefects, results.MixedPatology,
				results.NezrelieKletki + (results.NezrelieKletki != null && results.NezrelieKletki.Contains("%") ? "" : "млн./мл"), results.Leiko + "млн./мл",
				results.Eritro, results.Epiteali, results.Lipoidi, results.Agglutina, results.Agrega,
				patient.Doctor == null ? "нет"  : patient.Doctor.ToString(), patient.Phone , patient.Email, user.ToString(),  Model.Model.Note);

			var warnings = new SpermoData();
			// Header and footer cells repeat the patient data. Each result column holds the mark
			// when toWarn contains that property's name and an empty string otherwise. This way a
			// flagged column lines up with its value in CommonData.
			warnings.Output.AddOutputRow(
				patient.ToString(), patient.BirthYear, Model.Model.Research.SexualAbstinence, Model.Model.Research.CreationDate.ToLongDateString(),
				Model.Model.Conclusion,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Obiem)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.VneshniyVid)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Consistence)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Ph)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Razjijenie)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.SpermCountInOne)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.SpermCountAll)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.ProgressMovement)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.FastForwardMove)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.SlowForwardMove)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.NotForwardMove)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.NotSpermoMove)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Jiznesposob)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.NormalForms)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.PatologyForms)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.GolovkaDefects)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.MiddlePartDefects)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.HvostDefects)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.MixedPatology)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.NezrelieKletki)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Leiko)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Eritro)) ? warnMark : string.Empty, 
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Epiteali)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Lipoidi)) ? warnMark : string.Empty, toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Agglutina)) ? warnMark : string.Empty,
				toWarn.Contains(NameOf<Spermogramma>.Property(x => x.Agrega)) ? warnMark : string.Empty, 
				patient.Doctor == null ? "нет"  : patient.Doctor.ToString(), patient.Phone , patient.Email, user.ToString(), Model.Model.Note);

			// The ExtendedData table gets a single row holding the Kruger flag from the results
			// view model.
			data.ExtendedData.AddExtendedDataRow(Model.ResultsViewModel.IsSpermogrammaByKruger);

			return new List<ReportData>
			{
				new ReportData {Data = data.Output, DataTableName = "CommonData"},
				new ReportData {Data = warnings.Output, DataTableName = "Warnings"},
				new ReportData {Data = data.ExtendedData, DataTableName = "ExtendedData"}
			};
		}
	}
}
