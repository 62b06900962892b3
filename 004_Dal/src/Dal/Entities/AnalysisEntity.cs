/*
 * Maps one analysis row, which belongs to a research and a price-list item and may name an
 * executor and a user. It holds a conclusion, a note, status flags, a type and results.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dal.Enums;

namespace Dal.Entities
{
    [Table("Analysis")]
    public class AnalysisEntity : EntityBase
    {
        public string Conclusion { get; set; }

        public string Note { get; set; }
        public virtual UserEntity Executor { get; set; }

        /// <summary>
        /// Executor and User both point to UserEntity, so each ForeignKey attribute pairs a
        /// navigation property with its own key column.
        /// </summary>
        [ForeignKey("Executor")]
        public Guid? ExecutorId { get; set; }
        [Required]
        [DefaultValue("False")]
        public bool IsFinished { get; set; }
        [Required]
        public bool IsFree { get; set; }
        [Required]
        [DefaultValue("False")]
        public bool IsPrinted { get; set; }
        public DateTime? LastTimeSent { get; set; }

        public virtual PriceListEntity PriceListItem { get; set; }

        [ForeignKey("PriceListItem")]
        public Guid PriceListItemId { get; set; }

        public virtual ResearchEntity Research { get; set; }
        [Required]
        [ForeignKey("Research")]
        public Guid ResearchId { get; set; }
        /// <summary>
        /// Results are kept as XML text in a column of SQL type xml.
        /// </summary>
        [Column(TypeName = "xml")]
        public string Results { get; set; }

        [Required]
        public AnalysisType Type { get; set; }

        public virtual UserEntity User { get; set; }

        [ForeignKey("User")]
        public Guid? UserId { get; set; }
    }
}
