/*
 * Login credentials sent as two strings: a login name and a password hash.
 */
namespace Contracts.Requests
{
    public sealed class UserLoginRequest
    {
        public string Login { get; set; }

        public string PasswordHash { get; set; }
    }
}
