/*
 * Affiliate data model: a Name alongside the Id inherited from ModelBase.
 */
namespace WinUI.Models.EntityData
{
    public sealed class AffiliateModel : ModelBase
    {
        public string Name { get; set; }
    }
}
