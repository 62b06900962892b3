/*
 * Abstract base for batch update requests that carry a list of DtoBase-derived items.
 */
using System.Collections.Generic;
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.Updates
{
    public abstract class UpdateBookRequestBase<TDto> where TDto : DtoBase
    {
        public UpdateBookRequestBase()
        {
            // Starts empty rather than null, so callers can add items at once.
            Items = new List<TDto>();
        }

        public List<TDto> Items { get; set; }
    }
}
