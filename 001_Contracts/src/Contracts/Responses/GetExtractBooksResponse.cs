/*
 * Four lists of book items (affiliates, doctors, executors, price-list items), with doctors also
 * offered sorted.
 */
using System.Collections.Generic;
using System.Linq;
using Contracts.DataContracts.EntityData;

namespace Contracts.Responses
{
    public sealed class GetExtractBooksResponse
    {
        public List<BookItemDto> Affiliates { get; set; }

        public List<BookItemDto> Doctors { get; set; }

        /// <summary>
        /// Re-sorted by Name on every read and never cached; throws if Doctors is null.
        /// </summary>
        public IEnumerable<BookItemDto> DoctorsOrdered => Doctors.OrderBy(x => x.Name);

        public List<BookItemDto> Executors { get; set; }

        public List<BookItemDto> PriceListItems { get; set; }
    }
}
