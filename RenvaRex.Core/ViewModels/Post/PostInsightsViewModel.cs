/*
 * Loads and shows analytics for one post, identified by an entity type and post id passed in
 * through Prepare. Initialize fetches once directly, and ViewAppeared can start a second, retried
 * fetch through LoadAnalytics. Both send failures to HandleExceptionAsync, which cancels the
 * shared token source and closes the screen, and for API errors also shows a translated alert.
 * Assigning PostAnalytics raises change notifications for every property, so the read-only metrics
 * refresh together. The entity type and post id are saved to and restored from the state bundle,
 * so they survive the view model being recreated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Post.Analytics;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Base;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.Post;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post
{
	public class PostInsightsViewModel : BaseViewModel, IMvxViewModel<PostInsightsViewModel.Parameters>
	{
		public class Parameters
		{
			public string PostId { get; set; }
			public EntityType EntityType { get; set; }
		}

		private readonly IPostService _postService;
		private readonly IRetryableService _retryableService;
		
		private EntityType _entityType;
		private string _postId;

		/// <summary>
		/// Starts true so the screen shows loading before Initialize finishes; while it is true,
		/// ViewAppeared cannot start a second load.
		/// </summary>
		private bool _isLoading = true;
		private PostAnalytics _postAnalytics;
		/// <summary>
		/// Every analytics request uses this source's token. HandleExceptionAsync and ViewDestroy
		/// cancel it, and ViewDestroy then replaces it so later requests get a fresh token.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

		private bool _alreadyDisplayed;

		#region Bundle Keys
		/// <summary>
		/// Resolves to "PostInsightsViewModel_entityTypeBundleKey", because nameof gives the plain
		/// identifier text.
		/// </summary>
		private const string ENTITY_TYPE_BUNDLE_KEY = nameof(PostInsightsViewModel) + nameof(_entityType) + "BundleKey";
		private const string POST_ID_BUNDLE_KEY = nameof(PostInsightsViewModel) + nameof(_postId) + "BundleKey";
		protected override IList<string> BundleKeys { get; set; } = new List<string>()
		{
			ENTITY_TYPE_BUNDLE_KEY,
			POST_ID_BUNDLE_KEY
		};
		#endregion

		#region Properties
		public int ViewedImpressions => _postAnalytics.ViewedImpressions;
		public int Reach => _postAnalytics.Reach;
		public int PostViews => _postAnalytics.PostViews;
		public int Taps => _postAnalytics.Taps;
		public int Engagement => _postAnalytics.Engagement;
		public int? VideoPlays => _postAnalytics?.VideoPlays;
		/// <summary>
		/// Null when the analytics or the value is missing; otherwise the seconds become a TimeSpan
		/// (for example 3725 seconds is 1 h 2 min 5 s) before the extension formats it.
		/// </summary>
		public string VideoWatchSeconds => _postAnalytics?.VideoWatchSeconds == null ? null :
			TimeSpan.FromSeconds(_postAnalytics.VideoWatchSeconds.Value).ToTotalHoursMinSec(true);
		public string VideoWatchAverageSeconds => _postAnalytics?.VideoWatchAverageSeconds == null ? null :
			TimeSpan.FromSeconds(_postAnalytics.VideoWatchAverageSeconds.Value).ToTotalHoursMinSec(true);
		/// <summary>
		/// True when any of the three video values is present; false when none is or no analytics
		/// are loaded.
		/// </summary>
		public bool HasVideoInsights => _postAnalytics?.VideoPlays != null ||
										_postAnalytics?.VideoWatchSeconds != null ||
										_postAnalytics?.VideoWatchAverageSeconds != null;
		public bool IsLoading
		{
			get => _isLoading;
			set => SetProperty(ref _isLoading, value);
		}
		public PostAnalytics PostAnalytics
		{
			get => _postAnalytics;
			// The derived metric properties have no change notification of their own, so raising
			// all properties here is what refreshes them.
			private set
			{
				_postAnalytics = value;
				RaiseAllPropertiesChanged();
			}
		}
		#endregion

		#region Constructor
		public PostInsightsViewModel(ICoreServices coreServices, IPostService postService, IRetryableService retryableService)
			: base(coreServices)
		{
			_postService = postService;
			_retryableService = retryableService;
		}

		public void Prepare(Parameters parameter)
		{
			_entityType = parameter.EntityType;
			_postId = parameter.PostId;
		}
		#endregion

		#region Lifecycle
		public override async Task Initialize()
		{
			try
			{
				// A failure skips this assignment, so PostAnalytics stays null; the finally block
				// still clears IsLoading either way.
				PostAnalytics = await _postService.GetPostAnalyticsAsync(_entityType, _postId, _cancellationTokenSource.Token);
			}
			catch (Exception ex)
			{
				await HandleExceptionAsync(ex);
			}
			finally
			{
				IsLoading = false;
			}

			await base.Initialize();
		}

		public override void ViewAppeared()
		{
			base.ViewAppeared();
			// Only the first appearance can start a load, and only if nothing is loaded or loading yet.
			// Returning to the screen later never reloads.
			if (PostAnalytics == null && !_alreadyDisplayed && !IsLoading)
			{
				// Not awaited; LoadAnalytics catches its own exceptions and routes them to
				// HandleExceptionAsync.
				LoadAnalytics().FireAndForget();
			}

			_alreadyDisplayed = true;
		}

		private async Task LoadAnalytics()
		{
			try
			{
				// Sends the same request as Initialize, wrapped by the retry service, with the
				// entity type given to its error code manager; anything it rethrows reaches the
				// catch below.
				PostAnalytics = await _retryableService
					.WithOptions<PostAnalytics>()
					.SetErrorHandlingType(ErrorHandlingType.Rethrow)
					.ConfigureErrorCodeManager(e => e.SetEntityType(_entityType))
					.Execute(() => _postService.GetPostAnalyticsAsync(_entityType, _postId, _cancellationTokenSource.Token));
			}
			catch (Exception ex)
			{
				await HandleExceptionAsync(ex);
			}
		}

		private async Task HandleExceptionAsync(Exception ex)
		{
			// Cancelling also stops any other request holding the same token, since every request
			// shares this source.
			_cancellationTokenSource?.Cancel();

			if (ex is ApiServiceException ase)
			{
				await NavigationService.Close(this);
				await Task.Delay(1000);

				var errorMessage = new ErrorCodeManager()
					.SetEntityType(_entityType)
					.ShowApiExceptionErrorMessageAsDefaultMessage()
					.Translate(ase);

				await UserInteraction.ShowBootAsync(new AlertSettings()
				{
					Title = errorMessage.Title,
					Message = errorMessage.Message,
					Mode = BootAlertMode.Alert
				});

				// For either of these two error codes, an empty post with this id is published as
				// a Delete PostMessage for its subscribers.
				if (ase.ErrorCode is "P-002" or "P-001")
				{
					var post = _entityType.CreateEmptyPostFromId(_postId);
					Messenger.Publish(new PostMessage(this, PostMessage.Action.Delete, post));
				}
			}
			else
			{
				Log.Exception(ex);
				// Non-API errors are only logged before the screen closes; no alert is shown.
				await NavigationService.Close(this);
			}
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			base.ViewDestroy(viewFinishing);

			// Need to cancel any request when the view is finishing.
			// Take note: Cancel only the request and not destroy the view model.
			_cancellationTokenSource?.Cancel();
			// With a fresh source, a request started after this, such as one from ViewAppeared,
			// runs with a token that is not yet cancelled.
			_cancellationTokenSource = new CancellationTokenSource();
		}
		#endregion

		#region Serialisation
		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
			base.SaveStateToBundle(bundle);

			// The entity type is stored as JSON text and read back with the same JSON service in
			// OnSerializedDataRestored; the post id is already a string.
			bundle.Data[ENTITY_TYPE_BUNDLE_KEY] = CoreServices.JsonService.SerializeObject(_entityType);
			bundle.Data[POST_ID_BUNDLE_KEY] = _postId;
		}

		protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
		{
			base.OnSerializedDataRestored(bundleKey, serializedParameter);

			// Called once per restored key, so each branch sets only its own field.
			if (bundleKey == ENTITY_TYPE_BUNDLE_KEY)
			{
				_entityType = CoreServices.JsonService.DeserializeObject<EntityType>(serializedParameter);
			}

			if (bundleKey == POST_ID_BUNDLE_KEY)
			{
				_postId = serializedParameter;
			}
		}
		#endregion
	}
}
