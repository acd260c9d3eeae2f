/*
 * Declares how many kinds of models are turned into FAListDataItem rows, and into ad and
 * recent-search items, for shared list views. Most overloads create and return a new item. The
 * void overloads take an existing FAListDataItem or FAListAdItem as their first argument instead,
 * so a row already in a list can be filled from a model. Row behaviour is passed in as MvvmCross
 * commands, Action callbacks or Func delegates rather than being fixed by the builder.
 */
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Searches;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAList.Utils
{
    /// <summary>
    /// Implement this interface in order to create a platform-specific implementaiton of an object which can help VMs to create appropriate FAListDataItem objects.
    /// </summary>
    public interface IListItemBuilder
    {
        /// <summary>
        /// entityType is nullable and optional, defaulting to null when the caller does not pass
        /// one.
        /// </summary>
        FAListDataItem BuildDataItem(RecentlyUsedEntity entity, ListMode listMode, bool isPrimaryImageVisible, IMvxCommand<FAListDataItem> showDetailCommand, Enums.EntityType? entityType = null);
        FAListDataItem BuildDataItem(Models.BodyOfWater.BodyOfWaterSummaryModel bodyOfWater, bool isPicker, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand);
        FAListDataItem BuildDataItem(Models.FishSpecies.FishSpeciesSummaryModel fishSpecies, ListMode listMode, bool isSearchResult, bool isSelected, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand);
        FAListDataItem BuildDataItem(Models.Feed.FeedItemEntity angler, IMvxCommand<FAListDataItem> followCommand);
        /// <summary>
        /// isSelf defaults to false. The next overload adds a FindAnglersMode and separate
        /// invite-to-group, follow and make-page-admin commands.
        /// </summary>
        FAListDataItem BuildDataItem(Models.Angler.AnglerSummaryModel angler, IMvxCommand<FAListDataItem> followCommand, bool isSelf = false);
        FAListDataItem BuildDataItem(Models.Angler.AnglerSummaryModel angler, Anglers.FindAnglersMode mode, IMvxCommand<FAListDataItem> inviteToGroupCommand, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> makePageAdminCommand, bool isSelf = false);
        FAListDataItem BuildDataItem(Models.DeviceContact deviceContact, Anglers.FindAnglersMode mode, IMvxCommand<FAListDataItem> inviteToAppCommand);
        /// <summary>
        /// These three Community overloads differ only in the state they accept: selection alone,
        /// nothing, or selection, disabled and a nullable post type.
        /// </summary>
        FAListDataItem BuildDataItem(Models.Communities.Community community, bool isSelected);
        FAListDataItem BuildDataItem(Models.Communities.Community community);
        FAListDataItem BuildDataItem(Models.Communities.Community community, bool isSelected, bool isDisabled, Enums.EntityType? postType);
        FAListDataItem BuildDataItem(Models.FAPages.FAPageSearchModel page);
        FAListDataItem BuildDataItem(Models.Groups.GroupSearchModel group, IMvxCommand<FAListDataItem> joinCommand);
        /// <summary>
        /// A group member row gets role, menu and follow wiring here, or only an unblock command
        /// from the overload below.
        /// </summary>
        FAListDataItem BuildDataItem(Models.Groups.GroupMember member, MembershipState role, bool showRole, Action<FAListDataItem> menuAction, IMvxCommand<FAListDataItem> followCommand);
        FAListDataItem BuildDataItem(Models.Groups.GroupMember member, IMvxCommand<FAListDataItem> unblockCommand);
        /// <summary>
        /// The detail callbacks are Func delegates returning Task, so the caller can supply
        /// asynchronous handlers, while following stays a command.
        /// </summary>
        FAListDataItem BuildDataItem(Models.Activity.ActivitySummaryModel activity, IMvxCommand<FAListDataItem> followCommand, Func<FAListDataItem, Task> showPostDetail, Func<FAListDataItem, Task> showIdentityProfile, Func<FAListDataItem, Task> showDetails);
        FAListDataItem BuildDataItem(string postId, Models.Imaging.Media media);
        /// <summary>
        /// Adding an entity type and impressionId changes the return type to
        /// FAListImpressionableDataItem instead of the plain item.
        /// </summary>
        FAListImpressionableDataItem BuildDataItem(string postId, Enums.EntityType entityType, string impressionId, Models.Imaging.Media media);
        FAListDataItem BuildDataItem(PickerEntity entity, ListMode listMode, bool isSelected);
        /// <summary>
        /// mapMediaUri turns an entity type into a media URI string, and convertDistance turns a
        /// double distance into display text. listId defaults to 0.
        /// </summary>
        FAListDataItem BuildDataItem(IReadonlyEntity mapSearchModel, Func<Enums.EntityType, string> mapMediaUri, Func<double, string> convertDistance, IMvxCommand<FAListDataItem> showDetails, int listId = 0);
        FAListDataItem BuildDataItem(Models.Coordinate coordinate);
        FAListDataItem BuildDataItem(Models.BodyOfWater.BodyOfWaterPlace bodyOfWaterPlace);
        FAListDataItem BuildDataItem(BrandListItem brand, bool isSelf, Func<BrandListItem, Task> menuAction, Func<BrandListItem, Task> showWebsite, int listItemId);
        FAListDataItem BuildDataItem(BrandSearchItem brand, IMvxCommand<FAListDataItem> addOrRemoveBrand);
        /// <summary>
        /// TModel must be a reference type. buildModel turns the wrapped model into a row, and
        /// removeItem is the command for removing the recent entry.
        /// </summary>
        FAListDataItem BuildDataItem<TModel>(RecentlyUsedSearch<TModel> recentlyUsed, Func<TModel, FAListDataItem> buildModel, IMvxCommand<FAListDataItem> removeItem) where TModel : class;
        FAListDataItem BuildRecentlyUsedSearchTermDataItem(string term, IMvxCommand<FAListDataItem> removeItem);
        /// <summary>
        /// Unlike the overload above it, this returns a search result view model whose remove
        /// command is typed on ISearchResultItem, not FAListDataItem.
        /// </summary>
        RecentlyUsedSearchTermItemViewModel BuildRecentlyUsedSearchTermItem(string term, IMvxCommand<ISearchResultItem> removeItemCommand);
        FAListDataItem BuildDataItem(FAPageAdminMember member, bool isOwner, bool canOpenMenu, Action<FAListDataItem> menuAction);
        FAListDataItem BuildDataItem(Models.FishSpecies.IdDescriptionWithPhoto<string> entity);
        FAListDataItem BuildDataItem(Models.FishSpecies.IdDescriptionWithPhoto<string> entity, IMvxCommand<FAListDataItem> showDetailCommand);
        /// <summary>
        /// The first overload creates an ad item from a response id and membership placement. The
        /// void overload fills an existing FAListAdItem from an Ad.
        /// </summary>
        FAListAdItem BuildAdItem(string responseId, Services.Memberships.MembershipDiscoveryPlacements placement);
        void BuildAdItem(FAListAdItem adItem, Ad ad);

        /// <summary>
        /// Fills the supplied item in place, with the same arguments as the creating body-of-water
        /// overload.
        /// </summary>
        void BuildDataItem(FAListDataItem item, Models.BodyOfWater.BodyOfWaterSummaryModel bodyOfWater, bool isPicker, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand);
        void BuildDataItem(FAListDataItem item, Models.FishSpecies.FishSpeciesSummaryModel fishSpecies, ListMode listMode, bool isSearchResult, bool isSelected, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand);
        /// <summary>
        /// The page and group overloads take read-only interfaces, and the group join command is an
        /// async command.
        /// </summary>
        void BuildDataItem(FAListDataItem item, IReadonlyBaseFAPage page);
        void BuildDataItem(FAListDataItem item, IReadonlyGroup group, IMvxAsyncCommand<FAListDataItem> joinCommand);
        void BuildDataItem(FAListDataItem item, GroupMember member, MembershipState role, bool showRole, Action<FAListDataItem> menuAction, IMvxCommand<FAListDataItem> followCommand);
        /// <summary>
        /// Same mapping delegates as the creating map overload, but with no listId parameter.
        /// </summary>
        void BuildDataItem(FAListDataItem item, IReadonlyEntity mapSearchModel, Func<Enums.EntityType, string> mapMediaUri, Func<double, string> convertDistance, IMvxCommand<FAListDataItem> showDetails);
    }
}
