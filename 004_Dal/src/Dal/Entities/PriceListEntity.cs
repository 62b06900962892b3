/*
 * Maps a price-list item of one affiliate, with an analysis type, a name, an Order number, an
 * integer price and a hidden flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Dal.Entities.Interfaces;
using Dal.Enums;

namespace Dal.Entities
{
    [Table("PriceList")]
    public class PriceListEntity : EntityBase, IValidatable
    {
        public virtual AffiliateEntity Affiliate { get; set; }
        /// <summary>
        /// The key is a non-nullable Guid, so the affiliate link is required even without
        /// [Required].
        /// </summary>
        [ForeignKey("Affiliate")]
        public Guid AffiliateId { get; set; }
        [Required]
        public AnalysisType AnalysisType { get; set; }
        [Required]
        public string Name { get; set; }
        [Required]
        public int Order { get; set; }
        [Required]
        public int Price { get; set; }
        [Required]
        public bool Hidden { get; set; }

        /// <summary>
        /// Valid when Name has non-whitespace text and Price is not negative: a Price of 0 passes
        /// and -1 fails.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Name)
                && !(Price < 0);
        }
    }
}
