/*
 * Journal row joining a patient with an analysis and a price-list item; the doctor is plain text.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.DataContracts
{
    public sealed class PatientForJournalDto
    {
        public AnalysisDto Analysis { get; set; }

        public string Doctor { get; set; }

        public PatientDto Patient { get; set; }

        public PriceListItemDto PriceListItem { get; set; }
    }
}
