/*
 * Batch update request whose Items list holds PriceListItemDto entries.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.Updates
{
    public sealed class UpdatePriceListRequest : UpdateBookRequestBase<PriceListItemDto>
    {
    }
}
