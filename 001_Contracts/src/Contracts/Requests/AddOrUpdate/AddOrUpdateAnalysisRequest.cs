/*
 * Request that wraps one AnalysisDto to add or update, through the base's Dto property.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.AddOrUpdate
{
    public sealed class AddOrUpdateAnalysisRequest : AddOrUpdateRequestBase<AnalysisDto>
    {
    }
}
