/*
 * Abstract base for fetch requests, carrying only the Guid Id to look up.
 */
using System;

namespace Contracts.Requests.GetById
{
    public abstract class GetByIdRequest
    {
        public Guid Id { get; set; }
    }
}
