/*
 * Empty request; no parameters, its type alone identifies the query.
 */
namespace Contracts.Requests
{
    public sealed class GetExtractBooksRequest
    {
    }
}
