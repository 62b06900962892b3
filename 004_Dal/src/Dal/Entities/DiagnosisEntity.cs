/*
 * Maps the Diagnosis table, which has a required name; IsValid rejects a name that is null, empty
 * or whitespace only.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dal.Entities.Interfaces;

namespace Dal.Entities
{
    [Table("Diagnosis")]
    public sealed class DiagnosisEntity : EntityBase, IValidatable
    {
        [Required]
        public string Name { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }
    }
}
