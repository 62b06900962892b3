/*
 * Named record whose Empty property builds a new blank instance on each call.
 */
namespace Contracts.DataContracts.EntityData
{
    public sealed class BookItemDto : DtoBase
    {
        public static BookItemDto Empty => new BookItemDto();

        public string Name { get; set; }
    }
}
