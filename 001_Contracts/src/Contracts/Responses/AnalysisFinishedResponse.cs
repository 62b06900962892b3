/*
 * Reports finished analyses by identifier, with auto-email and auto-print flags and an optional
 * analysis payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Contracts.DataContracts.EntityData;

namespace Contracts.Responses
{
    public sealed class AnalysisFinishedResponse
    {
        public AnalysisFinishedResponse()
        {
            AnalysisIds = new List<Guid>();
        }

        public List<Guid> AnalysisIds { get; set; }

        public bool IsAutoEmail { get; set; }

        public bool IsAutoPrint { get; set; }

        public AnalysisDto Analysis { get; set; }

        /// <summary>
        /// Computed on each read: true when AnalysisIds is empty, which holds for a newly
        /// constructed instance.
        /// </summary>
        public bool IsEmpty => !AnalysisIds.Any();
    }
}
