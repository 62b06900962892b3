/*
 * Price list entry tied to an affiliate and an analysis type, with a name, an integer price and an
 * order value.
 */
using System;
using Dal.Entities.Interfaces;
using Dal.Enums;

namespace Contracts.DataContracts.EntityData
{
    public sealed class PriceListItemDto : DtoBase, IValidatable
    {
        public Guid AffiliateId { get; set; }

        public AnalysisType AnalysisType { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public int Price { get; set; }

        /// <summary>
        /// A price of zero passes and a negative price fails, so -1 is rejected and 0 is accepted.
        /// </summary>
        public bool IsValid() => !string.IsNullOrWhiteSpace(Name) && Price >= 0;
    }
}
