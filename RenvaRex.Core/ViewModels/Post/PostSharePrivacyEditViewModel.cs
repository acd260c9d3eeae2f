/*
 * A screen for choosing where a shared post goes, working on the PostShare held in the shared post
 * creation state. Choosing the feed sets public privacy, clears the community, publishes a
 * PostMessage update and closes the screen; choosing a group navigates to the group picker. The
 * view model listens for PostMessage updates to the same post id and then refreshes all bindings,
 * so changes published elsewhere show here. ViewDestroy must be called to drop that subscription.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Post;

public class PostSharePrivacyEditViewModel : BaseViewModel
{
    private readonly IPostCreationState _postState;

    /// <summary>
    /// The token is kept so ViewDestroy can unsubscribe; without that call the messenger keeps
    /// delivering to this instance.
    /// </summary>
    private MvxSubscriptionToken _postMessageToken;

    public PostSharePrivacyEditViewModel(ICoreServices coreServices, IPostCreationState postState)
        : base(coreServices)
    {
        _postState = postState;

        ShareToFeedCommand = new FAMvxAsyncCommand(ShareToFeed);
        ShareToGroupCommand = new FAMvxAsyncCommand(ShareToGroup);

        _postMessageToken =
            CoreServices.Messenger.SubscribeOnMainThread<PostMessage>(OnPostMessageReceived);

        ViewName = "Share to";
    }

    /// <summary>
    /// ShowGroup is true only for Custom privacy; a null Privacy gives false.
    /// </summary>
    public bool ShowGroup => Post.Privacy?.Type == Privacy.PrivacyType.Custom;

    public string GroupName => Post.Privacy?.CommunityName;

    /// <summary>
    /// When the community has no photo, a fresh placeholder Media is built on every read.
    /// </summary>
    public Media GroupMedia => Post.Privacy?.CommunityPhoto ?? new Media() { MediaUri = EntityType.Group.GetListItemPlaceholder() };

    public IMvxAsyncCommand ShareToFeedCommand { get; }

    public IMvxAsyncCommand ShareToGroupCommand { get; }

    public void ViewDestroy()
    {
        CoreServices.Messenger.Unsubscribe<PostMessage>(_postMessageToken);
    }

    private PostShare Post => _postState.Post as PostShare;

    private Task ShareToGroup()
    {
        return ExecuteProtected(async () =>
        {
            await NavigationService.Navigate<PostShareGroupSelectionViewModel>();
        });
    }

    private Task ShareToFeed()
    {
        return ExecuteProtected(async () =>
        {
            // The community fields are cleared together with the privacy change, so a previously
            // chosen group does not linger on a public post.
            Post.Privacy = new Privacy { Type = Privacy.PrivacyType.Public };
            Post.Community = null;
            Post.CommunityType = null;
            Messenger.Publish(new PostMessage(this, PostMessage.Action.Update, Post));

            await NavigationService.Close(this);
        });
    }

    protected void OnPostMessageReceived(PostMessage message)
    {
        // Matching is by post id, so updates for other posts are ignored.
        if (message.PostAction == PostMessage.Action.Update && message.Post.Id == Post.Id)
        {
            RaiseAllPropertiesChanged();
        }
    }

    /// <summary>
    /// After state is reloaded from a bundle, the screen closes itself instead of rebuilding; the
    /// Close task is not awaited.
    /// </summary>
    protected override void ReloadFromBundle(MvvmCross.ViewModels.IMvxBundle state)
    {
        base.ReloadFromBundle(state);

        // Close the page.
        NavigationService.Close(this);
    }
}
