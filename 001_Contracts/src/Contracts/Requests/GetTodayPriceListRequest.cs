/*
 * Request pairing a patient identifier with an affiliate identifier.
 */
using System;

namespace Contracts.Requests
{
    public sealed class GetTodayPriceListRequest
    {
        public Guid PatientId { get; set; }

        public Guid AffiliateId { get; set; }
    }
}
