using Dal.Entities.Interfaces;

namespace Contracts.DataContracts.EntityData
{
    public sealed class DoctorDto : DtoBase, IValidatable
    {
        public string Email { get; set; }

        public string EmailHidden { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Patronymic { get; set; }

        public string Phone { get; set; }

        public bool IsValid() => !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName);
    }
}
