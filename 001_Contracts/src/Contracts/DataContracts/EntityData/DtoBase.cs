/*
 * Base for the entity records, supplying the Guid Id that every derived type inherits.
 */
using System;

namespace Contracts.DataContracts.EntityData
{
    public class DtoBase
    {
        public Guid Id { get; set; }
    }
}
