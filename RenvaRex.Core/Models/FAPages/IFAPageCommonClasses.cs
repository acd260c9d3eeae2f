/*
 * Describes a read-only page model in three layers. The base layer has a name, a primary service
 * and a profile photo. The full page adds links, address, favorites, entity type and the user
 * relationship, along with hours, stats and contact details. The relationship layer holds like,
 * follow, membership and owner.
 */
namespace RenvaRex.Core.Models.FAPages
{
    using System.Collections.Generic;
    using RenvaRex.Core.Models.Common;

    public interface IReadonlyBaseFAPage : IId
    {
        string Name { get; }

        string PrimaryService { get; }

        Imaging.Media ProfilePhoto { get; }
    }

    /// <summary>
    /// Newtonsoft.Json uses FAPageConverter whenever this interface type is serialized or
    /// deserialized, because an interface itself cannot be instantiated.
    /// </summary>
    [Newtonsoft.Json.JsonConverter(typeof(FAPageConverter))]
    public interface IReadonlyFAPage : IReadonlyBaseFAPage, IId, ILinks, IAddress, IReadonlyFAPageRelationship, RenvaRex.Core.Utilities.Location.IFavoriteEntity, RenvaRex.Core.Utilities.Location.IIsFavoriteEntity, IIdentifiableEntityType, IEntityType
    {
        TypeOfBusinessHours TypeOfBusinessHours { get; }
        
        FAPageCustomBusinessHours CustomBusinessHours { get; }

        Text.RichText RichDescription { get; }

        /// <summary>
        /// The new modifier hides a same-named member from a base interface and makes it settable
        /// here.
        /// </summary>
        new Common.Point Location { get; set; }

        new string LocalUri { get; set; }

        List<string> Tags { get; }

        Imaging.Media CoverPhoto { get; }

        // Stats
        int LikeCount { get; }

        int PostCount { get; }

        int FollowersCount { get; }

        // Contact
        string Email { get; }

        string ContactName { get; }

        string MobileNumber { get; }

        string WorkPhoneNumber { get; }

        string FaxNumber { get; }

        int Version { get; }

        string ResponseId { get; }

        IList<IdDescription<int>> Pages { get; set; }

        /// <summary>
        /// Clone returns the concrete FAPage type, not the interface.
        /// </summary>
        FAPage Clone();

        Communities.Community ToCommunity();
    }

    public interface IReadonlyFAPageRelationship
    {
        bool UserLikes { get; }
        bool UserFollows { get; }

        MembershipState Membership { get; }
        
        FAPageAdminMember Owner { get; }
    }
}
