/*
 * Abstract base for removal requests, carrying only the Guid Id to remove.
 */
using System;

namespace Contracts.Requests.Removals
{
    public abstract class RemoveByIdRequestBase
    {
        public Guid Id { get; set; }
    }
}
