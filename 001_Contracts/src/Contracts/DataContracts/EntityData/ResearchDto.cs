/*
 * Research record with a creation date, finished and auto-email/print flags, and Guid keys for
 * patient, user and affiliate.
 */
using System;

namespace Contracts.DataContracts.EntityData
{
    public sealed class ResearchDto : DtoBase
    {
        public DateTime CreationDate { get; set; }

        public bool IsAutoEmail { get; set; }

        public bool IsAutoPrint { get; set; }
        
        public bool IsFinished { get; set; }

        public bool IsNewPatientCard { get; set; }

        /// <summary>
        /// Plain Guid keys rather than nullable ones, so unset values read as Guid.Empty.
        /// </summary>
        public Guid PatientId { get; set; }

        public string SexualAbstinence { get; set; }

        public Guid UserId { get; set; }

        public Guid AffiliateId { get; set; }
    }
}
