/*
 * Maps a research row that ties a user, a patient and an affiliate together, all required. It also
 * holds a creation date, a required SexualAbstinence text and flags for auto printing, auto email,
 * new patient card and finished.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dal.Entities
{
    [Table("Research")]
    public class ResearchEntity : EntityBase
    {
        /// <summary>
        /// Each key names its navigation property below through the ForeignKey attribute.
        /// </summary>
        [ForeignKey("User")]
        [Required]
        public Guid UserId { get; set; }
        [ForeignKey("Patient")]
        [Required]
        public Guid PatientId { get; set; }
        [ForeignKey("Affiliate")]
        [Required]
        public Guid AffiliateId { get; set; }
        public virtual UserEntity User { get; set; }
        public virtual PatientEntity Patient { get; set; }
        public virtual AffiliateEntity Affiliate { get; set; }
        [Required]
        public DateTime CreationDate { get; set; }
        [Required]
        public bool IsAutoPrint { get; set; }
        [Required]
        public bool IsAutoEmail { get; set; }
        [Required]
        public bool IsNewPatientCard { get; set; }
        [Required]
        public bool IsFinished { get; set; }
        [Required]
        public string SexualAbstinence { get; set; }
    }
}
