/*
 * Builds the data for one analysis's printed report or blank. The static factories pick a concrete
 * producer from the analysis type, and unknown types throw. Produce pairs the subclass's template
 * path with its report tables. CreateCommonData gives subclasses a shared patient and research
 * header row, looked up over ServerConnector. All producers share the view model and a template
 * path set built for the research's affiliate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Dal.Enums;
using Reports.ReportGenerator;
using WinUI.Analyses.Additional;
using WinUI.Analyses.DataProducers.Additional;
using WinUI.Analyses.DataProducers.Main;
using WinUI.Analyses.DataProducers.Special;
using WinUI.Analyses.Main;
using WinUI.Analyses.Special;
using WinUI.Communication;
using AnalysisType = Dal.Enums.AnalysisType;

namespace WinUI.Analyses.DataProducers
{
    public abstract class DataProducer 
    {
        /// <summary>
        /// Source of everything a producer reports: analysis type, serialized results, conclusion,
        /// note, executor and the owning research.
        /// </summary>
        protected readonly AnalysisViewModel Model;
        /// <summary>
        /// Template paths are resolved once per producer, for the affiliate that owns the research.
        /// </summary>
        protected readonly ReportTemplatesPathes ReportTemplatesPathes;

        protected abstract String ReportPath { get; }

        protected abstract List<ReportData> CreateReportData();

        protected DataProducer(AnalysisViewModel model)
        {
            Model = model;
            ReportTemplatesPathes = new ReportTemplatesPathes(model.Model.Research.AffiliateId);
        }


        /// <summary>
        /// Only Spermogramma has a blank producer; any other type throws InvalidDataException, with
        /// the type in the message.
        /// </summary>
        public static DataProducer CreateForBlank(AnalysisViewModel model)
        {
            switch (model.Model.Type)
            {
                case AnalysisType.Spermogramma:
                    return new SpermogrammaBlankProducer(model);

                default:
                    throw new InvalidDataException("Нет такого поставщика данных для " + model.Model.Type);
            }
        }

        /// <summary>
        /// Eleven types are mapped here, each to its own producer; any other type throws the same
        /// InvalidDataException as CreateForBlank.
        /// </summary>
        public static DataProducer CreateForReport(AnalysisViewModel model)
        {
            switch (model.Model.Type)
            {
                case AnalysisType.Mar:
                    return new MarProducer(model);
                case AnalysisType.Spermogramma:
                    return new SpermogrammaProducer(model);
                case AnalysisType.Akro:
                    return new AkroProducer(model);
                case AnalysisType.Bio:
                    return new BioProducer(model);
                case AnalysisType.Dnk:
                    return new DnkProducer(model);
                case AnalysisType.Gistoni:
                    return new GistoniProducer(model);
                case AnalysisType.Leiko:
                    return new LeikoProducer(model);
                case AnalysisType.ProbnayaOtmivka:
                    return new ProbnayaOtmivkaProducer(model);
                case AnalysisType.Ros:
                    return new RosProducer(model);
                case AnalysisType.Secret:
                    return new SecretProducer(model);
                case AnalysisType.Uretrit:
                    return new UretritProducer(model);
                default:
                    throw new InvalidDataException("Нет такого поставщика данных для " + model.Model.Type);
            }
        }

        /// <summary>
        /// ReportPath is read before CreateReportData runs. Each call rebuilds the tables, which
        /// repeats the server lookups in CreateCommonData.
        /// </summary>
        public DataForExport Produce()
        {
            return new DataForExport
            {
                ReportPath = ReportPath,
                ReportDataList = CreateReportData()
            };
        }

        /// <summary>
        /// Makes two server round-trips, one for the patient and one for the executor.
        /// ExecutorId.Value throws InvalidOperationException when no executor is set. The arguments
        /// are positional, so their order must follow the CommonData table's columns.
        /// </summary>
        protected Reports.Data.CommonData CreateCommonData(String name)
        {
            var patient = ServerConnector.GetPatientById(Model.Model.Research.PatientId);
            var executor = ServerConnector.GetUserById(Model.Model.ExecutorId.Value);
            var common = new Reports.Data.CommonData();
            // The creation date uses the current culture's long date format. When the patient has
            // no DoctorId, the doctor column gets a fixed literal instead of a doctor name.
            common.Output.AddOutputRow(patient.ToString(),
                patient.BirthYear,
                Model.Model.Research.SexualAbstinence,
                Model.Model.Research.CreationDate.ToLongDateString(),
                name,
                Model.Model.Conclusion,
                patient.DoctorId.HasValue ? patient.Doctor.ToString() : "на руки",
                patient.Phone,
                patient.Email,
                executor.ToString(),
                Model.Model.Note);
            return common;
        }
    }
}
