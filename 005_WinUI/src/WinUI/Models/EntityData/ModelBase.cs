/*
 * Abstract base that gives every entity model a Guid Id through IModelBase.
 */
using System;

namespace WinUI.Models.EntityData
{
    public abstract class ModelBase : IModelBase
    {
        public Guid Id { get; set; }
    }
}
