/*
 * Identity that appears alongside content: its name, id, image, entity type and membership level,
 * all of them settable.
 */
namespace RenvaRex.Core.Models
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    using RenvaRex.Core.Models.Imaging;

    public interface IIdentityEntity
    {
        string IdentityName { get; set; }
        string IdentityId { get; set; }
        Media IdentityImage { get; set; }
        EntityType IdentityType { get; set; }
        MembershipLevels IdentityAccountLevel { get; set; }
    }
}
