using System;
using Dal.Enums;

namespace WinUI.Models.EntityData
{
    public sealed class UserModel : ModelBase
    {
        public Guid AffiliateId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Patronymic { get; set; }
        public Role Role { get; set; }

        public override string ToString() => $"{LastName} {FirstName} {Patronymic}";
    }
}
