/*
 * Price list item removal request; its Id comes from RemoveByIdRequestBase.
 */
namespace Contracts.Requests.Removals
{
    public sealed class RemovePriceListItemRequest : RemoveByIdRequestBase
    {
    }
}
