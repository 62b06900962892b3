using Dal.Entities.Interfaces;

namespace WinUI.Models.EntityData
{
    public sealed class DoctorModel : ModelBase, IValidatable
    {
        public string Email { get; set; }
        public string EmailHidden { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Patronymic { get; set; }
        public string Phone { get; set; }

        public bool IsValid() => !string.IsNullOrWhiteSpace(FirstName) && !string.IsNullOrWhiteSpace(LastName);

        public override string ToString() => $"{LastName} {FirstName} {Patronymic}";
    }
}
