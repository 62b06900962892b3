using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dal.Entities.Interfaces;

namespace Dal.Entities
{
    [Table("Doctor")]
    public class DoctorEntity : EntityBase, IValidatable
    {
        public string Email { get; set; }

        public string EmailHidden { get; set; }

        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        public string Patronymic { get; set; }

        public string Phone { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName);
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", LastName, FirstName, Patronymic);
        }
    }
}
