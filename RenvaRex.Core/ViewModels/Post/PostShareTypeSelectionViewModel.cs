/*
 * Offers the ways to share an existing post: into the feed, into a group, through the platform
 * share sheet, or as a copied link. The feed and group options only navigate to the next screen,
 * which goes on reading the post through IPostCreationState. The other two build a share message
 * from the embedded post's id and type and hand it straight to the share plugin or the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Sharing;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostShareTypeSelectionViewModel : BaseViewModel
    {
        private readonly ISharingPlugin _sharingPlugin;
        private readonly IShareMessageFactory _shareMessageFactory;
        private readonly IClipboardService _clipboardService;
        private readonly IPostCreationState _postState;

        public IMvxAsyncCommand ShareToFeedCommand { get; }
        public IMvxAsyncCommand ShareToGroupCommand { get; }
        public IMvxCommand MoreCommand { get; }
        public IMvxCommand CopyLinkCommand { get; }
        /// <summary>
        /// Null when the creation state holds something other than a PostShare.
        /// </summary>
        private Models.Post.PostShare? Post => _postState.Post as Models.Post.PostShare;

        /// <summary>
        /// The class name is the only bundle key this screen uses.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { nameof(PostShareTypeSelectionViewModel) };

        public PostShareTypeSelectionViewModel(
            ICoreServices coreServices,
            ISharingPlugin sharingPlugin,
            IShareMessageFactory shareMessageFactory,
            IClipboardService clipboardService,
            IPostCreationState postState) : base(coreServices)
        {
            _sharingPlugin = sharingPlugin;
            _shareMessageFactory = shareMessageFactory;
            _clipboardService = clipboardService;
            _postState = postState;
            ShareToFeedCommand = new FAMvxAsyncCommand(ShareToFeed);
            ShareToGroupCommand = new FAMvxAsyncCommand(ShareToGroup);
            CopyLinkCommand = new FAMvxCommand(CopyLink);
            MoreCommand = new FAMvxCommand(More);
            ViewName = "Share to";
        }

        private void More()
        {
            ExecuteProtected(() =>
            {
                IShareMessage message = _shareMessageFactory.GetPostMessage(Post.EmbeddedPost.Id, Post.EmbeddedPost.Type);
                // Only the message text goes to the share sheet; the screen stays open afterwards.
                _sharingPlugin.ShareText(message.Message);
            });
        }

        private void CopyLink()
        {
            ExecuteProtected(() =>
            {
                IShareMessage message = _shareMessageFactory.GetPostMessage(Post.EmbeddedPost.Id, Post.EmbeddedPost.Type);
                // Only the URL part of the message is copied, and the screen then closes.
                _clipboardService.AddToClipboard(message.Url);
                NavigationService.Close(this);
            });
        }

        private Task ShareToGroup() => ExecuteProtected(async () =>
        {
            await NavigationService.Navigate<PostShareGroupSelectionViewModel>();
        });

        private Task ShareToFeed() => ExecuteProtected(async () =>
        {
            // The details screen is opened with the half bottom sheet presentation value, while
            // the group path opens it without one.
            await NavigationService.Navigate<PostShareCreateDetailsViewModel>(PresentationValueKeys.HalfBottomSheetBundle);
        });

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // When restored from a saved bundle, the screen closes itself rather than resuming.
            NavigationService.Close(this);
        }
    }
}
