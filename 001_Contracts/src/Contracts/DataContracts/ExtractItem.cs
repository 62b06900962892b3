/*
 * One extract row: an analysis name plus integer cost, count and free count.
 */
namespace Contracts.DataContracts
{
    public sealed class ExtractItem
    {
        public string AnalysisName { get; set; }

        public int Cost { get; set; }

        public int Count { get; set; }

        public int FreeCount { get; set; }
    }
}
