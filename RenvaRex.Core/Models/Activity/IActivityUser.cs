/*
 * Identity behind an activity: its id, name, account level and a nullable entity type.
 */
namespace RenvaRex.Core.Models.Activity
{
    using RenvaRex.Core.Enums;
    using RenvaRex.Core.Models.Angler;
    
    public interface IActivityUser
    {
        string ActivityIdentityId { get; set; }
        EntityType? ActivityIdentityType { get; set; }
        string ActivityIdentityName { get; set; }
        MembershipLevels ActivityIdentityAccountLevel { get; set; }
    }
}
