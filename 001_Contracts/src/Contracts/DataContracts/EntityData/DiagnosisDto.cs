/*
 * Diagnosis record with a name; IsValid rejects null, empty or whitespace-only names.
 */
using Dal.Entities.Interfaces;

namespace Contracts.DataContracts.EntityData
{
    public sealed class DiagnosisDto : DtoBase, IValidatable
    {
        public string Name { get; set; }

        public bool IsValid() => !string.IsNullOrWhiteSpace(Name);
    }
}
