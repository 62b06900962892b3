/*
 * Patient search result whose list starts empty in the constructor, so it is never null by
 * default.
 */
using System.Collections.Generic;
using Contracts.DataContracts;

namespace Contracts.Responses
{
    public sealed class SearchPatientsResponse
    {
        public SearchPatientsResponse()
        {
            Items = new List<PatientSearchItemDto>();
        }

        public List<PatientSearchItemDto> Items { get; set; }
    }
}
