/*
 * Maps a patient with required affiliate and user links, an optional doctor, name parts, birth
 * year, contact data and status. The Required attributes carry the messages shown when validation
 * fails.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dal.Entities
{
    [Table("Patient")]
    public class PatientEntity : EntityBase
    {
        public virtual AffiliateEntity Affiliate { get; set; }
        [Required]
        [ForeignKey("Affiliate")]
        public Guid AffiliateId { get; set; }
        /// <summary>
        /// Birth year is held as text, so no numeric range is checked.
        /// </summary>
        [Required(ErrorMessage = "Нужно указать год рождения")]
        public string BirthYear { get; set; }
        [Required]
        public DateTime CreationDate { get; set; }

        public virtual DoctorEntity Doctor { get; set; }
        [ForeignKey("Doctor")]
        public Guid? DoctorId { get; set; }
        public string Email { get; set; }

        [Required(ErrorMessage = "Нужно указать имя")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Нужно указать фамилию")]
        public string LastName { get; set; }
        [Required(ErrorMessage = "Нужно указать отчество")]
        public string Patronymic { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public virtual UserEntity User { get; set; }
        [Required]
        [ForeignKey("User")]
        public Guid UserId { get; set; }

        /// <summary>
        /// Joins last, first and patronymic names with single spaces. string.Format prints a null
        /// part as empty, so LastName "A", FirstName null and Patronymic "C" give "A  C".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} {1} {2}", LastName, FirstName, Patronymic);
        }
    }
}
