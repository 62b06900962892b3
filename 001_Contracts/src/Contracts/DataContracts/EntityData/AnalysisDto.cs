/*
 * Analysis record that pairs each related object with its Guid key and carries finished, free and
 * printed flags plus result text.
 */
using System;
using Dal.Enums;

namespace Contracts.DataContracts.EntityData
{
    public sealed class AnalysisDto : DtoBase
    {
        public string Conclusion { get; set; }

        public UserDto Executor { get; set; }

        /// <summary>
        /// Nullable, so an analysis can exist with no executor key; the Executor object and this
        /// key are separate properties.
        /// </summary>
        public Guid? ExecutorId { get; set; }

        public bool IsFinished { get; set; }

        public bool IsFree { get; set; }

        public bool IsPrinted { get; set; }

        public DateTime? LastTimeSent { get; set; }

        public string Note { get; set; }

        public PriceListItemDto PriceListItem { get; set; }

        /// <summary>
        /// Not nullable, unlike ExecutorId, so an unset key reads as Guid.Empty rather than null.
        /// </summary>
        public Guid PriceListItemId { get; set; }

        public ResearchDto Research { get; set; }

        public Guid ResearchId { get; set; }

        public string Results { get; set; }

        public AnalysisType Type { get; set; }

        public Guid? UserId { get; set; }
    }
}
