using System;

namespace WinUI.Models.EntityData
{
    public sealed class PatientModel : ModelBase
    {
        public Guid AffiliateId { get; set; }
        public string BirthYear { get; set; }
        public DateTime CreationDate { get; set; }
        public DoctorModel Doctor { get; set; }
        public Guid? DoctorId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Patronymic { get; set; }
        public string Phone { get; set; }
        public string Status { get; set; }
        public Guid UserId { get; set; }

        public override string ToString() => $"{LastName} {FirstName} {Patronymic}";
    }
}
