/*
 * Lets a user report a post, group, page, comment, user, review or media item with a chosen reason
 * and optional details. Prepare records the target ids and kind, and sets the screen name and
 * prompt title. ChooseReportReasonAsync picks a reason from the enum that matches the kind.
 * SubmitAsync checks connectivity and input, then sends the report through the one service that
 * handles that kind. On success the screen thanks the user and closes; on failure it stays open
 * and shows a general error alert.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.UI;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.CommunityFeedback;
using RenvaRex.Core.Services.FAPages;
using RenvaRex.Core.Services.Reviews;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using static RenvaRex.Core.Resources.Strings;
using System.Threading.Tasks;
using System;
using RenvaRex.Core.Models.Post;

namespace RenvaRex.Core.ViewModels.Post
{
	public class ReportIssueViewModel : BaseViewModel, IMvxViewModel<ReportIssueViewModel.Parameters>
	{
		/// <summary>
		/// Id is the reported item. ParentId is used for comments, reviews and media, and
		/// ParentEntityType only for reviews and media, where it must be set; PostType is sent only
		/// for posts.
		/// </summary>
		public class Parameters
		{
			public string Id { get; set; }
			public string ParentId { get; set; }
			public int PostType { get; set; }
			public ReportIssueEntityType ReportEntityType { get; set; }
			public EntityType? ParentEntityType { get; set; }
		}

		public enum ReportIssueEntityType
		{
			Post,
			Group,
			Page,
			Comment,
			User,
			Review,
			Media
		}

		private readonly INetworking _networkingService;
		private readonly IPostService _postService;
		private readonly IGroupsService _groupsService;
		private readonly IFAPagesService _pagesService;
		private readonly ICommentsService _commentService;
		private readonly IAnglersService _anglersService;
		private readonly IReviewsService _reviewsService;
		private readonly IEntityMediaService _entityMediaService;

		private string _reason;
		private string _reasonTitle;
		private string _id;
		private string _parentId;
		private int _postType;
		private ReportIssueEntityType _reportEntityType;
		/// <summary>
		/// Stays 0 until a reason is picked, and SubmitAsync treats 0 as no reason chosen.
		/// </summary>
		private int _reasonType;
		private EntityType? _parentEntityType;

		public IMvxAsyncCommand SubmitCommand { get; }
		public IMvxAsyncCommand ChooseReportReasonCommand { get; }

		public int ReasonType
		{
			get => _reasonType;
			set => SetProperty(ref _reasonType, value);
		}

		public string Reason
		{
			get => _reason;
			set => SetProperty(ref _reason, value);
		}

		public string ReasonTitle
		{
			get => _reasonTitle;
			set => SetProperty(ref _reasonTitle, value);
		}

		/// <summary>
		/// Exposed for the view's details field; nothing in this class checks Reason against it.
		/// </summary>
		public int MaxDescriptionLength => 200;


		public ReportIssueViewModel(ICoreServices coreServices,
									INetworking networkingService,
									IPostService postService,
									IFAPagesService pagesService,
									IGroupsService groupsService,
									ICommentsService commentsService,
									IAnglersService anglersService,
									IReviewsService reviewsService,
									IEntityMediaService entityMediaService) : base(coreServices)
		{
			_networkingService = networkingService;
			_postService = postService;
			_groupsService = groupsService;
			_pagesService = pagesService;
			_commentService = commentsService;
			_anglersService = anglersService;
			_reviewsService = reviewsService;
			_entityMediaService = entityMediaService;

			SubmitCommand = new MvxAsyncCommand(SubmitAsync);
			ChooseReportReasonCommand = new MvxAsyncCommand(ChooseReportReasonAsync);

			// Default prompt for posts, so a title exists before Prepare runs; Prepare overwrites
			// it.
			ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Post.ToLower());
		}

		public void Prepare(Parameters parameters)
		{
			_id = parameters.Id;
			_parentId = parameters.ParentId;
			_postType = parameters.PostType;
			_reportEntityType = parameters.ReportEntityType;
			_parentEntityType = parameters.ParentEntityType;

			// A kind not listed here leaves the default post title and the existing ViewName
			// unchanged.
			switch (_reportEntityType)
			{
				case ReportIssueEntityType.Post:
					ViewName = ReportPost;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Post.ToLower());
					break;

				case ReportIssueEntityType.Group:
					ViewName = ReportGroup;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Group.ToLower());
					break;

				case ReportIssueEntityType.Page:
					ViewName = ReportPage;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Page.ToLower());
					break;

				case ReportIssueEntityType.Comment:
					ViewName = ReportComment;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Comment.ToLower());
					break;

				case ReportIssueEntityType.User:
					ViewName = ReportAngler;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Angler.ToLower());
					break;

				case ReportIssueEntityType.Review:
					ViewName = ReportReview;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Review.ToLower());
					break;

				case ReportIssueEntityType.Media:
					ViewName = ReportMedia;
					ReasonTitle = string.Format(WhyAreYouReportingThisX, Resources.Strings.Image.ToLower());
					break;
			}
		}

		private async Task ChooseReportReasonAsync()
		{
			SubViewItemOption option = null;
			// Exactly one of these checks matches a defined kind, and each passes the current
			// ReasonType to the reason enum that belongs to that kind.
			if (_reportEntityType == ReportIssueEntityType.Post)
				option = await SelectEnum<ReportPostIssue.ReportTypes>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.Group)
				option = await SelectEnum<GroupReportTypes>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.Page)
				option = await SelectEnum<FAPageReportTypes>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.Comment)
				option = await SelectEnum<CommentReportTypes>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.User)
				option = await SelectEnum<UserReportTypes>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.Review)
				option = await SelectEnum<ReviewReportType>(ReasonType, ChooseAReason);

			if (_reportEntityType == ReportIssueEntityType.Media)
				option = await SelectEnum<MediaReportType>(ReasonType, ChooseAReason);

			// A dismissed picker, or an option with no Id, leaves the previous reason and title
			// untouched.
			if (option != null)
			{
				if (option.Id is { } i)
				{
					// Convert.ToInt32 turns the option's Id into the integer reason sent with the
					// report; for example, an Id holding 3 stores 3.
					_reasonType = Convert.ToInt32(i);
					ReasonTitle = option.DisplayName;
				}
			}
		}

		public async Task SubmitAsync()
		{
			//Internet check
			if (!_networkingService.IsInternetConnected)
			{
				// Checks run in order: connectivity, then reason, then details. Each failure shows
				// an alert and returns before anything is sent.
				await UserInteraction.ShowBootAsync(new AlertSettings()
				{
					Mode = BootAlertMode.Alert,
					Message = NoNetworkMessage,
					Title = OopsExclamationMark
				});
				return;
			}

			//Empty reason check
			var hasReportType = _reasonType != 0;
			if (!hasReportType)
			{
				await UserInteraction.ShowAlertSingleOptionAsync(
					PleaseReviewYourInput,
					ReasonIsRequired, "OK");

				return;
			}

			// If the user selected 'Other' they need to provide why.
			if ((_reasonType == 3 && _reportEntityType == ReportIssueEntityType.User) ||
				(_reasonType == 3 && _reportEntityType == ReportIssueEntityType.Group) ||
				(_reasonType == 3 && _reportEntityType == ReportIssueEntityType.Page) ||
				(_reasonType == 5 && _reportEntityType == ReportIssueEntityType.Comment) ||
				(_reasonType == 2 && _reportEntityType == ReportIssueEntityType.Review))
			{
				// Each kind has its own reason enum, so the value that needs details differs per
				// kind. Posts and media never require Reason, and for the other kinds only the
				// listed value does.
				if (string.IsNullOrEmpty(Reason))
				{
					await UserInteraction.ShowAlertSingleOptionAsync(PleaseReviewYourInput,
						WhenOtherDetailsIsMandatory, "OK");

					return;
				}
			}

			try
			{
				// The overlay is given a 1000 timeout, and both the success and failure paths hide
				// it explicitly.
				LoadingService.ShowLoading(timeout: 1000);

				switch (_reportEntityType)
				{
					case ReportIssueEntityType.Post:
						// Only posts build a model object, which also carries the post type and
						// the signed-in user's id.
						var model = new ReportPostIssue(_id, _postType, ReasonType, Reason, Preferences.UserId);
						await _postService.ReportPostIssue(model);
						break;
					case ReportIssueEntityType.Group:
						// Group, page and media reports pass AliveToken; the other calls take no
						// token.
						await _groupsService.ReportGroupIssue(_id, _reasonType, Reason, AliveToken);
						break;
					case ReportIssueEntityType.Page:
						await _pagesService.ReportPageIssue(_id, _reasonType, Reason, AliveToken);
						break;
					case ReportIssueEntityType.Comment:
						// Comments are addressed by their own id plus the parent id.
						await _commentService.ReportCommentIssue(_id, _parentId, _reasonType, Reason);
						break;
					case ReportIssueEntityType.User:
						await _anglersService.ReportAnglerIssue(_id, _reasonType, Reason);
						break;
					case ReportIssueEntityType.Review:
						// Reviews and media are addressed by parent id and parent entity type plus
						// their own id. If ParentEntityType was not set, Value throws
						// InvalidOperationException, and the catch turns it into the general error
						// alert.
						await _reviewsService.ReportReviewIssue(_parentId, _parentEntityType!.Value, _id, _reasonType, Reason);
						break;
					case ReportIssueEntityType.Media:
						await _entityMediaService.ReportMediaIssue(_parentId, _parentEntityType!.Value, _id, _reasonType, Reason, AliveToken);
						break;
				}

				LoadingService.HideLoading();
				await UserInteraction.LowPriorityAlertAsync(Strings.ReportPostIssue_ThanksReporting);
				// The thank-you alert is awaited before the screen closes.
				await NavigationService.Close(this);
			}
			catch (Exception ex)
			{
				// On any failure, including from the service calls, the screen stays open with the
				// user's input so they can submit again.
				LoadingService.HideLoading();
				Log.Exception(ex);

				await UserInteraction.ShowBootAsync(new AlertSettings()
				{
					Mode = BootAlertMode.Alert,
					Message = GeneralAppErrorMessage,
					Title = OopsExclamationMark
				});
			}
		}
	}
}
