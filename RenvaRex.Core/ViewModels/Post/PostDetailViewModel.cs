/*
 * Shows one post loaded by id and type. Prepare stores the parameters; Initialize, reload and
 * refresh all run LoadAsync, which fetches the model and builds the displayed item from it. Two
 * copies are kept: _model, the service's post, used for ids and by every command, and Post, the
 * bound detail item. A like change is written to both. Each command runs under ExecuteProtected
 * and returns without effect while no model is loaded.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.Utilities.Posts;
using RenvaRex.Core.ViewModels.Comments;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Likes;
using RenvaRex.Core.ViewModels.Post.Data;
using RenvaRex.Core.ViewModels.PostInteractions;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
    /// <summary>
    /// One post, loaded by id and type. A post that is gone shows a "not available" message; a
    /// failed load shows the error with a retry. The post can be liked, shared and reported, its
    /// author can delete it, and its likes, shares and comments open their lists.
    /// </summary>
    public class PostDetailViewModel : BaseViewModel, IMvxViewModel<PostDetailViewModel.Parameters>
    {
        private readonly IPostService _postService;
        private readonly IPostDetailBuilder _postDetailBuilder;
        private readonly IPostItemBuilder _postItemBuilder;
        private readonly ISharingHelper _sharingHelper;

        /// <summary>
        /// Set by Prepare before Initialize; null parameters leave the screen empty.
        /// </summary>
        private Parameters _parameters;
        private PostDetailItem _post;
        /// <summary>
        /// Null until a load succeeds and again after the service returns no post. Every command
        /// checks it first.
        /// </summary>
        private PostBase _model;
        private bool _isLoading;

        public PostDetailViewModel(
            ICoreServices coreServices,
            IPostService postService,
            IPostDetailBuilder postDetailBuilder,
            IPostItemBuilder postItemBuilder,
            ISharingHelper sharingHelper,
            IMessageViewModelComponent messageViewModelComponent)
            : base(coreServices)
        {
            _postService = postService;
            _postDetailBuilder = postDetailBuilder;
            _postItemBuilder = postItemBuilder;
            _sharingHelper = sharingHelper;
            MessageViewModelComponent = messageViewModelComponent;
            // The component is given this view model before any load, so LoadAsync can show and
            // hide messages through it.
            MessageViewModelComponent.Initialize(this);

            ToggleLikeCommand = new FAMvxAsyncCommand(ToggleLikeAsync);
            ShareCommand = new FAMvxAsyncCommand(ShareAsync);
            ReportCommand = new FAMvxAsyncCommand(ReportAsync);
            DeleteCommand = new FAMvxAsyncCommand(DeleteAsync);
            ShowLikesCommand = new FAMvxAsyncCommand(ShowLikesAsync);
            ShowSharesCommand = new FAMvxAsyncCommand(ShowSharesAsync);
            ShowCommentsCommand = new FAMvxAsyncCommand(ShowCommentsAsync);
        }

        public IMvxAsyncCommand ToggleLikeCommand { get; }
        public IMvxAsyncCommand ShareCommand { get; }
        public IMvxAsyncCommand ReportCommand { get; }
        public IMvxAsyncCommand DeleteCommand { get; }
        public IMvxAsyncCommand ShowLikesCommand { get; }
        public IMvxAsyncCommand ShowSharesCommand { get; }
        public IMvxAsyncCommand ShowCommentsCommand { get; }

        /// <summary>
        /// Only the author may delete the post; only others may report it.
        /// </summary>
        public bool IsOwnPost => _model?.UserId != null && _model.UserId == Preferences.UserId;

        public IMessageViewModelComponent MessageViewModelComponent { get; }

        public PostDetailItem Post
        {
            get => _post;
            private set => SetProperty(ref _post, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            private set => SetProperty(ref _isLoading, value);
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            // The screen title is the post type in singular form; null parameters give a null
            // title.
            ViewName = parameter?.PostType.Singularize(true);
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await LoadAsync();
        }

        protected override Task ReloadAsync() => LoadAsync();

        protected override Task RefreshAsync() => LoadAsync();

        private async Task LoadAsync()
        {
            // Without an id no request is made, no message is shown, and IsLoading is never set.
            if (string.IsNullOrEmpty(_parameters?.PostId))
            {
                return;
            }

            try
            {
                IsLoading = true;
                // An earlier error or "not available" message is hidden before each attempt, so a
                // retry starts clean.
                MessageViewModelComponent.ShowMessage = false;

                var model = await _postService.GetByIdAsync(_parameters.PostType, _parameters.PostId, AliveToken);
                // A post that no longer exists comes back as null. Both copies are cleared so the
                // commands stop working and the "not available" message names the post type.
                if (model == null)
                {
                    Post = null;
                    _model = null;
                    MessageViewModelComponent.Show(Strings.OopsExclamationMark, string.Format(Strings.ThisXIsNotAvailable, _parameters.PostType.Singularize(true)));
                    return;
                }

                _model = model;
                Post = _postDetailBuilder.CreateDetailsFromPostModel(_parameters.PostType, model);
                // IsOwnPost is computed from _model and nothing else raises its change, so it is
                // raised here after the model is replaced.
                await RaisePropertyChanged(nameof(IsOwnPost));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Cancellation from the screen's alive token is swallowed silently. Any other
                // failure is logged and handed to the message component.
                Log.Exception(ex);
                MessageViewModelComponent.Show(ex);
            }
            finally
            {
                // Runs on every path, including the early return for a missing post, so the
                // loading state always clears.
                IsLoading = false;
            }
        }

        /// <summary>
        /// The post flips at once; when the server refuses, it flips back.
        /// </summary>
        private Task ToggleLikeAsync() => ExecuteProtected(async () =>
        {
            // Likes are not toggled before a load or when the post disallows them.
            if (_model == null || Post == null || !Post.AllowLikes)
            {
                return;
            }

            // The new state is the opposite of the model's current flag.
            var like = !_model.LikeFlag;
            // Applied before the server call, so the screen changes at once.
            ApplyLike(like);
            try
            {
                await _postService.ToggleLikeAsync(_model.Type, _model.Id, like, AliveToken);
            }
            catch
            {
                // On failure the flag and count are flipped back, and the exception is rethrown so
                // ExecuteProtected handles it.
                ApplyLike(!like);
                throw;
            }
        });

        private void ApplyLike(bool like)
        {
            _model.LikeFlag = like;
            // Example: a count of 3 with a like becomes 4. A count of 0 with an unlike stays 0,
            // because Math.Max stops it going negative.
            _model.LikesCount = Math.Max(0, _model.LikesCount + (like ? 1 : -1));
            Post.Liked = like;
            Post.LikesCountText = _postItemBuilder.BuildLikeCountText(_model);
            // The count is hidden when likes are disallowed or when there are none; after an
            // unlike from 1 to 0 it disappears.
            Post.ShowLikesCount = !_model.DisallowLikes && _model.LikesCount > 0;
        }

        private Task ShareAsync() => ExecuteProtected(async () =>
        {
            if (_model != null)
            {
                await _sharingHelper.SharePost(_model);
            }
        });

        private Task ReportAsync() => ExecuteProtected(async () =>
        {
            // The author cannot report their own post.
            if (_model == null || IsOwnPost)
            {
                return;
            }

            await NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(new ReportIssueViewModel.Parameters
            {
                Id = _model.Id,
                PostType = (int)_model.Type,
                ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Post,
            });
        });

        /// <summary>
        /// After the author confirms, the post is deleted, announced, and the screen closes.
        /// </summary>
        private Task DeleteAsync() => ExecuteProtected(async () =>
        {
            if (_model == null || !IsOwnPost)
            {
                return;
            }

            // Deletion asks for confirmation first; choosing Cancel returns with nothing deleted.
            var confirmed = await UserInteraction.ShowConfirmCancelAsync(
                Strings.AreYouSureYouWantToDeleteThisPostQuestionMark, Strings.Delete, Strings.Cancel);
            if (!confirmed)
            {
                return;
            }

            await _postService.DeleteAsync(_model.Type, _model.Id, AliveToken);
            // The message goes out only after the server delete returns, so other screens holding
            // the post can drop it. A failed delete throws before this line, and the screen stays
            // open.
            Messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, _model));
            // The screen closes last, after the message is sent.
            await NavigationService.Close(this);
        });

        private Task ShowLikesAsync() => ExecuteProtected(async () =>
        {
            if (_model != null)
            {
                await NavigationService.Navigate<LikesListViewModel, LikesListViewModel.Parameters>(
                    new LikesListViewModel.Parameters { PostId = _model.Id, PostType = _model.Type });
            }
        });

        private Task ShowSharesAsync() => ExecuteProtected(async () =>
        {
            if (_model != null)
            {
                await NavigationService.Navigate<InteractionsListViewModel, InteractionsListViewModel.Parameters>(
                    new InteractionsListViewModel.Parameters { PostId = _model.Id, PostType = _model.Type });
            }
        });

        private Task ShowCommentsAsync() => ExecuteProtected(async () =>
        {
            if (_model == null)
            {
                return;
            }

            // Besides the ids, the comments screen receives the post's description, date, location
            // and author, built from the model's identity fields.
            await NavigationService.Navigate<CommentsViewModel, CommentsViewModel.Parameters>(new CommentsViewModel.Parameters
            {
                PostId = _model.Id,
                PostType = _model.Type,
                PostUserId = _model.UserId,
                PostDescription = _model.RichDescription,
                PostCreationDate = _model.CreationDate,
                PostLocation = _model.LocationInfo?.Coordinates,
                PostAuthor = new FAEntity { Id = _model.IdentityId, Type = _model.IdentityType, Description = _model.IdentityName, Photo = _model.IdentityImage, AccountLevel = _model.IdentityAccountLevel },
            });
        });

        /// <summary>
        /// Both values are needed: the service looks a post up by type and id together.
        /// </summary>
        public class Parameters
        {
            public string PostId { get; set; }
            public EntityType PostType { get; set; }
        }
    }
}
