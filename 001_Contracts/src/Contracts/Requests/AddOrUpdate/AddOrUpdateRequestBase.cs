/*
 * Generic base that holds one Dto, restricted to DtoBase types so the Id is always available.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.AddOrUpdate
{
    public abstract class AddOrUpdateRequestBase<TDto> where TDto : DtoBase
    {
        public TDto Dto { get; set; }
    }
}
