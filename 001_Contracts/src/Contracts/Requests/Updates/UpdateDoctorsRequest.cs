/*
 * Batch update request whose Items list holds DoctorDto entries.
 */
using Contracts.DataContracts.EntityData;

namespace Contracts.Requests.Updates
{
    public sealed class UpdateDoctorsRequest : UpdateBookRequestBase<DoctorDto>
    {
    }
}
