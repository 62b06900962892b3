/*
 * User fetch request; its Id comes from GetByIdRequest.
 */
namespace Contracts.Requests.GetById
{
    public sealed class GetUserRequest : GetByIdRequest
    {
    }
}
