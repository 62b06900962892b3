/*
 * Diagnosis model that counts as valid only when its Name holds non-whitespace text.
 */
namespace WinUI.Models.EntityData
{
    using Dal.Entities.Interfaces;
    using System;

    public sealed class DiagnosisModel : ModelBase, IValidatable
    {
        public string Name { get; set; }

        public bool IsValid()
        {
            return !String.IsNullOrWhiteSpace(Name);
        }
    }
}
