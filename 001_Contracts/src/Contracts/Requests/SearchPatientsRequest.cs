using System;

namespace Contracts.Requests
{
    public sealed class SearchPatientsRequest
    {
        public Guid? AffiliateId { get; set; }

        public string BirthYear { get; set; }

        public Guid? DoctorId { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public DateTime? LastDate { get; set; }

        public string LastName { get; set; }

        public string Patronymic { get; set; }

        public string Status { get; set; }
    }
}
