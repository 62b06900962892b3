/*
 * Request carrying only an affiliate identifier; unlike its siblings, this class is not sealed.
 */
using System;

namespace Contracts.Requests
{
    public class GetTodayJournalRequest
    {
        public Guid AffiliateId { get; set; }
    }
}
