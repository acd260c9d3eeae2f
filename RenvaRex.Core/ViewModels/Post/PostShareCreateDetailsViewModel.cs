/*
 * Backs the last share screen, where the user adds a rich description and sees who the share will
 * reach before posting. Every shown value reads through to the post held by the injected
 * IPostCreationState, so edits land on that post directly. DoneCommand saves it as a new post or
 * as an edit, depending on IsEditing, and then goes to the feeds home or closes. A PostMessage
 * subscription, opened in the constructor and ended in ViewDestroy, refreshes VisibilityText when
 * another screen updates this same post.
 */
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Home.Feed;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;

namespace RenvaRex.Core.ViewModels.Post
{
    public class PostShareCreateDetailsViewModel : BaseViewModel
    {

        private readonly IPostCreationState _postState;
        private readonly IPostCrudService _postCrud;
        private readonly IMvxMessageQueue _messageQueue;
        private bool _isLoading;
        private MvxSubscriptionToken _postMessageToken;
        /// <summary>
        /// Read on every access, so the bindings below always reach whatever post the creation
        /// state holds at that moment.
        /// </summary>
        private PostBase Post => _postState.Post;
        public bool IsEditing => _postState.IsEditing;

        public RichText RichDescription
        {
            get => Post.RichDescription;
            set => Post.RichDescription = value;
        }

        public Models.Imaging.Media ProfilePhoto
        {
            // When the posting identity has no image, a new Media is built on each read, holding
            // the placeholder URI for that identity type.
            get => Post.IdentityImage ?? new Models.Imaging.Media
            {
                MediaUri = Post.IdentityType.GetProfilePlaceholder()
            };
        }

        public string Header => Post.IdentityName;

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public string VisibilityText
        {
            // For a Custom audience the community name stored on the privacy wins, and Community's
            // description is the fallback; either can be null. Any privacy type not listed shows
            // an empty string.
            get => Post.Privacy.Type switch
            {
                Privacy.PrivacyType.Public => Resources.Strings.PublicFeed,
                Privacy.PrivacyType.Private => Resources.Strings.Private,
                Privacy.PrivacyType.Custom => Post.Privacy.CommunityName ?? Post.Community?.Description,
                _ => ""
            };
        }
        public IMvxCommand ChangeVisibilityCommand { get; }
        public IMvxAsyncCommand DoneCommand { get; }
        public ISuggestionsViewModelComponent SuggestionsViewModelComponent { get; }
        public PostShareCreateDetailsViewModel(
            ICoreServices coreServices,
            IPostCreationState postCreationState,
            IPostCrudService postCrud,
            IMvxMessageQueue messageQueue,
            ISuggestionsViewModelComponent suggestionsViewModelComponent) : base(coreServices)
        {
            _postState = postCreationState;
            _postCrud = postCrud;
            _messageQueue = messageQueue;
            SuggestionsViewModelComponent = suggestionsViewModelComponent;
            ChangeVisibilityCommand = new FAMvxAsyncCommand(ChangeVisibility);
            DoneCommand = new FAMvxAsyncCommand(Done);
            // The token is kept so ViewDestroy can unsubscribe; the handler runs on the main
            // thread because it raises a property change.
            _postMessageToken = CoreServices.Messenger.SubscribeOnMainThread<PostMessage>(OnPostMessageReceived);
        }

        public override async Task Initialize()
        {
            // The title depends on whether an existing share is being edited, so it is set here
            // and not in the constructor.
            ViewName = _postState.IsEditing ? "Edit Share" : "Share to";

            // The component must finish its own initialization before UpdateSuggestions seeds it
            // with the current user.
            await SuggestionsViewModelComponent.Initialize(null, AliveToken);
            UpdateSuggestions();
        }

        public void ViewDestroy()
        {
            CoreServices.Messenger.Unsubscribe<PostMessage>(_postMessageToken);
        }

        /// <summary>
        /// IsLoading stays true for the whole save and is reset in finally, whether the save
        /// succeeds, fails or throws.
        /// </summary>
        private async Task Done()
        {
            try
            {
                IsLoading = true;

                if (!_postState.IsEditing)
                {
                    await SaveCreated();
                }
                else
                {
                    await SaveEdited();
                }

                await UserInteraction.LowPriorityAlertAsync("Posted successfully", AlertLength.Long, false);
            }
            catch (ErrorCodeException e)
            {
                // An ErrorCodeException has a message meant for the user, so it is shown in an
                // alert; any other exception is only logged.
                await UserInteraction.ShowBootAsync(new AlertSettings
                {
                    Mode = BootAlertMode.Alert,
                    Message = e.Message,
                    Title = Resources.Strings.OopsExclamationMark
                });
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
            finally
            {
                IsLoading = false;
            }
        }

        private Task ChangeVisibility() => ExecuteProtected(async () =>
        {
            await NavigationService.Navigate<PostSharePrivacyEditViewModel>();
        });

        private async Task SaveCreated()
        {
            await _postCrud.SaveNewPost(_postState);

            // The create message is put on the queue instead of being published at once.
            _messageQueue.Queue.Enqueue(new PostMessage(this, PostMessage.Action.Create, Post));
            // The feeds home is set to open on the Following feed before navigating there.
            Preferences.LastOpenFeed = FeedsType.Following;
            await NavigationService.Navigate<FeedsHomeViewModel, FeedsHomeViewModel.Parameters>(new FeedsHomeViewModel.Parameters());
        }

        private async Task SaveEdited()
        {
            // After an edit the screen just closes, going back to where the edit began.
            await _postCrud.SaveEditedPost(_postState);
            await NavigationService.Close(this);
        }

        private void UpdateSuggestions()
        {
            // Builds an entity for the logged-in user from stored preferences, so the user is
            // offered as the first suggestion.
            FAEntity user = new()
            {
                Id = Preferences.UserId,
                Description = GetFullUserName(),
                AccountLevel = MembershipService.Levels,
                Photo = Preferences.ProfileMedia,
                Type = EntityType.User
            };
            SuggestionsViewModelComponent.InitialSuggestionsBuilder()
                .AddFromIdentiy(user)
                .Build();


        }

        private string GetFullUserName()
        {
            // Joined with one space; a first name "Ana" with an empty last name gives "Ana " with
            // a trailing space.
            return $"{Preferences.FirstName} {Preferences.LastName}";
        }
        protected void OnPostMessageReceived(PostMessage message)
        {
            // Only update messages about this exact post count; for example a group chosen on the
            // group selection screen changes the privacy, and the visibility label has to be read
            // again.
            if (message.PostAction == PostMessage.Action.Update && message.Post.Id == Post.Id)
            {
                RaisePropertyChanged(nameof(VisibilityText));
            }
        }
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // When restored from a saved bundle, the screen closes itself rather than resuming.
            NavigationService.Close(this);
        }
    }
}
