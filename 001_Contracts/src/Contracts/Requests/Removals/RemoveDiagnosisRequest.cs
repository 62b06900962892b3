/*
 * Diagnosis removal request; the target Id comes from RemoveByIdRequestBase.
 */
namespace Contracts.Requests.Removals
{
    public sealed class RemoveDiagnosisRequest : RemoveByIdRequestBase
    {
    }
}
