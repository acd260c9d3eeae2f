/*
 * Each public builder makes a row (some with a hash factor id, so one entity can appear in two
 * lists as different rows), calls Fill to set id, texts and image, then adds parts through
 * SetAction, SetMenu or AddPickerParts. Fill builds a fresh Components list, so it must run before
 * any helper that appends to Components, or the appended parts are lost. Most row-returning
 * overloads for a model with a void twin make an empty row and hand it to that twin, so new and
 * refilled rows follow the same rules. The only state the builder keeps is the membership service,
 * used for ad rows.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Brands;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Marketing.Data;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.FAList.Utils
{
    /// <summary>
    /// Turns models into FA list rows: the row's id, title, subtitle and image, the parts it shows
    /// (Components) and its action button. A picker row gets a checkbox (multi pick) and an
    /// information icon that opens the detail; a plain row gets its follow (join, invite...)
    /// button, marked done when the user already did it. The void overloads refill a row in
    /// place with the same rules.
    /// </summary>
    public class ListItemBuilder : IListItemBuilder
    {
        /// <summary>
        /// Resource names used as the MediaUri of recent-term and coordinate rows; because the
        /// Media is never null, those rows always get the PrimaryImage component.
        /// </summary>
        private const string RecentSearchIcon = "icon_history";
        private const string CoordinateIcon = "icon_coordinates";

        /// <summary>
        /// Only BuildAdItem reads this service.
        /// </summary>
        private readonly IMembershipLevelService _membershipLevelService;

        public ListItemBuilder(IMembershipLevelService membershipLevelService)
        {
            _membershipLevelService = membershipLevelService;
        }

        /// <summary>
        /// The photo is passed only when isPrimaryImageVisible; otherwise Fill gets null and the
        /// row has no PrimaryImage component.
        /// </summary>
        public FAListDataItem BuildDataItem(RecentlyUsedEntity entity, ListMode listMode, bool isPrimaryImageVisible, IMvxCommand<FAListDataItem> showDetailCommand, EntityType? entityType = null)
        {
            var item = new FAListDataItem();
            Fill(item, entity.Id, entity.Title, entity.Subtitle, isPrimaryImageVisible ? entity.Photo : null, ImageStyle.Square);
            AddPickerParts(item, listMode, showDetailCommand);
            return item;
        }

        /// <summary>
        /// Delegates to the void overload below so new and refilled body-of-water rows match.
        /// </summary>
        public FAListDataItem BuildDataItem(BodyOfWaterSummaryModel bodyOfWater, bool isPicker, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            var item = new FAListDataItem();
            BuildDataItem(item, bodyOfWater, isPicker, followCommand, showDetailCommand);
            return item;
        }

        public FAListDataItem BuildDataItem(FishSpeciesSummaryModel fishSpecies, ListMode listMode, bool isSearchResult, bool isSelected, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            var item = new FAListDataItem();
            BuildDataItem(item, fishSpecies, listMode, isSearchResult, isSelected, followCommand, showDetailCommand);
            return item;
        }

        /// <summary>
        /// The follow button starts as done when the feed entity says the user already follows it.
        /// </summary>
        public FAListDataItem BuildDataItem(Models.Feed.FeedItemEntity angler, IMvxCommand<FAListDataItem> followCommand)
        {
            var item = new FAListDataItem();
            Fill(item, angler.Id, angler.Name, angler.Description, angler.Photo, ImageStyle.Circle);
            SetAction(item, followCommand, angler.IsFollowing);
            return item;
        }

        /// <summary>
        /// A user's own row gets no button; for others the follow button always starts as not done.
        /// </summary>
        public FAListDataItem BuildDataItem(AnglerSummaryModel angler, IMvxCommand<FAListDataItem> followCommand, bool isSelf = false)
        {
            var item = new FAListDataItem();
            FillAngler(item, angler);
            if (!isSelf)
            {
                SetAction(item, followCommand, false);
            }

            return item;
        }

        /// <summary>
        /// The mode picks which command becomes the row's action.
        /// </summary>
        public FAListDataItem BuildDataItem(AnglerSummaryModel angler, FindAnglersMode mode, IMvxCommand<FAListDataItem> inviteToGroupCommand, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> makePageAdminCommand, bool isSelf = false)
        {
            var item = new FAListDataItem();
            FillAngler(item, angler);
            if (!isSelf)
            {
                // Any mode other than InviteToGroup and MakePageAdmin falls back to the follow
                // command; a null command leaves the row without a button.
                var command = mode switch
                {
                    FindAnglersMode.InviteToGroup => inviteToGroupCommand,
                    FindAnglersMode.MakePageAdmin => makePageAdminCommand,
                    _ => followCommand
                };
                SetAction(item, command, false);
            }

            return item;
        }

        public FAListDataItem BuildDataItem(DeviceContact deviceContact, FindAnglersMode mode, IMvxCommand<FAListDataItem> inviteToAppCommand)
        {
            var item = new FAListDataItem();
            // Blank name parts are dropped before joining, e.g. FirstName "Ann" with a null
            // LastName gives "Ann" with no trailing space.
            var name = string.Join(" ", new[] { deviceContact.FirstName, deviceContact.LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
            // When both name parts are blank the organization is the title; the first email, or
            // null, is the subtitle, and the row has no image.
            Fill(item,
                deviceContact.Id,
                string.IsNullOrWhiteSpace(name) ? deviceContact.Organization : name,
                deviceContact.Emails?.FirstOrDefault(),
                null,
                ImageStyle.Circle);
            SetAction(item, inviteToAppCommand, false);
            return item;
        }

        /// <summary>
        /// Shorthand for a community row with only its selection set.
        /// </summary>
        public FAListDataItem BuildDataItem(Community community, bool isSelected) =>
            BuildDataItem(community, isSelected, false, null);

        public FAListDataItem BuildDataItem(Community community) =>
            BuildDataItem(community, false, false, null);

        /// <summary>
        /// Community rows have no subtitle and no action; selection and disabled state are set
        /// after Fill.
        /// </summary>
        public FAListDataItem BuildDataItem(Community community, bool isSelected, bool isDisabled, EntityType? postType)
        {
            var item = new FAListDataItem();
            Fill(item, community.Id, community.Name, null, community.ProfilePhoto, ImageStyle.Circle);
            item.IsSelected = isSelected;
            item.IsDisabled = isDisabled;
            return item;
        }

        public FAListDataItem BuildDataItem(FAPageSearchModel page)
        {
            var item = new FAListDataItem();
            // The first tag, if any, is the subtitle.
            Fill(item, page.Id, page.Name, page.Tags?.FirstOrDefault(), page.ProfilePhoto, ImageStyle.Circle);
            return item;
        }

        /// <summary>
        /// The join button shows as done once the user belongs to the group or has asked to.
        /// </summary>
        public FAListDataItem BuildDataItem(GroupSearchModel group, IMvxCommand<FAListDataItem> joinCommand)
        {
            var item = new FAListDataItem();
            // The subtitle is the visibility enum's name.
            Fill(item, group.Id, group.Name, group.Visibility.ToString(), group.Photo, ImageStyle.Circle);
            SetAction(item, joinCommand, group.Membership is MembershipState.Member or MembershipState.Admin or MembershipState.Owner or MembershipState.Requested);
            return item;
        }

        public FAListDataItem BuildDataItem(GroupMember member, MembershipState role, bool showRole, Action<FAListDataItem> menuAction, IMvxCommand<FAListDataItem> followCommand)
        {
            var item = new FAListDataItem();
            BuildDataItem(item, member, role, showRole, menuAction, followCommand);
            return item;
        }

        /// <summary>
        /// The unblock button never starts as done.
        /// </summary>
        public FAListDataItem BuildDataItem(GroupMember member, IMvxCommand<FAListDataItem> unblockCommand)
        {
            var item = new FAListDataItem();
            Fill(item, member.Id, member.FullName, null, member.ProfileImage, ImageStyle.Circle);
            SetAction(item, unblockCommand, false);
            return item;
        }

        /// <summary>
        /// A row has one action: the activity's follow button when the user can follow back,
        /// otherwise nothing; tapping the row (the list's selection) opens what the activity is
        /// about through the delegates the screen keeps.
        /// </summary>
        public FAListDataItem BuildDataItem(Models.Activity.ActivitySummaryModel activity, IMvxCommand<FAListDataItem> followCommand, Func<FAListDataItem, Task> showPostDetail, Func<FAListDataItem, Task> showIdentityProfile, Func<FAListDataItem, Task> showDetails)
        {
            // Whenever followCommand is not null the row gets a follow button that starts as not
            // done; the three delegates are not attached to the row here.
            var item = new FAListDataItem();
            Fill(item, activity.Id, activity.Title, activity.Description, activity.Media1, ImageStyle.Circle);
            SetAction(item, followCommand, false);
            return item;
        }

        /// <summary>
        /// A post thumbnail row: with no texts, its Components hold at most PrimaryImage.
        /// </summary>
        public FAListDataItem BuildDataItem(string postId, Media media)
        {
            var item = new FAListDataItem();
            Fill(item, postId, null, null, media, ImageStyle.Square);
            return item;
        }

        public FAListImpressionableDataItem BuildDataItem(string postId, EntityType entityType, string impressionId, Media media)
        {
            // These properties are set before Fill; Fill does not touch them, so they survive.
            var item = new FAListImpressionableDataItem
            {
                ImpressionId = impressionId,
                EntityType = entityType
            };
            Fill(item, postId, null, null, media, ImageStyle.Square);
            return item;
        }

        /// <summary>
        /// No detail command is passed, so AddPickerParts can add only the checkbox, and only in
        /// multi pick.
        /// </summary>
        public FAListDataItem BuildDataItem(PickerEntity entity, ListMode listMode, bool isSelected)
        {
            var item = new FAListDataItem();
            Fill(item, entity.Id, entity.Description, null, entity.Photo, ImageStyle.Square);
            item.IsSelected = isSelected;
            AddPickerParts(item, listMode, null);
            return item;
        }

        /// <summary>
        /// listId becomes the row's hash factor, so the same entity in two lists compares as two
        /// rows.
        /// </summary>
        public FAListDataItem BuildDataItem(IReadonlyEntity mapSearchModel, Func<EntityType, string> mapMediaUri, Func<double, string> convertDistance, IMvxCommand<FAListDataItem> showDetails, int listId = 0)
        {
            var item = new FAListDataItem(listId);
            BuildDataItem(item, mapSearchModel, mapMediaUri, convertDistance, showDetails);
            return item;
        }

        public FAListDataItem BuildDataItem(Coordinate coordinate)
        {
            var item = new FAListDataItem();
            // The format keeps up to five decimals and drops trailing zeros: latitude 12.5 and
            // longitude -3.123456 give "12.5, -3.12346".
            var text = $"{coordinate.Latitude:0.#####}, {coordinate.Longitude:0.#####}";
            // The text serves as both id and title, so equal coordinates make equal rows.
            Fill(item, text, text, null, new Media { MediaUri = CoordinateIcon }, ImageStyle.Square);
            return item;
        }

        public FAListDataItem BuildDataItem(BodyOfWaterPlace bodyOfWaterPlace)
        {
            var item = new FAListDataItem();
            Fill(item, bodyOfWaterPlace.Id, bodyOfWaterPlace.Name, null, bodyOfWaterPlace.MapImage, ImageStyle.Square);
            return item;
        }

        /// <summary>
        /// The brand's own page handles the rest; here the row offers the website (action) and,
        /// for the owner, the menu.
        /// </summary>
        public FAListDataItem BuildDataItem(BrandListItem brand, bool isSelf, Func<BrandListItem, Task> menuAction, Func<BrandListItem, Task> showWebsite, int listItemId)
        {
            // listItemId is the hash factor that keeps this row distinct from the same brand in
            // another list.
            var item = new FAListDataItem(listItemId);
            Fill(item, brand.Id, brand.Name, null, brand.Photo, ImageStyle.Square);
            // The website button needs both a URL and a delegate; it never starts as done.
            if (!string.IsNullOrEmpty(brand.WebsiteUrl) && showWebsite != null)
            {
                // The wrapper ignores the row it is given and calls the delegate with the captured
                // brand.
                SetAction(item, new MvxAsyncCommand<FAListDataItem>(_ => showWebsite(brand)), false);
            }

            // The menu appears only for the owner's own list and when a menu delegate is given.
            if (isSelf && menuAction != null)
            {
                SetMenu(item, new MvxAsyncCommand<FAListDataItem>(_ => menuAction(brand)));
            }

            return item;
        }

        public FAListDataItem BuildDataItem(BrandSearchItem brand, IMvxCommand<FAListDataItem> addOrRemoveBrand)
        {
            var item = new FAListDataItem();
            Fill(item, brand.Id, brand.Name, null, brand.Photo, ImageStyle.Square);
            // The add/remove button shows as done when the brand is already added.
            SetAction(item, addOrRemoveBrand, brand.IsAdded);
            return item;
        }

        /// <summary>
        /// A term entry becomes the recent-term row; a result entry the row buildModel makes for
        /// the stored model. Either can be removed through removeItem (the row's menu).
        /// </summary>
        public FAListDataItem BuildDataItem<TModel>(RecentlyUsedSearch<TModel> recentlyUsed, Func<TModel, FAListDataItem> buildModel, IMvxCommand<FAListDataItem> removeItem) where TModel : class
        {
            if (recentlyUsed.Type == RecentType.SearchTerm)
            {
                return BuildRecentlyUsedSearchTermDataItem(recentlyUsed.SearchTerm, removeItem);
            }

            // buildModel runs Fill itself; the remove menu is added afterwards, so the Components
            // reset inside Fill does not drop it.
            var item = buildModel(recentlyUsed.Result);
            SetMenu(item, removeItem);
            return item;
        }

        public FAListDataItem BuildRecentlyUsedSearchTermDataItem(string term, IMvxCommand<FAListDataItem> removeItem)
        {
            var item = new FAListDataItem();
            // The term is both id and title, shown with the history icon and a remove menu.
            Fill(item, term, term, null, new Media { MediaUri = RecentSearchIcon }, ImageStyle.Square);
            SetMenu(item, removeItem);
            return item;
        }

        /// <summary>
        /// Returns a search-result item type rather than an FA list row, for screens that list
        /// ISearchResultItem.
        /// </summary>
        public RecentlyUsedSearchTermItemViewModel BuildRecentlyUsedSearchTermItem(string term, IMvxCommand<ISearchResultItem> removeItemCommand) =>
            new RecentlyUsedSearchTermItemViewModel(term, removeItemCommand);

        public FAListDataItem BuildDataItem(FAPageAdminMember member, bool isOwner, bool canOpenMenu, Action<FAListDataItem> menuAction)
        {
            var item = new FAListDataItem();
            // The subtitle is the Owner or Admin enum name; the row has no image.
            Fill(item, member.Id, member.FullName, isOwner ? MembershipState.Owner.ToString() : MembershipState.Admin.ToString(), null, ImageStyle.Circle);
            // The menu needs both the permission and a delegate.
            if (canOpenMenu && menuAction != null)
            {
                SetMenu(item, new MvxCommand<FAListDataItem>(menuAction));
            }

            return item;
        }

        /// <summary>
        /// With no detail command this is a plain row with texts and image only.
        /// </summary>
        public FAListDataItem BuildDataItem(IdDescriptionWithPhoto<string> entity) =>
            BuildDataItem(entity, null);

        public FAListDataItem BuildDataItem(IdDescriptionWithPhoto<string> entity, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            var item = new FAListDataItem();
            Fill(item, entity.Id, entity.Description, null, entity.Photo, ImageStyle.Square);
            if (showDetailCommand != null)
            {
                // The information icon and action are set directly rather than through SetAction,
                // so Components gets InformationIcon but not Action, and the action never starts
                // as done.
                item.Components.Add(FAListItemComponent.InformationIcon);
                item.Action = new FAListDataItemAction { ActionCommand = showDetailCommand };
            }

            return item;
        }

        /// <summary>
        /// The "get VIP" call to action shows only where the membership advertises on this
        /// placement (i.e. the user is not VIP there).
        /// </summary>
        public FAListAdItem BuildAdItem(string responseId, MembershipDiscoveryPlacements placement) =>
            new FAListAdItem(responseId, placement, _membershipLevelService.IsAdvertisable(placement));

        /// <summary>
        /// Fills the placeholder made by BuildAdItem with the loaded ad.
        /// </summary>
        public void BuildAdItem(FAListAdItem adItem, Ad ad)
        {
            // Id comes from the loaded ad's response id while ResponseId keeps the placeholder's,
            // so both stay available to the ad view.
            adItem.AdData = new AdItemViewModel
            {
                Ad = ad,
                Id = ad.ResponseId,
                ResponseId = adItem.ResponseId,
            };
        }

        public void BuildDataItem(FAListDataItem item, BodyOfWaterSummaryModel bodyOfWater, bool isPicker, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            // Alternative names are the subtitle; the row has no image.
            Fill(item, bodyOfWater.Id, bodyOfWater.WaterName, bodyOfWater.AltNames, null, ImageStyle.Square);
            if (isPicker)
            {
                // A body-of-water picker is always single pick, so it never gets a checkbox, only
                // the information icon when a detail command is given.
                AddPickerParts(item, ListMode.SinglePick, showDetailCommand);
            }
            else
            {
                // Outside a picker the row gets the follow button, done when already followed.
                SetAction(item, followCommand, bodyOfWater.IsFollowing);
            }
        }

        public void BuildDataItem(FAListDataItem item, FishSpeciesSummaryModel fishSpecies, ListMode listMode, bool isSearchResult, bool isSelected, IMvxCommand<FAListDataItem> followCommand, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            Fill(item, fishSpecies.Id, fishSpecies.Title, null, fishSpecies.Photo, ImageStyle.Circle);
            // The row is selected when either the caller or the model says so.
            item.IsSelected = isSelected || fishSpecies.IsSelected;
            // NoPick lists show the follow button; single and multi pick lists show picker parts
            // instead, never both.
            if (listMode == ListMode.NoPick)
            {
                SetAction(item, followCommand, fishSpecies.IsFollowing);
            }
            else
            {
                AddPickerParts(item, listMode, showDetailCommand);
            }
        }

        public void BuildDataItem(FAListDataItem item, IReadonlyBaseFAPage page)
        {
            // The page's primary service is the subtitle; page rows get no action.
            Fill(item, page.Id, page.Name, page.PrimaryService, page.ProfilePhoto, ImageStyle.Circle);
        }

        public void BuildDataItem(FAListDataItem item, IReadonlyGroup group, IMvxAsyncCommand<FAListDataItem> joinCommand)
        {
            Fill(item, group.Id, group.Name, null, group.Photo, ImageStyle.Circle);
            // Same membership rule as the group search row: member, admin, owner or pending
            // request marks join as done.
            var isMember = group.Membership is MembershipState.Member or MembershipState.Admin or MembershipState.Owner or MembershipState.Requested;
            SetAction(item, joinCommand, isMember);
        }

        public void BuildDataItem(FAListDataItem item, GroupMember member, MembershipState role, bool showRole, Action<FAListDataItem> menuAction, IMvxCommand<FAListDataItem> followCommand)
        {
            // The role name is shown only when showRole is set.
            Fill(item, member.Id, member.FullName, showRole ? role.ToString() : null, member.ProfileImage, ImageStyle.Circle);
            SetAction(item, followCommand, member.IsFollowing);
            if (menuAction != null)
            {
                // The plain delegate is wrapped in a command so the row's menu can invoke it.
                SetMenu(item, new MvxCommand<FAListDataItem>(menuAction));
            }
        }

        public void BuildDataItem(FAListDataItem item, IReadonlyEntity mapSearchModel, Func<EntityType, string> mapMediaUri, Func<double, string> convertDistance, IMvxCommand<FAListDataItem> showDetails)
        {
            // The conversion may yield null, so every read of model below is null-guarded.
            var model = mapSearchModel.ToMapSearchModel();
            // A distance is shown only when the model has a float distance and a converter is
            // given, e.g. Distance 1500 becomes whatever convertDistance(1500) returns; otherwise
            // the subtitle is null.
            var distance = model?.Distance is float meters && convertDistance != null ? convertDistance(meters) : null;
            // A Media object is always passed, even when mapMediaUri is null, so the row always
            // gets a PrimaryImage component.
            Fill(item,
                mapSearchModel.Id,
                model?.Title,
                distance,
                new Media { MediaUri = mapMediaUri?.Invoke(mapSearchModel.Type) },
                ImageStyle.Square);
            if (showDetails != null)
            {
                item.Components.Add(FAListItemComponent.InformationIcon);
                item.Action = new FAListDataItemAction { ActionCommand = showDetails };
            }
        }

        private static void FillAngler(FAListDataItem item, AnglerSummaryModel angler)
        {
            // FullName wins when it is not blank; otherwise first and last names are joined,
            // skipping blank parts.
            var name = !string.IsNullOrWhiteSpace(angler.FullName)
                ? angler.FullName
                : string.Join(" ", new[] { angler.FirstName, angler.LastName }.Where(n => !string.IsNullOrWhiteSpace(n)));
            Fill(item, angler.Id, name, angler.UserName, angler.ProfileImage, ImageStyle.Circle);
        }

        /// <summary>
        /// Sets the row's texts and image and lists the parts they fill.
        /// </summary>
        private static void Fill(FAListDataItem item, string id, AttributedText title, AttributedText subtitle, Media image, ImageStyle imageStyle)
        {
            item.Id = id;
            item.Title = title;
            item.Subtitle = subtitle;
            // A null image clears PrimaryImage; a present one is always shown with AspectFill.
            item.PrimaryImage = image == null ? null : new FAListDataItemImage { Image = image, ImageStyle = imageStyle, Aspect = Aspect.AspectFill };

            // A new list replaces the old Components, so parts added earlier by a helper are
            // dropped; callers add actions, menus and picker parts after Fill.
            var components = new List<FAListItemComponent>();
            if (title != null) components.Add(FAListItemComponent.Title);
            if (subtitle != null) components.Add(FAListItemComponent.Subtitle);
            if (image != null) components.Add(FAListItemComponent.PrimaryImage);
            item.Components = components;
        }

        /// <summary>
        /// No command, no button.
        /// </summary>
        private static void SetAction(FAListDataItem item, IMvxCommand<FAListDataItem> command, bool isExecuted)
        {
            if (command == null)
            {
                return;
            }

            // The Action component tells the view to draw the button; the action object carries
            // its command and done state.
            item.Components.Add(FAListItemComponent.Action);
            item.Action = new FAListDataItemAction
            {
                ActionCommand = command,
                IsActionExecuted = isExecuted
            };
        }

        private static void SetMenu(FAListDataItem item, IMvxCommand<FAListDataItem> command)
        {
            if (command == null)
            {
                return;
            }

            // The menu becomes visible as soon as a command is set.
            item.Components.Add(FAListItemComponent.Menu);
            item.MenuCommand = command;
            item.IsMenuVisible = true;
        }

        /// <summary>
        /// Multi pick shows a checkbox; any picker row can open its detail through the information
        /// icon.
        /// </summary>
        private static void AddPickerParts(FAListDataItem item, ListMode listMode, IMvxCommand<FAListDataItem> showDetailCommand)
        {
            // NoPick rows get nothing here; single pick rows get only the information icon, and
            // only when a detail command is given.
            if (listMode == ListMode.MultiPick)
            {
                item.Components.Add(FAListItemComponent.MultiselectCheckbox);
            }

            if (listMode != ListMode.NoPick && showDetailCommand != null)
            {
                item.Components.Add(FAListItemComponent.InformationIcon);
                // The detail command is stored as the row's action, so the information icon and
                // the action button share the action slot.
                item.Action = new FAListDataItemAction { ActionCommand = showDetailCommand };
            }
        }
    }
}
