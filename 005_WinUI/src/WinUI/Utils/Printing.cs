/*
 * Prints today's lab journal for one work shift. Patients are kept only if their research was
 * created before 14:00 (first shift) or at or after 14:00 (second shift). Analysis types left with
 * no patients are dropped, and the rest are split between a vertical and a horizontal report
 * template. Each group is flattened into rows of one data table and handed to the report generator
 * from the Ninject kernel for export and printing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DataContracts;
using Core.Extensions;
using Dal.Enums;
using Ninject;
using Reports.Data;
using Reports.ReportGenerator;
using WinUI.Communication;

namespace WinUI.Utils
{
    public static class Printing
    {
        /// <summary>
        /// Exclusive hour boundary: a research created at 13:59 counts as first shift, one created
        /// at 14:00 as second.
        /// </summary>
        private const int FirstShiftEndHour = 14;

        public static void PrintTodayJournal(bool isFirstShift)
        {
            var analyses = ServerConnector.GetTodayJournal();
            var verticalPrinting = Array.Empty<AnalysisType>();
            var shiftJournal = isFirstShift
                ? analyses.Select(x => new JournalDto
                {
                    AnalysisType = x.AnalysisType, Patients = x.Patients.Where(y => y.Analysis.Research.CreationDate.Hour < FirstShiftEndHour).ToList()
                })
                : analyses.Select(x => new JournalDto
                {
                    AnalysisType = x.AnalysisType, Patients = x.Patients.Where(y => y.Analysis.Research.CreationDate.Hour >= FirstShiftEndHour).ToList()
                });

            // Removing empty groups keeps analysis types with no patients in this shift out of the
            // printed journal.
            var journal = shiftJournal.Where(x => x.Patients.Count > 0).ToArray();
            PrintJournal(journal.Where(x => verticalPrinting.Contains(x.AnalysisType)).ToList(), ReportTemplatesPathes.JournalVertical);
            PrintJournal(journal.Where(x => !verticalPrinting.Contains(x.AnalysisType)).ToList(), ReportTemplatesPathes.JournalHorizontal);
        }

        /// <summary>
        /// Only Bio and Spermogramma rows show the bracketed price-list item name, e.g. "[name]";
        /// every other type gets an empty string in that column.
        /// </summary>
        private static string GetPriceListItem(AnalysisType type, PatientForJournalDto patient)
        {
            switch (type)
            {
                case AnalysisType.Bio:
                case AnalysisType.Spermogramma:
                    return $"[{patient.PriceListItem.Name}]";
                default:
                    return string.Empty;
            }
        }

        private static void PrintJournal(List<JournalDto> analyses, string reportPath)
        {
            // An empty group returns before building data, so no blank report is exported or
            // printed.
            if (!analyses.Any())
                return;

            var output = new PatientsByAnalysesData();

            foreach (var analysis in analyses)
            {
                foreach (var patient in analysis.Patients)
                {
                    // The row number is the patient's position in this analysis type's list plus
                    // one, so numbering restarts at 1 for each type.
                    output.Output.AddOutputRow(analysis.AnalysisType.GetDescription(),
                                               patient.Patient.ToString(),
                                               patient.Patient.BirthYear,
                                               patient.Analysis.Research.SexualAbstinence,
                                               analysis.Patients.IndexOf(patient) + 1,
                                               GetPriceListItem(analysis.AnalysisType, patient),
                                               patient.Doctor);
                }
            }

            var data = new DataForExport
            {
                ReportPath = reportPath,
                ReportDataList = new List<ReportData>
                {
                    new ReportData
                    {
                        Data = output.Output,
                        DataTableName = "Data"
                    }
                },
            };

            // The generator is resolved from the application kernel on each call rather than held
            // in a field.
            IReportGenerator generator = App.Kernel.Get<IReportGenerator>();
            generator.ExportAndPrint(data);
        }
    }
}
