/*
 * Requires a settable Guid Id, the key that every repository lookup uses.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Dal.Entities.Interfaces
{
    public interface IBaseEntity
    {
        Guid Id { get; set; }
    }
}
