/*
 * Builds share messages for posts, friend invites, pages, fish species, tackle gear, user
 * profiles, catch statistics and body-of-water places, each from the values that identify that
 * target.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;

namespace RenvaRex.Core.Utilities.Sharing;

public interface IShareMessageFactory
{
    /// <summary>
    /// The image URL is optional and defaults to null; own posts and other posts have separate
    /// builders.
    /// </summary>
    IShareMessage GetMyPostMessage(string postId, EntityType postType, string imageUrl = null);
    IShareMessage GetPostMessage(string postId, EntityType postType, string imageUrl = null);
    IShareMessage GetAddFriendsMessage();
    IShareMessage GetPageMessage(string name, string handle);
    IShareMessage GetFishSpeciesMessage(string name);
    IShareMessage GetTackleGearMessage(string id);
    IShareMessage GetUserProfileMessage(string name, string handle);
    /// <summary>
    /// Built from a catch stats strategy rather than from plain ids.
    /// </summary>
    IShareMessage GetIntelMessage(ICatchStatsStrategy catchStatsStrategy);
    IShareMessage GetBodyOfWaterPlaceMessage(string id, EntityType type, string name);
}
