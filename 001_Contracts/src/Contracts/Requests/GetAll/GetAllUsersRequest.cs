/*
 * Marker request for all users; it has no filter or paging fields.
 */
namespace Contracts.Requests.GetAll
{
    public sealed class GetAllUsersRequest
    {
    }
}
