/*
 * Maps the Affiliate table, adding one required Name column to what EntityBase supplies.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dal.Entities
{
    [Table("Affiliate")]
    public sealed class AffiliateEntity : EntityBase
    {
        [Required]
        public string Name { get; set; }

    }
}
