/*
 * Extract query holding a From/To date range and identifiers for executor, doctor, price-list item
 * and affiliate.
 */
using System;

namespace Contracts.Requests
{
    public sealed class GetExtractRequest
    {
        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public Guid ExecutorId { get; set; }

        public Guid DoctorId { get; set; }

        public Guid PriceListItemId { get; set; }

        public Guid AffiliateId { get; set; }
    }
}
