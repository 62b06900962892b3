/*
 * Affiliate record: a name on top of the Guid Id inherited from DtoBase.
 */
namespace Contracts.DataContracts.EntityData
{
    public sealed class AffiliateDto : DtoBase
    {
        public string Name { get; set; }
    }
}
