/*
 * Extract result: a list of extract rows plus a separate new-card count.
 */
using System.Collections.Generic;
using Contracts.DataContracts;

namespace Contracts.Responses
{
    public sealed class GetExtractResponse
    {
        public List<ExtractItem> Items { get; set; }

        public int NewCardCount { get; set; }
    }
}
