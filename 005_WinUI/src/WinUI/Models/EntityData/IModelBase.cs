/*
 * Gives implementing models a Guid Id that callers can read and assign.
 */
using System;

namespace WinUI.Models.EntityData
{

    public interface IModelBase
    {
        Guid Id { get; set; }
    }
}
