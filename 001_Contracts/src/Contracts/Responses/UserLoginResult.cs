/*
 * Login outcome: an authentication flag plus the user data.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Responses
{
    public sealed class UserLoginResult
    {
        public bool IsAuthenticated { get; set; }

        public UserDto User { get; set; }
    }
}
