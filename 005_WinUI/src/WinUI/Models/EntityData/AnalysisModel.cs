/*
 * Analysis data model holding results, conclusion, note, status flags and links to a research, a
 * price list item and an executor.
 */
using System;
using Dal.Entities;
using Dal.Enums;

namespace WinUI.Models.EntityData
{
    public sealed class AnalysisModel : ModelBase
    {
        public string Conclusion { get; set; }
        public UserModel Executor { get; set; }
        /// <summary>
        /// Nullable, unlike ResearchId and PriceListItemId, so an analysis may carry no executor
        /// key; the Executor object beside it is set separately.
        /// </summary>
        public Guid? ExecutorId { get; set; }
        public bool IsFinished { get; set; }
        public bool IsFree { get; set; }
        public bool IsPrinted { get; set; }
        public DateTime? LastTimeSent { get; set; }
        public string Note { get; set; }
        public PriceListModel PriceListItem { get; set; }
        public Guid PriceListItemId { get; set; }
        public ResearchModel Research { get; set; }
        public Guid ResearchId { get; set; }
        public string Results { get; set; }
        public AnalysisType Type { get; set; }
        public Guid? UserId { get; set; }
    }
}
