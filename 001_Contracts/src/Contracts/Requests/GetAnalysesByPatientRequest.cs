/*
 * Request naming one patient by identifier for that patient's analyses.
 */
using System;

namespace Contracts.Requests
{
    public sealed class GetAnalysesByPatientRequest
    {
        public Guid PatientId { get; set; }
    }
}
