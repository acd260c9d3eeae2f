/*
 * Base for each screen of a multi-step post creation flow, where every step reads and writes one
 * shared IPostCreationState. A step copies the shared post into its own fields in Initialize, and
 * copies it again when the user comes back after moving forward. On continue, it either closes
 * itself with a true result (picker mode, set from the navigation parameter in Prepare) or asks
 * the flow service for the step after its own Step. Picker mode and the post state are saved to
 * the bundle together, and are restored key by key through BundleKeys.
 */
using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Post;

public abstract class PostBaseCreationViewModel
	: BaseViewModel
		, IMvxViewModel<PostCreationParameters, BooleanResult>
{
	protected readonly IPostCreationFlowService PostCreationFlowService;
	protected readonly IPostCreationState PostState;

	/// <summary>
	/// Set by CloseAsync so that ViewAppeared reloads the model when the user returns, because a
	/// later step may have changed the shared post.
	/// </summary>
	private bool _movedToNextScreen;
	/// <summary>
	/// Created once and never replaced: after a picker-mode close cancels it, CloseCancelationToken
	/// stays cancelled for the rest of this instance.
	/// </summary>
	private CancellationTokenSource _closeCancelationSource = new();
	private bool _isPickerMode;

	/// <summary>
	/// The "PickerMode" entry must match the key written in SaveStateToBundle and compared in
	/// OnSerializedDataRestored.
	/// </summary>
	protected override IList<string> BundleKeys { get; set; } = new List<string>
	{
		nameof(IPostCreationState),
		"PickerMode"
	};

	protected abstract PostCreationStep Step { get; }
	protected AddPostTypes PostType => PostState.PostType;

	public bool IsPickerMode => _isPickerMode;
	public bool IsEditing => PostState?.IsEditing ?? false;

	public IMvxAsyncCommand ContinueCommand { get; }
	public TaskCompletionSource<object> CloseCompletionSource { get; set; }
	protected CancellationToken CloseCancelationToken => _closeCancelationSource.Token;
	protected bool WasDataRestored { get; private set; }

	public PostBaseCreationViewModel(ICoreServices coreServices, IPostCreationFlowService postCreationFlowService, IPostCreationState state)
		: base(coreServices)
	{
		PostCreationFlowService = postCreationFlowService;
		PostState = state;

		ContinueCommand = new FAMvxAsyncCommand(ContinueAsync);
	}

	public void Prepare(PostCreationParameters parameter)
	{
		_isPickerMode = parameter.PickerMode;
	}

	public override async Task Initialize()
	{
		ReadFromModel(PostState.Post);
		await base.Initialize();
	}

	public override void ViewAppeared()
	{
		base.ViewAppeared();
		if (_movedToNextScreen)
		{
			ReadFromModel(PostState.Post);
			_movedToNextScreen = false;
		}
		// Raised on every appearance, not only after a reload, so bindings always reflect the
		// shared state.
		RaiseAllPropertiesChanged();
	}

	protected virtual void ReadFromModel(PostBase model) { }

	protected virtual async Task ContinueAsync()
	{
		await CloseAsync();
	}

	protected async Task CloseAsync()
	{
		_movedToNextScreen = true;

		// In picker mode this screen edits a single value and hands back true instead of moving
		// the flow forward.
		if (_isPickerMode)
		{
			_closeCancelationSource.Cancel();
			await NavigationService.Close(this, true);
		}
		else
		{
			await PostCreationFlowService.NavigateToNextStep(Step);
		}
	}

	protected bool IsEdition()
	{
		return _isPickerMode;
	}

	public override void ViewDestroy(bool viewFinishing = true)
	{
		// Cancels a pending close result only when the view is really finishing and the task has
		// not already ended.
		if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
		{
			CloseCompletionSource?.TrySetCanceled();
		}
		base.ViewDestroy(viewFinishing);
	}

	protected override void SaveStateToBundle(IMvxBundle bundle)
	{
		base.SaveStateToBundle(bundle);
		PostState.SaveToBundle(bundle);
		// Serialized as JSON so that OnSerializedDataRestored can read it back as a bool.
		bundle.Data["PickerMode"] = CoreServices.JsonService.SerializeObject(_isPickerMode);
	}

	protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
	{
		base.OnSerializedDataRestored(bundleKey, serializedParameter);

		// Every restored key is offered to the post state, and any restored key marks
		// WasDataRestored.
		PostState.ReloadFromBundleIfNeeded(bundleKey, serializedParameter);
		WasDataRestored = true;

		if (bundleKey == "PickerMode")
		{
			_isPickerMode = CoreServices.JsonService.DeserializeObject<bool>(serializedParameter);
		}
	}
}
