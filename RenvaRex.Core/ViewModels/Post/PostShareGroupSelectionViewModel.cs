/*
 * Lists the groups the logged-in user can post the embedded post's type into, and lets the user
 * pick one as the share's destination. Initialize fetches those communities once into
 * _myCommunities, and search then filters that cached list locally by name or tag. Each group
 * becomes a data item, disabled when the group doesn't accept the embedded post's type and marked
 * selected when it matches the post's current privacy community. Picking an enabled item rewrites
 * the post's privacy and community to that group, publishes an update PostMessage and navigates to
 * the details screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Communities;
using RenvaRex.Core.Models.Groups;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostShareGroupSelectionViewModel : FAListSearchViewModel
    {
        private readonly ICommunityService _communityService;
        private readonly IListItemBuilder _listItemBuilder;
        private readonly IPostCreationState _postState;

        /// <summary>
        /// Filled once by Initialize; SearchAsync and ItemSelected both read from it and never
        /// fetch again.
        /// </summary>
        private IList<Community> _myCommunities;

        /// <summary>
        /// The cast gives null if the creation state holds a post that is not a PostShare.
        /// </summary>
        private Models.Post.PostShare Post => _postState.Post as Models.Post.PostShare;
        public IMessageViewModelComponent MessageViewModelComponent { get; private set; }
        public PostShareGroupSelectionViewModel(
            ICoreServices coreServices,
            IPostCreationState postState,
            ICommunityService communityService,
            IListItemBuilder listItemBuilder,
            IMvxHelper mvxHelper,
            IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
            IMessageViewModelComponent messageViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
        {
            _postState = postState;
            _communityService = communityService;
            _listItemBuilder = listItemBuilder;
            MessageViewModelComponent = messageViewModelComponent;
            ViewName = "Share to";
        }

        public override async Task Initialize()
        {
            try
            {
                // A placeholder item fills the list while the communities load.
                await Items.SwitchToAsync(new List<IFAItem> { new FAListPlaceholderItem() }, AliveToken);

                // Linked to AliveToken, so it is cancelled as well when AliveToken is.
                _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

                // The server is asked only for communities that accept the embedded post's type,
                // which are then narrowed to groups below.
                _myCommunities = await _communityService.GetCommunitiesLoggedInUserCanPostTo(Post.EmbeddedPost.Type, AliveToken);

                IEnumerable<FAListDataItem> items = _myCommunities
                    .Where(c => c.Type == EntityType.Group)                    
                    .Select(c => _listItemBuilder.BuildDataItem(c, IsCommunitySelected(c.Id), !CanPostToGroup(c), Post.EmbeddedPost.Type));

                // OrderBy is a stable sort, so the selected group moves to the top and the rest
                // keep the order the service returned.
                items = items.OrderBy(i => i.IsSelected ? 0 : 1);

                await Items.SwitchToAsync(items, AliveToken);

            }
            catch (Exception e)
            {
                // A failed load is shown to the user through the message component, and logged
                // too.
                MessageViewModelComponent.Show(e);
                Log.Exception(e);
            }
        }

        public override Task SearchAsync(string searchText) => ExecuteProtected(async () =>
        {
            MessageViewModelComponent.ShowMessage = false;
            // Name and tags are matched case-insensitively by lowercasing both sides. An empty
            // search text matches every group, since every string contains "".
            string lowerSearchText = searchText.ToLower();

            List<IFAItem> items = [];

            if (!string.IsNullOrEmpty(searchText))
            {
                // The "Results" header appears only for a real query, so clearing the search shows
                // the plain list without it.
                items.Add(new FAListHeaderItem() { Title = "Results" });
            }

            // Tags may be null; such a group can then match by name only.
            var databaseGroups = _myCommunities.Where(c => (c.Name.ToLower().Contains(lowerSearchText)
                                                                  || (c.Tags?.Any(t => t.ToLower().Contains(lowerSearchText)) ?? false))
                                                                  && c.Type == EntityType.Group);

            var dataItem = databaseGroups.Select(c => _listItemBuilder.BuildDataItem(c, IsCommunitySelected(c.Id), !CanPostToGroup(c), Post.EmbeddedPost.Type)).ToList();

            items.AddRange(dataItem);

            // When nothing matches, a message item is shown instead of an empty list; for a
            // non-empty query it sits under the header.
            if (!dataItem.Any())
            {
                items.Add(new FAListMessageItem
                {
                    Image = "groups_gray_icon",
                    Title = $"There were no results for \"{searchText}\", please try again."
                });
            }

            await Items.SwitchToAsync(items, AliveToken);
        });
        protected override Task ItemSelected(IFAItem item) => ExecuteProtected(async () =>
        {
            // Headers, messages and disabled groups are ignored, so only groups that accept this
            // post type can be picked.
            if (item is FAListDataItem dataItem && !dataItem.IsDisabled)
            {
                Community community = _myCommunities.First(c => c.Id == dataItem.Id);

                // A new Privacy object replaces the old one, so no fields from an earlier audience
                // carry over.
                Post.Privacy = new Privacy();
                Post.Privacy.CommunityId = dataItem.Id;
                Post.Privacy.CommunityName = community.Name;
                Post.Privacy.CommunityPhoto = community.ProfilePhoto;
                Post.Privacy.Type = Privacy.PrivacyType.Custom;

                Post.Community = new IdDescription<string>() { Id = dataItem.Id, Description = community.Name };
                Post.CommunityType = EntityType.Group;

                // The details screen listens for this update to refresh its visibility label.
                Messenger.Publish(new PostMessage(this, PostMessage.Action.Update, Post));

                await NavigationService.Navigate<PostShareCreateDetailsViewModel>();
            }
        });

        /// <summary>
        /// Tells whether a group accepts the embedded post's type by testing its flags; for
        /// example, a group allowing Catch and Report gets false for a Location post, because the
        /// Location bit is not set in its flags, and that item is shown disabled.
        /// </summary>
        private bool CanPostToGroup(Community community)
        {
            if (community.AllowedPostTypes == AllowedPostTypes.AllPostTypes)
            {
                return true;
            }

            AllowedPostTypes postType;

            switch (Post.EmbeddedPost.Type)
            {
                case EntityType.Catch:
                    postType = AllowedPostTypes.Catch;
                    break;
                case EntityType.Location:
                    postType = AllowedPostTypes.Location;
                    break;
                case EntityType.Report:
                    postType = AllowedPostTypes.Report;
                    break;
                case EntityType.PhotoPost:
                    // A plain photo post counts as a generic post for group permissions.
                    postType = AllowedPostTypes.GenericPost;
                    break;
                default:
                    // Only Catch, Location, Report and PhotoPost can be checked; any other
                    // embedded type throws.
                    throw new InvalidOperationException("Invalid post type");
            }

            return (community.AllowedPostTypes & postType) == postType;

        }
        private bool IsCommunitySelected(string communityId)
        {
            // A post without privacy matches no group, so no item is marked selected.
            return Post.Privacy?.CommunityId == communityId;
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // When restored from a saved bundle, the screen closes itself rather than resuming.
            NavigationService.Close(this);
        }
    }
}
