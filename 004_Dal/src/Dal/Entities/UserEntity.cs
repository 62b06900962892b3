using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dal.Enums;

namespace Dal.Entities
{
    [Table("User")]
    public class UserEntity : EntityBase
    {
        public virtual AffiliateEntity Affiliate { get; set; }
        [ForeignKey("Affiliate")]
        public Guid AffiliateId { get; set; }
        [Required]
        public string FirstName { get; set; }
        [Required]
        public string LastName { get; set; }
        [Required]
        public string Login { get; set; }
        [Required]
        public string Password { get; set; }
        public string Patronymic { get; set; }
        [Required]
        public Role Role { get; set; }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", LastName, FirstName, Patronymic);
        }
    }
}
