using System;

namespace WinUI.Models
{
    public sealed class UserLoginModel
    {
        public Guid Id { get; set; }
        public string Login { get; set; }
    }
}
