/*
 * One patient search result: the patient, a last date and four integer analysis counters, none of
 * which are computed or checked here.
 */
using System;
using Contracts.DataContracts.EntityData;

namespace Contracts.DataContracts
{
    public sealed class PatientSearchItemDto
    {
        public int AllAnalysisCount { get; set; }

        public DateTime LastDate { get; set; }

        public PatientDto Patient { get; set; }
        
        public int UndoneAnalysisCount { get; set; }

        public int UnemailAnalysisCount { get; set; }

        public int UnprintAnalysisCount { get; set; }
    }
}
