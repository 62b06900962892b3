/*
 * Price list entry tied to an affiliate and an analysis type, with a sort order and a price.
 */
namespace WinUI.Models.EntityData
{
    using Dal.Entities.Interfaces;
    using Dal.Enums;
    using System;

    public sealed class PriceListModel : ModelBase, IValidatable
    {
        public Guid AffiliateId { get; set; }

        public AnalysisType AnalysisType { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public int Price { get; set; }

        /// <summary>
        /// Valid needs a non-blank Name and a non-negative Price, so a Price of 0 passes but -1
        /// fails.
        /// </summary>
        public bool IsValid()
        {
            return !String.IsNullOrWhiteSpace(Name) && Price >= 0;
        }
    }
}
