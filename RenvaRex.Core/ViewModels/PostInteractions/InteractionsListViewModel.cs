/*
 * Abstract view model for a paged list of anglers tied to one post, whose post id and type Prepare
 * stores in protected fields before Initialize runs. Initialize shows a placeholder row and then
 * calls LoadDataAsync, which asks the subclass's GetInteractions for a page, appends the models to
 * _anglers and adds built rows to Items. RequestMoreData repeats that load for later pages until
 * the pagination token runs out. Selecting a row cancels pending loads and opens that angler's
 * profile. FollowCommand toggles a follow, and follow-change messages update the matching row's
 * action state.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Anglers;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Enums = RenvaRex.Core.Enums;

namespace RenvaRex.Core.ViewModels.PostInteractions;

public abstract class InteractionsListViewModel : FAListViewModel, IMvxViewModel<InteractionsListViewModel.Parameters>
{
	protected readonly IPostService _postService;
	protected readonly IListItemBuilder _listItemBuilder;
	protected readonly IFAListErrorHandlingViewModelComponent _errorHandlingComponent;

	/// <summary>
	/// Null until the first page arrives; later pages are appended, so ItemSelected can find the
	/// model behind any loaded row.
	/// </summary>
	protected IList<AnglerSummaryModel>? _anglers;

	protected string _postId;
	protected Enums.EntityType _postType;

	protected MvxSubscriptionToken _tokenEntityFollowChangeMessage;

	public IMvxCommand<FAListDataItem> FollowCommand { get; }

	public IMvxCommand<AnglerSummaryModel> ShowAnglerCommand { get; }

	public IMessageViewModelComponent MessageViewModelComponent { get; }

	public InteractionsListViewModel(
		ICoreServices coreServices,
		IPostService postService,
		IListItemBuilder listItemBuilder,
		IFAListErrorHandlingViewModelComponent faListErrorHandlingComponent,
		IMvxHelper mvxHelper,
		IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
		IMessageViewModelComponent messageViewModelComponent) : base(coreServices, mvxHelper, impressionTrackerViewModelComponent)
	{
		_postService = postService;
		_listItemBuilder = listItemBuilder;
		_errorHandlingComponent = faListErrorHandlingComponent;

		MessageViewModelComponent = messageViewModelComponent;
		MessageViewModelComponent.Initialize(this);

		FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);

		// The token is kept so ViewDestroy can dispose it; the handler runs on the main thread
		// because it mutates list rows.
		_tokenEntityFollowChangeMessage = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnEntityFollowChangeMessage);
	}

	/// <summary>
	/// Returns one page of anglers; a null or empty pagination token marks the last page.
	/// </summary>
	protected abstract Task<(IList<AnglerSummaryModel> items, string paginationToken)> GetInteractions();

	public void Prepare(Parameters parameters)
	{
		_postId = parameters.PostId;
		_postType = parameters.PostType;
	}

	public override async Task Initialize()
	{
		try
		{
			await base.Initialize();

			_errorHandlingComponent.Initialize(this);
			// Linked to AliveToken, so loads stop when the view model's lifetime ends as well as
			// when ItemSelected cancels.
			_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);

			await Items.SwitchToAsync([new FAListPlaceholderItem()], _cancellationTokenSource.Token);
			await LoadDataAsync();
		}
		catch (Exception exc)
		{
			MessageViewModelComponent.Show(exc);
			Log.Exception(exc);
		}
	}

	public override void ViewDestroy(bool viewFinishing = true)
	{
		base.ViewDestroy(viewFinishing);

		// Only a finishing view drops the subscription, so a recreated view keeps receiving follow
		// changes.
		if (viewFinishing)
		{
			_tokenEntityFollowChangeMessage?.Dispose();
		}
	}

	protected override async Task RefreshAsync()
	{
		try
		{
			await base.RefreshAsync();
		}
		catch (Exception exc)
		{
			MessageViewModelComponent.Show(exc);
			Log.Exception(exc);
		}
	}

	protected override async Task LoadDataAsync()
	{
		MessageViewModelComponent.ShowMessage = false;

		var result = await GetInteractions();

		var tmpList = result.items;
		var tmpPaginationToken = result.paginationToken;

		// A page that arrives after cancellation, such as one pending when a row was selected, is
		// dropped before any state changes.
		if (_cancellationTokenSource.IsCancellationRequested)
		{
			return;
		}

		// The token is stored after the cancellation check, so a dropped page is requested again.
		_paginationToken = tmpPaginationToken;
		// For example, a token of "" gives ReachedDataEnd = true, so no trailing placeholder is
		// added below.
		ReachedDataEnd = string.IsNullOrEmpty(_paginationToken);

		if (_anglers is null)
		{
			_anglers = tmpList;
		}
		else
		{
			_anglers.AddRange(tmpList);
		}

		// The check covers all accumulated anglers, so the empty message shows only when the first
		// page is empty.
		if (_anglers is null || !_anglers.Any())
		{
			await Items.SwitchToAsync(
				new List<IFAItem>()
				{
					new FAListMessageItem()
					{
						Title = Strings.Common_Empty,
						Image = "icon_following_no_anglers"
					}
				},
				_cancellationTokenSource.Token);

			return;
		}

		var items = new List<IFAItem>();

		// Only the new page is built, since rows from earlier pages are already in Items.
		foreach (var model in tmpList)
		{
			// The last argument is true only for the row whose id equals the signed-in user's id.
			items.Add(_listItemBuilder.BuildDataItem(model, FollowCommand, model.Id == Preferences.UserId));
		}

		if (!ReachedDataEnd)
		{
			// A trailing placeholder is added only while more pages remain.
			items.Add(new FAListPlaceholderItem());
		}

		await Items.AddRangeAsync(
			items,
			_cancellationTokenSource.Token,
			i => i is FAListPlaceholderItem);
	}

	protected override Task RequestMoreData(CancellationToken cancellationToken)
	{
		return ExecuteProtected(async () =>
		{
			if (_cancellationTokenSource.IsCancellationRequested)
			{
				// A source cancelled by ItemSelected is replaced with a fresh linked one, so
				// paging can resume after returning from a profile.
				_cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(AliveToken);
			}
			await LoadDataAsync();
		});
	}

	protected override async Task ItemSelected(IFAItem item)
	{
		try
		{
			if (item is not FAListDataItem faDataListItem || string.IsNullOrEmpty(faDataListItem.Id))
			{
				return;
			}

			// Cancelling here stops a pending page from being appended while navigation is under
			// way.
			_cancellationTokenSource?.Cancel();

			var anglerModel = _anglers?.FirstOrDefault(m => m.Id == faDataListItem.Id);

			var anglerVM = new AnglerDetailModel()
			{
				Id = anglerModel.Id,
				ProfileImage = anglerModel.ProfileImage,
				AccountLevel = anglerModel.AccountLevel,
				FullName = AttributedText.FromLevels(anglerModel.FullName, anglerModel.AccountLevel)
			};

			var parameters = new AnglerProfileViewModel.Parameters()
			{
				AnglerProfile = anglerVM
			};

			await NavigationService.Navigate<AnglerProfileViewModel, AnglerProfileViewModel.Parameters>(parameters);
		}
		catch (Exception exc)
		{
			_errorHandlingComponent.HandleExceptionInline(exc);
		}
	}

	protected Task FollowAsync(IFAItem item)
	{
		return ExecuteProtected(async () =>
		{
			var dataModel = item as FAListDataItem;

			// Every row is toggled as a User entity, whatever the post type.
			await FollowHelper.ToggleFollowAsync(dataModel, Enums.EntityType.User);
		});
	}

	protected void OnEntityFollowChangeMessage(EntityFollowChangeMessage message)
	{
		// The first row whose id matches the message is updated; its action is shown as executed
		// while following and enabled only while not following.
		var existingModel = Items?.FirstOrDefault(f =>
		{
			return (f as FAListDataItem)?.Id == message.Id;
		}) as FAListDataItem;

		if (existingModel != null)
		{
			existingModel.Action.IsActionExecuted = message.IsFollowing;
			existingModel.Action.IsActionEnabled = !message.IsFollowing;
		}
	}

	public class Parameters
	{
		public string PostId { get; set; }

		public Enums.EntityType PostType { get; set; }
	}
}
