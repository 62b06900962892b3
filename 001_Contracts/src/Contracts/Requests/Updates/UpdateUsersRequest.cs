/*
 * Batch update request whose Items list holds UserDto entries.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.Updates
{
    public sealed class UpdateUsersRequest : UpdateBookRequestBase<UserDto>
    {
    }
}
