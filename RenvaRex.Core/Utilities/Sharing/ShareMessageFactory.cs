using RenvaRex.Core.Enums;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;

namespace RenvaRex.Core.Utilities.Sharing;

/// <summary>
/// Builds the texts and links the app shares. Links point at the app's web site in the forms the
/// deep link factory reads back: a post as "catches/ID", an entity with a handle as the short link
/// "l/HANDLE", and a screen by its path.
/// </summary>
public class ShareMessageFactory : IShareMessageFactory
{
    public const string WebBaseUrl = "https://renvarex.com/";

    public IShareMessage GetMyPostMessage(string postId, EntityType postType, string imageUrl = null) =>
        new ShareMessage(Strings.Share, Strings.ShareMessage_CheckOutMyPostOnRenvaRex, PostUrl(postId, postType), imageUrl);

    public IShareMessage GetPostMessage(string postId, EntityType postType, string imageUrl = null) =>
        new ShareMessage(Strings.Share, Strings.ShareMessage_CheckOutThisPostOnRenvaRex, PostUrl(postId, postType), imageUrl);

    public IShareMessage GetAddFriendsMessage() =>
        new ShareMessage(Strings.InviteFriends, Strings.ShareMessage_JoinMeOnRenvaRex, WebBaseUrl);

    public IShareMessage GetPageMessage(string name, string handle) =>
        new ShareMessage(name, string.Format(Strings.ShareMessage_CheckOutXOnRenvaRex, name), HandleUrl(handle));

    public IShareMessage GetFishSpeciesMessage(string name) =>
        new ShareMessage(name, string.Format(Strings.ShareMessage_LearnAboutXOnRenvaRex, name), WebBaseUrl + "fishspecies");

    public IShareMessage GetTackleGearMessage(string id) =>
        new ShareMessage(Strings.Share, Strings.ShareMessage_CheckOutThisGearOnRenvaRex, EntityUrl(id, EntityType.TackleGearProduct));

    public IShareMessage GetUserProfileMessage(string name, string handle) =>
        new ShareMessage(name, string.Format(Strings.ShareMessage_CheckOutXOnRenvaRex, name), HandleUrl(handle));

    public IShareMessage GetIntelMessage(ICatchStatsStrategy catchStatsStrategy) =>
        new ShareMessage(Strings.Share, string.Format(Strings.ShareMessage_CheckOutTheCatchStatsOfThisXOnRenvaRex, catchStatsStrategy?.EntityTypeName?.ToLowerInvariant()), WebBaseUrl + "catchstats");

    public IShareMessage GetBodyOfWaterPlaceMessage(string id, EntityType type, string name) =>
        new ShareMessage(name, string.Format(Strings.ShareMessage_CheckOutXOnRenvaRex, name), EntityUrl(id, type));

    private static string PostUrl(string postId, EntityType postType) => EntityUrl(postId, postType);

    private static string EntityUrl(string id, EntityType type) =>
        string.IsNullOrEmpty(id) ? WebBaseUrl : $"{WebBaseUrl}{type.ToPluralRouteString()}/{System.Uri.EscapeDataString(id)}";

    /// <summary>
    /// Without a handle the link opens the web site.
    /// </summary>
    private static string HandleUrl(string handle) =>
        string.IsNullOrEmpty(handle) ? WebBaseUrl : $"{WebBaseUrl}l/{System.Uri.EscapeDataString(handle.TrimStart('@'))}";
}
