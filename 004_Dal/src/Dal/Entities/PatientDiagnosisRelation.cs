/*
 * Maps a link row between one patient and one diagnosis, both required, with IsPrimary marking the
 * main diagnosis. A patient may have several such rows.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dal.Entities
{
    [Table("PatientDiagnosisRelation")]
    public class PatientDiagnosisRelation : EntityBase
    {
        public virtual DiagnosisEntity Diagnosis { get; set; }
        [ForeignKey("Diagnosis")]
        [Required]
        public Guid DiagnosisId { get; set; }
        [Required]
        [DefaultValue("False")]
        public bool IsPrimary { get; set; }
        public virtual PatientEntity Patient { get; set; }
        [ForeignKey("Patient")]
        [Required]
        public Guid PatientId { get; set; }
    }
}
