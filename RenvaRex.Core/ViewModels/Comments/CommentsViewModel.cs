/*
 * Runs the comments screen for one post: it loads the post's details when they were not passed in,
 * loads the page of comments around a requested comment, and lets the user post, reply to, edit,
 * like, delete and report comments, block their authors and attach an image or GIF. Prepare stores
 * the navigation parameters, and Initialize then sets up the message component, the list data
 * component and the operations service before FullLoadAsync runs. The editor state (EditorMode,
 * RichText, Media, SelectedCommentListItem) is shared by Reply, Edit, PostCancel and PostAsync.
 * Failures are routed through HandleExceptionAsync with a chosen display mode, and the parameters
 * survive state save and restore through the bundle.
 */
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Exceptions;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Comments;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Utilities.Messages;
using RenvaRex.Core.Utilities.Messages.Post;
using RenvaRex.Core.ViewModels.Comments.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FullScreenImageGallery;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post;
using RenvaRex.Core.ViewModels.Post.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MediaTypes = RenvaRex.Core.Enums.MediaTypes;

namespace RenvaRex.Core.ViewModels.Comments;

public class CommentsViewModel : BaseViewModel, IMvxViewModel<CommentsViewModel.Parameters>
{
	/// <summary>
	/// Ad unit path passed to the ad component in Prepare, together with the VIP banner placement
	/// for comments.
	/// </summary>
	const string AD_UNIT = "/YOUR_AD_NETWORK_CODE/RenvaRex_Comments";

	/// <summary>
	/// Key under which the serialized Parameters are written; it is also listed in BundleKeys so
	/// that OnSerializedDataRestored is called with it on restore.
	/// </summary>
	private const string BundleKey = "CommentsViewModelBundleKey";


	private readonly ICommentListDataViewModelComponent _listDataComponent;
	private readonly ICommentOperationsService _commentOperationsService;
	private readonly IContextMenu _contextMenu;
	private readonly IDetailsNavigationService _detailsNavigationService;
	private readonly IPostService _postService;

	/// <summary>
	/// Kept for the view model's lifetime, because an MvvmCross messenger subscription ends once
	/// its token is garbage collected; without this field OnAnglerChanged would stop being called.
	/// </summary>
	private readonly MvxSubscriptionToken _anglerChangedToken;

	public IMessageViewModelComponent MessageViewModelComponent { get; }
	public IImpressionTrackerViewModelComponent ImpressionTrackerViewModelComponent { get; private set; }
	public ISingleAdViewModelComponent AdViewModelComponent { get; private set; }

	public RichText RichText { get => _richText; set => SetProperty(ref _richText, value); }
	/// <summary>
	/// Unlike SetProperty, this setter raises PropertyChanged even when the same item is assigned
	/// again, so the view is notified on every assignment.
	/// </summary>
	public CommentListItem SelectedCommentListItem { get => _selectedCommentListItem; set { _selectedCommentListItem = value; RaisePropertyChanged(nameof(SelectedCommentListItem)); } }
	public EditorMode EditorMode { get => _editorMode; set { _editorMode = value; RaisePropertyChanged(nameof(EditorMode)); } }
	public Media Media { get => _media; set => SetProperty(ref _media, value); }

	/// <summary>
	/// These three properties forward to the list data component, so bindings show that component's
	/// live state.
	/// </summary>
	public FAObservableCollection<CommentListItem> CommentsListItems => _listDataComponent.CommentsListItems;
	public CommentListContext CommentListContext => _listDataComponent.CommentListContext;
	public ISuggestionsViewModelComponent SuggestionsViewModelComponent => _listDataComponent.SuggestionsViewModelComponent;

	public IMvxCommand<FAEntity> ShowEntityProfileCommand { get; }
	public IMvxCommand<CommentListItem> ReplyCommand { get; }
	public IMvxCommand<CommentListItem> MoreCommand { get; }
	public IMvxCommand<CommentListItem> LikeCommand { get; }
	public IMvxCommand<CommentListItem> LoadRepliesCommand { get; }
	public IMvxCommand<CommentListItem> RetryUploadCommand { get; }
	public IMvxCommand<Media> ImageSelectedCommand { get; }
	public IMvxCommand LoadPreviousCommentsCommand { get; }
	public IMvxCommand LoadNewerCommentsCommand { get; }
	public IMvxCommand CommentEditEndedCommand { get; }


	public IMvxAsyncCommand<RichText> PostTextCommand { get; }
	public IMvxCommand PostCancelCommand { get; }
	public IMvxCommand PickMediaCommand { get; }
	public IMvxCommand PickGifCommand { get; }
	public IMvxCommand RemoveMediaCommand { get; }
	public ITMvxInteraction WillShowContextMenu { get; }

	private Media _media;
	private RichText _richText;

	private EditorMode _editorMode;
	/// <summary>
	/// This flag and _dataDidLoad together gate DisplaySelectedComment; whichever of ViewAppeared
	/// or FullLoadAsync finishes last actually displays the selection.
	/// </summary>
	private bool _viewDidAppear;
	private bool _dataDidLoad;

	/// <summary>
	/// Set in Prepare; when true, the requested comment opens the reply editor instead of only
	/// being highlighted.
	/// </summary>
	private bool _shouldTriggerReplyOnInit;
	private CommentModel _selectedCommentRequested;

	private CommentListItem _selectedCommentListItem;
	private CommentListContext _commentListContext;

	protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };
	/// <summary>
	/// On the first appearance the screen requests an ad; on later appearances it only refreshes
	/// it.
	/// </summary>
	bool _isFirstAd = true;

	/// <summary>
	/// Starts as an empty instance and is replaced by Prepare or by bundle restore;
	/// LoadPostIfRequired and OnAnglerChanged also change its fields.
	/// </summary>
	private Parameters _postData = new();

	public CommentsViewModel(
		ICoreServices coreServices,
		ICommentListDataViewModelComponent dataViewModelComponent,
		ICommentOperationsService commentOperationsService,
		IContextMenu contextMenu,
		IMessageViewModelComponent messageViewModelComponent,
		IDetailsNavigationService detailsNavigationService,
		IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
		ISingleAdViewModelComponent adViewModelComponent,
		IPostService postService,
		IMvxHelper mvxHelper) : base(coreServices)
	{
		MessageViewModelComponent = messageViewModelComponent;
		ImpressionTrackerViewModelComponent = impressionTrackerViewModelComponent;
		AdViewModelComponent = adViewModelComponent;

		_listDataComponent = dataViewModelComponent;
		_commentOperationsService = commentOperationsService;
		_contextMenu = contextMenu;
		_detailsNavigationService = detailsNavigationService;
		_postService = postService;
		WillShowContextMenu = mvxHelper.CreateInteraction();

		// The handler runs on a thread pool thread, not the UI thread.
		_anglerChangedToken = Messenger.SubscribeOnThreadPoolThread<MyProfileChangedMessage>(OnAnglerChanged);


		ShowEntityProfileCommand = new FAMvxAsyncCommand<FAEntity>(ShowEntityProfile);
		PostTextCommand = new FAMvxAsyncCommand<RichText>(PostAsync);
		PostCancelCommand = new FAMvxCommand(PostCancel);
		LikeCommand = new FAMvxAsyncCommand<CommentListItem>(ToggleLikeAsync);
		ReplyCommand = new FAMvxCommand<CommentListItem>(Reply);
		MoreCommand = new FAMvxCommand<CommentListItem>(ShowMoreMenu);
		RetryUploadCommand = new FAMvxAsyncCommand<CommentListItem>(RetryUploadAsync);
		LoadPreviousCommentsCommand = new FAMvxAsyncCommand(LoadPreviousCommentsAsync);
		LoadNewerCommentsCommand = new FAMvxAsyncCommand(LoadNewerCommentsAsync);
		LoadRepliesCommand = new FAMvxAsyncCommand<CommentListItem>(LoadRepliesAsync);
		CommentEditEndedCommand = new FAMvxCommand(CommentEditEnded);

		PickMediaCommand = new FAMvxAsyncCommand(PickMediaAsync);
		PickGifCommand = new FAMvxAsyncCommand(PickGifAsync);
		RemoveMediaCommand = new FAMvxCommand(RemoveMedia);
		ImageSelectedCommand = new FAMvxAsyncCommand<Media>(ImageSelectedAsync);

		ViewName = Strings.Comments;
		ShouldTrackScreenView = true;
		ViewNameForScreenTracking = "Comments";
	}
	/// <summary>
	/// CommentReplyTo takes precedence over CommentSelected: if both are set, the reply target
	/// becomes the requested comment and the reply editor opens once it is displayed.
	/// </summary>
	public void Prepare(Parameters parameters)
	{
		_postData = parameters;
		_selectedCommentRequested = parameters.CommentReplyTo ?? parameters.CommentSelected;
		_shouldTriggerReplyOnInit = parameters.CommentReplyTo != null;
		AdViewModelComponent.Initialize(AD_UNIT, MembershipDiscoveryPlacements.VipBannerAdsComments, AliveToken);
	}

	/// <summary>
	/// The order matters here. The message component must exist before FullLoadAsync can show
	/// errors, and the list component is initialized before the operations service that receives
	/// it.
	/// </summary>
	public override async Task Initialize()
	{
		await base.Initialize();
		MessageViewModelComponent.Initialize(this);
		await _listDataComponent.Initialize(_postData.PostId, _postData.PostLocation, AliveToken);
		await _commentOperationsService.Initialize(_listDataComponent, _postData.PostType, _postData.PostId, CloseAsync, AliveToken);
		await FullLoadAsync();
	}

	public override void ViewAppeared()
	{
		base.ViewAppeared();

		if (_isFirstAd)
		{
			ReadyToDisplayAd();
			_isFirstAd = false;
		}
		else
		{
			AdViewModelComponent.RefreshAd();
		}

		// The flag is set before the call so that DisplaySelectedComment can proceed if the data
		// has already loaded.
		_viewDidAppear = true;
		DisplaySelectedComment();
	}


	/// <summary>
	/// Loads the post details if needed, then the comments, then marks the data as loaded. API
	/// errors are shown in an alert, and other errors are shown inline in the message component.
	/// </summary>
	public async Task FullLoadAsync()
	{
		try
		{
			// Hides any earlier inline error so that a retry through RefreshAsync starts clean.
			MessageViewModelComponent.ShowMessage = false;

			await LoadPostIfRequired();

			// An author is still missing when none was passed in and the post lookup returned
			// nothing, so the comments cannot be shown.
			if (_postData.PostAuthor == null)
			{
				MessageViewModelComponent.Show(Strings.OopsExclamationMark, Strings.ThereWasAProblemShowingPostComments, null, Strings.Close, CloseAsync);
				return;
			}

			_listDataComponent.UpdateContext(_postData.PostDescription, _postData.PostAuthor, _postData.PostCreationDate);

			// For a reply, the page is loaded around its parent. For example, reply r2 with parent
			// c1 loads the page around c1; a top-level comment c1 loads around c1 itself.
			var targetCommentId = _selectedCommentRequested?.Parent?.Id ?? _selectedCommentRequested?.Id;

			await _listDataComponent.LoadCommentsAsync(targetCommentId);

			// Returning here leaves _dataDidLoad false, so no selection is displayed after
			// cancellation.
			if (AliveToken.IsCancellationRequested) { return; }
			if (targetCommentId != null)
			{
				if (_selectedCommentRequested?.Parent?.Id != null)
				{
					// A requested reply may not be on the loaded page; in that case its parent's
					// replies are fetched so that the reply can be found and displayed.
					if (_listDataComponent.FindCommentItem(_selectedCommentRequested.Id) == null)
					{
						await LoadRepliesAsync(_selectedCommentRequested.Parent.Id);
					}
				}
			}
			_dataDidLoad = true;
			DisplaySelectedComment();
		}
		catch (ApiServiceException ase)
		{
			var errorTranslation = new ErrorCodeManager().SetEntityType(_postData.PostType).ShowApiExceptionErrorMessageAsDefaultMessage().Translate(ase);
			await UserInteraction.ShowBootAsync(new()
			{
				Title = errorTranslation.Title,
				Message = errorTranslation.Message,
				Mode = BootAlertMode.Alert
			});

			// For these two error codes, the post is published as deleted to other subscribers and
			// the screen closes. Other API errors only show the alert.
			if (ase.ErrorCode is "P-002" or "P-001")
			{
				Messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, EntityTypeExtensions.CreateEmptyPostFromId(_postData.PostType, _postData.PostId)));
				await NavigationService.Close(this, CancellationToken.None);
			}
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.Inline);
		}
	}



	/// <summary>
	/// Runs only when the view has appeared and the data has loaded. A requested comment either
	/// opens the reply editor or is highlighted. Without one, the last comment is selected unless
	/// the user is replying.
	/// </summary>
	private void DisplaySelectedComment()
	{
		if (!_viewDidAppear || !_dataDidLoad)
		{
			return;
		}

		if (_selectedCommentRequested != null)
		{
			var comment = _listDataComponent.FindCommentItem(_selectedCommentRequested.Id);
			if (comment != null)
			{
				if (_shouldTriggerReplyOnInit)
				{
					// Cleared before Reply so that a later ViewAppeared does not reopen the reply
					// editor. The highlight path keeps the request, so each reappearance
					// highlights it again.
					_selectedCommentRequested = null;
					Reply(comment);
				}
				else
				{

					SelectedCommentListItem = comment;
					SelectedCommentListItem.IsHighlighted = true;
				}
				return;
			}
		}

		// This fallback also runs when the requested comment was not found in the list.
		if (EditorMode != EditorMode.Reply)
		{
			SelectedCommentListItem = _listDataComponent.LastCommentItem(); //Set the last element by default
		}
	}

	private void ReadyToDisplayAd()
	{
		// Two fresh identifiers are generated on each call and passed to the ad component.
		var pos = GuidHelpers.ToStringID(Guid.NewGuid());
		var c = GuidHelpers.ToStringID(Guid.NewGuid());
		AdViewModelComponent.ReadyToDisplayAd(c, pos);
	}

	/// <summary>
	/// Editing has ended, so the banner ad is refreshed.
	/// </summary>
	private void CommentEditEnded()
	{
		AdViewModelComponent.RefreshAd();
	}

	/// <summary>
	/// This overload is used by LoadRepliesCommand with the tapped item. The string overload below
	/// is used by FullLoadAsync with a parent id. Both report failures as low-priority alerts.
	/// </summary>
	private async Task LoadRepliesAsync(CommentListItem commentListItem)
	{
		try
		{
			await _listDataComponent.LoadRepliesAsync(commentListItem);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}
	private async Task LoadRepliesAsync(string parentId)
	{
		try
		{
			await _listDataComponent.LoadRepliesAsync(parentId);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}


	private async Task LoadPostIfRequired()
	{
		// The post is fetched only when its description text is empty or its author is missing. A
		// null post leaves _postData unchanged, and FullLoadAsync then shows its error.
		if (string.IsNullOrEmpty(_postData.PostDescription?.Text) || _postData.PostAuthor == null)
		{
			var post = await _postService.GetByIdAsync(_postData.PostType, _postData.PostId, AliveToken);
			if (post == null)
			{
				return;
			}

			_postData.PostAuthor = new()
			{
				Id = post.IdentityId,
				Description = post.IdentityName,
				AccountLevel = post.IdentityAccountLevel,
				Photo = post.IdentityImage,
				Type = post.IdentityType,
			};
			_postData.PostUserId = post.UserId;
			_postData.PostCreationDate = post.CreationDate;
			_postData.PostDescription = post.RichDescription;
		}
	}

	private async Task ShowEntityProfile(FAEntity entity)
	{
		// Tagging the source as the comments list lets the details screen know where it was opened
		// from.
		var preferences = new DetailsPreferences { Source = NavigationSources.COMMENTS_LIST };
		await _detailsNavigationService.ShowDetailsAsync(entity, preferences);
	}

	/// <summary>
	/// Unverified accounts are sent to the verification flow. Like failures are logged but not
	/// shown (mode None).
	/// </summary>
	private async Task ToggleLikeAsync(CommentListItem comment)
	{
		if (!Preferences.IsAccountVerified)
		{
			await UnverifiedUserService.HandleUnverifiedUser();
			return;
		}

		try
		{
			await _commentOperationsService.ToggleLikeAsync(comment);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.None);
		}
	}

	private async Task ImageSelectedAsync(Media media)
	{
		await ExecuteProtected(async () =>
		{
			// Missing media, unpublished media and Giphy media are not opened in the image viewer.
			if (media == null || media.IsUnpublished || media.Type == MediaTypes.Giphy)
			{
				return;
			}

			await NavigationService.Navigate<ImageViewerViewModel, Media>(media);
		});
	}

	private async Task ToggleBlockAngler(CommentListItem comment)
	{
		try
		{
			// Without an author there is nobody to block, so an alert is shown instead of calling
			// the service.
			if (comment.Author == null)
			{
				await UserInteraction.ShowBootAsync(new()
				{
					Mode = BootAlertMode.Alert,
					Message = Strings.ThereWasAnUnexpectedProblemTryingToBlockThisAngler,
					Title = Strings.OopsExclamationMark
				});
				return;
			}

			await _commentOperationsService.ToggleBlockAnglerAsync(comment);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}

	private async Task DeleteCommentAsync(CommentListItem comment)
	{
		try
		{
			if (!Preferences.IsAccountVerified)
			{
				await UnverifiedUserService.HandleUnverifiedUser();
				return;
			}

			var alertSettings = new AlertSettings
			{
				HideImage = true,
				ConfirmTitle = Strings.Delete,
				Message = Strings.AreYouSureYouWantToPermanentlyRemoveThisCommentQuestionMark,
				Title = Strings.DeleteComment,
			};
			// A false response means the user declined, and nothing is deleted.
			var response = await UserInteraction.ShowBootAsync(alertSettings);
			if (!response)
			{
				return;
			}


			await _commentOperationsService.DeleteCommentAsync(comment);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.None);
		}
	}

	private async Task RetryUploadAsync(CommentListItem comment)
	{
		try
		{
			await _commentOperationsService.RetryUploadAsync(comment);
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.None);
		}
	}

	private async Task LoadPreviousCommentsAsync()
	{
		try
		{
			await _listDataComponent.LoadPreviousCommentsAsync();
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}

	private async Task LoadNewerCommentsAsync()
	{
		try
		{
			await _listDataComponent.LoadNewerCommentsAsync();
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}


	/// <summary>
	/// Builds the context menu for a comment. Reply and like are offered for every comment. Edit is
	/// offered for the user's own comments. Report and block are offered for other users' comments.
	/// Delete is offered when the user owns the post or the comment.
	/// </summary>
	private void ShowMoreMenu(CommentListItem comment)
	{
		try
		{
			// Raised before the menu is built so that the view can react before the menu appears.
			WillShowContextMenu.Raise();

			var menu = new MenuArgs();
			menu.Items.Add(new()
			{
				Title = Strings.Reply,
				Action = () => Reply(comment),
			});

			menu.Items.Add(new()
			{
				Title = comment.LikeLabel,
				Action = () => ToggleLikeAsync(comment).FireAndForget(),
			});

			if (comment.Author.Id == Preferences.UserId)
			{
				menu.Items.Add(new()
				{
					Title = Strings.Edit,
					Action = () => Edit(comment)
				});
			}
			else
			{
				menu.Items.Add(new()
				{
					Title = Strings.ReportComment,
					Action = () => Report(comment).FireAndForget(),
					IsDestructive = true
				});

				menu.Items.Add(new()
				{
					Title = comment.IsOwnerBlockedOrSuspended ? Strings.UnblockAngler : Strings.BlockAngler,
					Action = () => ToggleBlockAngler(comment).FireAndForget(),
					IsDestructive = true
				});
			}


			// The post owner is matched both by the post's identity id and by its user id, because
			// either one can belong to the current user.
			if (_postData.PostAuthor.Id == Preferences.UserId || _postData.PostUserId == Preferences.UserId || comment.Author.Id == Preferences.UserId)
			{
				menu.Items.Add(new()
				{
					Title = Strings.Delete,
					Action = () => DeleteCommentAsync(comment).FireAndForget(),
					IsDestructive = true
				});
			}


			_contextMenu.Show(menu);
		}
		catch (Exception e)
		{
			// Any exception while building the menu is reported as a low-priority alert and does
			// not reach the command.
			HandleExceptionAsync(e, ErrorMessageMode.LowPriorityAlert).FireAndForget();
		}
	}

	private async Task Report(CommentListItem comment)
	{
		if (!Preferences.IsAccountVerified)
		{
			await UnverifiedUserService.HandleUnverifiedUser();
			return;
		}

		// The post id is sent as ParentId so that the report identifies both the comment and its
		// post.
		var parameters = new ReportIssueViewModel.Parameters
		{
			ReportEntityType = ReportIssueViewModel.ReportIssueEntityType.Comment,
			Id = comment.Id,
			ParentId = _postData.PostId
		};
		await NavigationService.Navigate<ReportIssueViewModel, ReportIssueViewModel.Parameters>(parameters);
	}

	/// <summary>
	/// Opens the reply editor for the comment and highlights it. When the comment is itself a
	/// reply, the editor is pre-filled with a mention of its author. For example, replying to a
	/// reply by author a1 sets the text to "@{a1} " with one mention. Replying to a top-level
	/// comment starts with empty text.
	/// </summary>
	private void Reply(CommentListItem comment)
	{
		if (!Preferences.IsAccountVerified)
		{
			UnverifiedUserService.HandleUnverifiedUser().FireAndForget();
			return;
		}

		RemoveHighlights();

		var richText = new RichText();
		if (!string.IsNullOrWhiteSpace(comment.ParentId))
		{
			richText.Text = $"@{{{comment.Author.Id}}} ";
			richText.Mentions = new List<FAEntity> { new() { Id = comment.Author.Id, Description = comment.Author.Description, AccountLevel = comment.Author.AccountLevel, Type = comment.Author.Type, Photo = comment.Author.Photo } };
		}

		EditorMode = EditorMode.Reply;
		// Any attached media from an earlier draft is dropped.
		Media = null;
		RichText = richText;
		SelectedCommentListItem = comment;
		SelectedCommentListItem.IsHighlighted = true;
	}

	/// <summary>
	/// Loads the comment's text and its first media into the editor. Unlike Reply, this method
	/// performs no verification check.
	/// </summary>
	private void Edit(CommentListItem comment)
	{
		RemoveHighlights();

		EditorMode = EditorMode.Edit;
		RichText = comment.RichText;
		Media = comment.Medias?.FirstOrDefault();
		SelectedCommentListItem = comment;
		SelectedCommentListItem.IsHighlighted = true;
	}

	/// <summary>
	/// Returns the editor to a new empty comment and removes the selection.
	/// </summary>
	private void PostCancel()
	{
		RemoveHighlights();

		EditorMode = EditorMode.NewComment;
		RichText = new();
		Media = null;
		SelectedCommentListItem = null;
	}

	/// <summary>
	/// Only the currently selected item can be highlighted by this view model, so clearing that one
	/// item is enough.
	/// </summary>
	private void RemoveHighlights()
	{
		if (SelectedCommentListItem?.IsHighlighted == true)
		{
			SelectedCommentListItem.IsHighlighted = false;
		}
	}

	private async Task PickMediaAsync()
	{
		// Limits the picker to a single image; videos are excluded.
		var options = new MediaPickerOptions
		{
			AllowVideos = false,
			AllowImages = true,
			ForceEditAfterSelection = false,
			MaxMedias = 1
		};

		var extraParameterBundle = new MvxBundle(new Dictionary<string, string> { { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() } });
		var files = await NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(options, extraParameterBundle);
		// A null result, such as a cancelled picker, keeps any media already attached.
		if (files != null)
		{
			Media = files?.FirstOrDefault();
		}
	}

	private async Task PickGifAsync()
	{
		var extraParameterBundle = new MvxBundle(new Dictionary<string, string> { { PresentationValueKeys.PRESENTATION_VALUE_BOTTOM_SHEET, true.ToString() } });
		var media = await NavigationService.Navigate<GiphyMediaPickerViewModel, Media>(extraParameterBundle);
		if (media != null)
		{
			Media = media;
		}
	}

	private void RemoveMedia()
	{
		Media = null;
	}

	/// <summary>
	/// Submits the editor's content as a new comment, reply or edit. The editor is reset before the
	/// service call and restored if the call throws.
	/// </summary>
	private async Task PostAsync(RichText richText)
	{
		// Posting is ignored while the inline error message is shown.
		if (MessageViewModelComponent.ShowMessage) { return; }

		RemoveHighlights();

		if (richText != null)
		{
			richText.Text = richText?.Text?.ToString()?.Trim();
		}

		// The content is captured before the editor is reset, so the catch block can restore it. A
		// single attached media item becomes a one-element list; with no media the list is null.
		var content = new CommentContent
		{
			RichText = richText,
			Media = _media != null ? new() { _media } : null
		};

		// When newer comments are not yet loaded, the list is reloaded to the latest page first so
		// that the new comment appears next to its neighbours.
		if (CommentListContext.HasNewerComments && EditorMode == EditorMode.NewComment)
		{
			//If there are newer comments we need to clean up list to load latest comments
			await ForceLoadLatestPageAsync();
		}

		// The mode is captured before the editor resets it to NewComment, so the switch and the
		// restore both use the mode the user was in.
		var intendedMode = EditorMode;

		try
		{
			if (!Preferences.IsAccountVerified)
			{
				await UnverifiedUserService.HandleUnverifiedUser();
				return;
			}
			EditorMode = EditorMode.NewComment;
			RichText = new();
			Media = null;


			switch (intendedMode)
			{
				case EditorMode.NewComment:
					// The callback selects the newly posted comment.
					await _commentOperationsService.PostNewCommentAsync(content, null, c => SelectedCommentListItem = c);
					break;
				case EditorMode.Reply:
					// For a reply, the selected item is passed as the comment being replied to.
					await _commentOperationsService.PostNewCommentAsync(content, _selectedCommentListItem, c => SelectedCommentListItem = c);
					break;
				case EditorMode.Edit:
					await _commentOperationsService.PostCommentEditAsync(_selectedCommentListItem, content);
					// The edited item stays selected, but its highlight is cleared after a
					// successful save.
					_selectedCommentListItem.IsHighlighted = false;
					break;
			}
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
			EditorMode = intendedMode;
			RichText = content.RichText;
			Media = content.Media?.FirstOrDefault();
		}
	}

	private async Task ForceLoadLatestPageAsync()
	{
		try
		{
			await _listDataComponent.ClearAndLoadLatestAsync();
		}
		catch (Exception ex)
		{
			await HandleExceptionAsync(ex, ErrorMessageMode.LowPriorityAlert);
		}
	}

	/// <summary>
	/// Cancellation is ignored silently. All other exceptions except missing network are logged.
	/// Then the mode decides the display: nothing, a blocking alert, a low-priority toast, or an
	/// inline message. For example, a NoNetworkConnectionException with LowPriorityAlert and no
	/// message is not logged and shows the no-network text.
	/// </summary>
	async Task HandleExceptionAsync(Exception ex, ErrorMessageMode mode = ErrorMessageMode.LowPriorityAlert, string message = null)
	{
		if (ex is OperationCanceledException)
		{
			return;
		}
		if (ex is not NoNetworkConnectionException)
		{
			Log.Exception(ex);
		}

		if (mode == ErrorMessageMode.None)
		{
			return;
		}

		if (mode == ErrorMessageMode.HighPriorityAlert)
		{
			var alertSettings = new AlertSettings
			{
				Mode = BootAlertMode.Alert,
				Message = message ?? Strings.GeneralServerErrorMessage,
				Title = Strings.GeneralServerErrorTitle
			};
			await UserInteraction.ShowBootAsync(alertSettings);
		}
		else if (mode == ErrorMessageMode.LowPriorityAlert)
		{
			var messageToShow = message ?? (ex is NoNetworkConnectionException ? Strings.NoNetworkMessage : Strings.GeneralServerErrorMessage);
			UserInteraction.LowPriorityAlert(messageToShow);
		}
		else //Inline
		{
			MessageViewModelComponent.Show(ex, message);
		}
	}


	/// <summary>
	/// The list is cleared before reloading, so FullLoadAsync starts from an empty list.
	/// </summary>
	protected override async Task RefreshAsync()
	{
		await _listDataComponent.ClearAsync();
		await FullLoadAsync();
	}

	/// <summary>
	/// When the current user's profile changes, a post author with the same id is rebuilt from the
	/// profile. The author name becomes first and last name joined by a space. The profile is then
	/// applied to the listed comments.
	/// </summary>
	private void OnAnglerChanged(MyProfileChangedMessage message)
	{
		if (message?.MyProfile == null) { return; }

		var myProfile = message.MyProfile;
		if (_postData.PostAuthor?.Id == myProfile.Id)
		{
			_postData.PostAuthor = new()
			{
				Id = myProfile.Id,
				Description = $"{myProfile.FirstName} {myProfile.LastName}",
				AccountLevel = myProfile.AccountLevel,
				Photo = myProfile.ProfileImage,
				Type = EntityType.User
			};
		}

		_listDataComponent.UpdateCommentsForAngler(myProfile);
	}

	private async Task CloseAsync()
	{
		await NavigationService.Close(this);
	}

	/// <summary>
	/// Stores the current parameters, including any fields filled in by LoadPostIfRequired, so the
	/// screen can rebuild after being restored.
	/// </summary>
	protected override void SaveStateToBundle(IMvxBundle bundle)
	{
		base.SaveStateToBundle(bundle);
		bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_postData);
	}


	protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
	{
		if (bundleKey == BundleKey)
		{
			// Replaces the parameters with the restored copy. Prepare's derived fields (the
			// requested comment and the reply flag) are not recomputed here.
			_postData = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
		}
	}

	/// <summary>
	/// Controls how HandleExceptionAsync shows an error after logging it.
	/// </summary>
	public enum ErrorMessageMode { None, Inline, LowPriorityAlert, HighPriorityAlert }


	/// <summary>
	/// Navigation input for the screen. It is serialized into the bundle, and FullLoadAsync and
	/// OnAnglerChanged change its post fields.
	/// </summary>
	public class Parameters
	{
		public FAEntity PostAuthor { get; set; }
		public string PostId { get; set; }
		public string PostUserId { get; set; }
		public RichText PostDescription { get; set; }
		public Coordinate PostLocation { get; set; }
		public long PostCreationDate { get; set; }
		public EntityType PostType { get; set; }
		/// <summary>
		/// When this is set, the screen opens the reply editor for this comment. CommentSelected
		/// only highlights its comment.
		/// </summary>
		public CommentModel CommentReplyTo { get; set; }
		public CommentModel CommentSelected { get; set; }
	}
}
