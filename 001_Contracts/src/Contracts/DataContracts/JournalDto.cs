/*
 * Groups journal rows for a single analysis type as a list of patient entries.
 */
using System.Collections.Generic;
using Dal.Enums;

namespace Contracts.DataContracts
{
    public sealed class JournalDto
    {
        public AnalysisType AnalysisType { get; set; }

        public List<PatientForJournalDto> Patients { get; set; }
    }
}
