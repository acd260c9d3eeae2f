/*
 * Builds the context menu for a post and carries out what the user picks from it. ShowPostMenu
 * collects the items and passes them to the given menu. Each item's action goes through Run, which
 * starts the async work without awaiting it. Deleting asks for confirmation, removes the post
 * through the post service, and only then publishes the delete message.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages.Post;

namespace RenvaRex.Core.Utilities.Posts
{
    /// <summary>
    /// The post menu: every post can be shared; the user's own post can also be deleted, after a
    /// confirmation, which tells the app's screens through a PostMessage.
    /// </summary>
    public class PostMenuHelper : IPostMenuCore
    {
        private readonly ISharingHelper _sharingHelper;
        private readonly IPostService _postService;
        private readonly IUserInteraction _userInteraction;
        private readonly IPreferences _preferences;
        private readonly IMvxMessenger _messenger;
        private readonly ILog _log;

        public PostMenuHelper(ISharingHelper sharingHelper, IPostService postService, IUserInteraction userInteraction, IPreferences preferences, IMvxMessenger messenger, ILog log)
        {
            _sharingHelper = sharingHelper;
            _postService = postService;
            _userInteraction = userInteraction;
            _preferences = preferences;
            _messenger = messenger;
            _log = log;
        }

        public void ShowPostMenu(IContextMenu contextMenu, IPost post, PostMenuSettings postMenuSettings)
        {
            if (post == null)
            {
                return;
            }

            var items = new List<MenuItem>
            {
                new MenuItem { Id = "share", Title = Strings.Share, Action = () => Run(() => _sharingHelper.SharePost(post)) },
            };

            // The null check keeps a post with no owner from matching when no user id is stored.
            if (post.IdentityId != null && post.IdentityId == _preferences.UserId)
            {
                items.Add(new MenuItem { Id = "delete", Title = Strings.Delete, IsDestructive = true, Action = () => Run(() => DeletePost(post)) });
            }

            contextMenu.Show(new MenuArgs { Items = items });
        }

        private async Task DeletePost(IPost post)
        {
            var confirmed = await _userInteraction.ShowConfirmCancelAsync(
                Strings.AreYouSureYouWantToDeleteThisPostQuestionMark, Strings.Delete, Strings.Cancel);
            if (!confirmed)
            {
                return;
            }

            // If the delete throws, no message is published and Run's error handler logs the
            // exception.
            await _postService.DeleteAsync(post.Type, post.Id, CancellationToken.None);
            // Subscribers get an empty post that carries only the deleted post's type and id.
            _messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, post.Type.CreateEmptyPostFromId(post.Id)));
        }

        private void Run(Func<Task> action)
        {
            // Menu actions return nothing, so the task is started here rather than awaited, and
            // its failures are passed to the log.
            action().FireAndForget(ex => _log.Exception(ex));
        }
    }
}
