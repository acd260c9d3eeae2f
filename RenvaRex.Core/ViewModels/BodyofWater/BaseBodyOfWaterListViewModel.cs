using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Messages;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Messages.Reviews;
using RenvaRex.Core.Utilities.Preferences;
using RenvaRex.Core.ViewModels.BodyofWater.Components;
using RenvaRex.Core.ViewModels.BodyofWater.Utils;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.FAList.Utils;
using RenvaRex.Core.ViewModels.Maps.Utils;
using RenvaRex.Core.ViewModels.Reviews.Utilities;
using RenvaRex.Core.ViewModels.Searches.ViewModelComponents;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
	/// <summary>
	/// Base of the body-of-water lists (nearby waters, the water picker of a catch). Without a
	/// search term the list shows the recently used waters and then the waters near the user, page
	/// by page; a search term hands the search to the search component. Tapping a water opens it,
	/// or in a picker returns it. Follow and review changes made elsewhere update the rows.
	/// </summary>
	public abstract class BaseBodyOfWaterListViewModel
		: FAListSearchViewModel<SearchArgs>,
			IMvxViewModel<BaseBodyOfWaterListViewModel.Parameters, IList<BodyOfWaterSummaryModel>>
	{
		private const int PageSize = 20;
		private const int RecentlyUsedCount = 3;

		protected readonly ILocationService _locationService;
		protected readonly IRecentlyUsedManager _recentlyUsedManager;
		protected readonly IBodyOfWaterListDataLoader _bodyOfWaterListDataLoader;
		protected readonly IBodyOfWaterSearchViewModelComponent _searchViewModelComponent;
		protected readonly IMapIconsHelper _iconsHelper;
		protected readonly ILocationAuthorizationService _locationAuthorizationService;
		protected readonly IReviewSummaryUpdater _reviewSummaryUpdater;
		protected readonly IDetailsNavigationService _detailsNavigationService;

		/// <summary>
		/// The models of the rows loaded without a search term, by id.
		/// </summary>
		private readonly Dictionary<string, BodyOfWaterSummaryModel> _models = new();
		private readonly MvxSubscriptionToken _followToken;
		private readonly MvxSubscriptionToken _reviewToken;
		private Models.Coordinate _location;

		protected BaseBodyOfWaterListViewModel(
			ICoreServices coreServices,
			ILocationService locationService,
			IRecentlyUsedManager recentlyUsedManager,
			IListItemBuilder listItemBuilder,
			IMvxHelper mvxHelper,
			IBodyOfWaterListDataLoader bodyOfWaterListDataLoader,
			IBodyOfWaterSearchViewModelComponent bodyOfWaterSearchViewModelComponent,
			ILocationSearchListViewModelComponent locationSearchViewModel,
			IFAMapViewModelComponent mapViewModelComponent,
			IMapIconsHelper iconsHelper,
			ILocationAuthorizationService locationAuthorizationService,
			IImpressionTrackerViewModelComponent impressionTrackerViewModelComponent,
			IReviewSummaryUpdater reviewSummaryUpdater,
			IDetailsNavigationService detailsNavigationService)
			: base(coreServices, listItemBuilder, mvxHelper, impressionTrackerViewModelComponent)
		{
			_locationService = locationService;
			_recentlyUsedManager = recentlyUsedManager;
			_bodyOfWaterListDataLoader = bodyOfWaterListDataLoader;
			_searchViewModelComponent = bodyOfWaterSearchViewModelComponent;
			_iconsHelper = iconsHelper;
			_locationAuthorizationService = locationAuthorizationService;
			_reviewSummaryUpdater = reviewSummaryUpdater;
			_detailsNavigationService = detailsNavigationService;
			LocationSearchViewModel = locationSearchViewModel;
			MapViewModelComponent = mapViewModelComponent;

			_searchViewModelComponent.Initialize(this);

			FollowCommand = new FAMvxAsyncCommand<FAListDataItem>(FollowAsync);
			ReportMissingCommand = new FAMvxAsyncCommand(() => ExecuteProtected(ReportMissing));

			_followToken = Messenger.SubscribeOnMainThread<EntityFollowChangeMessage>(OnFollowChanged);
			_reviewToken = Messenger.SubscribeOnMainThread<ReviewMessage>(OnReviewChanged);
		}

		public ILocationSearchListViewModelComponent LocationSearchViewModel { get; }

		public IFAMapViewModelComponent MapViewModelComponent { get; }

		/// <summary>
		/// What the water list is picked for (a catch, a spot...), from the parameters.
		/// </summary>
		public EntityType? LocationEntityType { get; private set; }

		public IMvxAsyncCommand<FAListDataItem> FollowCommand { get; }

		public IMvxAsyncCommand ReportMissingCommand { get; }

		/// <summary>
		/// The NavigationSources label passed when a water's details open from this list.
		/// </summary>
		protected abstract string WaterDetailNavigationSource { get; }

		/// <summary>
		/// Title of the recently used section.
		/// </summary>
		protected abstract string RecentlyUsedEntities { get; }

		public void Prepare(Parameters parameter)
		{
			ListMode = parameter?.ListMode ?? ListMode.NoPick;
			LocationEntityType = parameter?.LocationEntityType;
		}

		protected override void SearchDelayed(SearchArgs args, Func<CancellationToken, string, Task> onSearchPerformed, CancellationToken cancellationToken) =>
			_searchViewModelComponent.SearchDelayed(args, onSearchPerformed, cancellationToken);

		/// <summary>
		/// The recently used waters (with a header), then the first page of nearby waters.
		/// </summary>
		protected override async Task BuildCommonInRegion(CancellationToken cancellationToken, int numberOfItems = 0)
		{
			_models.Clear();
			_paginationToken = null;

			var items = new List<IFAItem>();
			var recentlyUsed = _recentlyUsedManager.Get(EntityType.BodyOfWater, RecentlyUsedCount);
			if (recentlyUsed?.Any() == true)
			{
				items.Add(new FAListHeaderItem { Title = RecentlyUsedEntities });
				items.AddRange(recentlyUsed.Select(r => _listItemBuilder.BuildDataItem(r, ListMode, true, ShowDetailCommand, EntityType.BodyOfWater)));
			}

			items.Add(new FAListPlaceholderItem());
			await Items.SwitchToAsync(items, cancellationToken);

			await _locationAuthorizationService.AuthorizeIfNeededAsync();
			_location = (await _locationService.GetLocationAsync(LocationRequest.Any, cancellationToken))?.Coordinates;

			await LoadNearbyPageAsync(cancellationToken);
		}

		protected override Task RequestMoreData(CancellationToken cancellationToken) =>
			string.IsNullOrEmpty(SearchTerm)
				? LoadNearbyPageAsync(cancellationToken)
				: _searchViewModelComponent.RequestMoreData(cancellationToken);

		/// <summary>
		/// Appends one page of waters near the user in place of the trailing placeholder; a
		/// placeholder stays at the end while more pages remain.
		/// </summary>
		private async Task LoadNearbyPageAsync(CancellationToken cancellationToken)
		{
			var (waters, paginationToken) = await _bodyOfWaterListDataLoader.Search(null, _location, PageSize, _paginationToken, cancellationToken);
			cancellationToken.ThrowIfCancellationRequested();

			_paginationToken = paginationToken;
			ReachedDataEnd = string.IsNullOrEmpty(paginationToken);

			var items = new List<IFAItem>();
			foreach (var water in waters ?? new List<BodyOfWaterSummaryModel>())
			{
				_models[water.Id] = water;
				items.Add(BuildDataItemFromEntity(water));
			}

			if (!ReachedDataEnd)
			{
				items.Add(new FAListPlaceholderItem());
			}

			await Items.AddRangeAsync(items, cancellationToken, i => i is FAListPlaceholderItem);
		}

		protected virtual FAListDataItem BuildDataItemFromEntity(BodyOfWaterSummaryModel entity) =>
			_listItemBuilder.BuildDataItem(entity, IsPicker, FollowCommand, ShowDetailCommand);

		protected virtual void UpdateDataItemFromEntity(FAListDataItem item, BodyOfWaterSummaryModel entity) =>
			_listItemBuilder.BuildDataItem(item, entity, IsPicker, FollowCommand, ShowDetailCommand);

		/// <summary>
		/// Called for a water the user opens or picks, before this screen moves on. Does nothing by
		/// default.
		/// </summary>
		protected virtual void BeforeClose(FAListDataItem dataItem)
		{
		}

		/// <summary>
		/// Opens the screen where a missing water is reported. Does nothing by default.
		/// </summary>
		protected virtual Task ReportMissing() => Task.CompletedTask;

		protected override async Task ShowDetail(FAListDataItem item)
		{
			BeforeClose(item);
			var water = new FAEntity { Id = item.Id, Description = item.CleanTitle, Type = EntityType.BodyOfWater };
			await _detailsNavigationService.ShowDetailsAsync(water, new DetailsPreferences
			{
				Source = WaterDetailNavigationSource,
				SearchTerm = SearchTerm,
			});
		}

		/// <summary>
		/// Returns the picked waters; a picked row whose model is not loaded (a recently used one)
		/// is returned with its id and name only.
		/// </summary>
		protected override async Task ClosePicker(IEnumerable<FAListDataItem> dataItems)
		{
			var picked = (ListMode == ListMode.SinglePick ? dataItems : SelectedItems).ToList();
			foreach (var item in picked)
			{
				BeforeClose(item);
			}

			var result = picked
				.Select(i => FindModel(i.Id) ?? new BodyOfWaterSummaryModel { Id = i.Id, WaterName = i.CleanTitle })
				.ToList();
			await NavigationService.Close(this, result);
		}

		private BodyOfWaterSummaryModel FindModel(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return null;
			}

			return _models.TryGetValue(id, out var model) ? model : _searchViewModelComponent.GetModelById(id);
		}

		private Task FollowAsync(FAListDataItem item) =>
			ExecuteProtected(async () =>
			{
				var water = FindModel(item?.Id);
				if (water == null)
				{
					return;
				}

				var wasFollowing = water.IsFollowing;
				if (await FollowHelper.ToggleFollowAsync(item, EntityType.BodyOfWater, wasFollowing, water.Id))
				{
					water.IsFollowing = !wasFollowing;
					water.FollowerCount += water.IsFollowing ? 1 : -1;
					UpdateRows(water);
				}
			});

		private void OnFollowChanged(EntityFollowChangeMessage message)
		{
			if (message.Sender == this)
			{
				return;
			}

			_bodyOfWaterListDataLoader.TryUpdateFollowStatus(message.Id, message.IsFollowing);
			var water = FindModel(message.Id);
			if (water != null && water.IsFollowing != message.IsFollowing)
			{
				water.IsFollowing = message.IsFollowing;
				water.FollowerCount += message.IsFollowing ? 1 : -1;
				UpdateRows(water);
			}
		}

		private void OnReviewChanged(ReviewMessage message)
		{
			if (message.EntityType != EntityType.BodyOfWater)
			{
				return;
			}

			var water = FindModel(message.EntityId);
			if (water != null)
			{
				_reviewSummaryUpdater.Update(water, message);
				UpdateRows(water);
			}
		}

		private void UpdateRows(BodyOfWaterSummaryModel water)
		{
			foreach (var item in Items.Concat(SearchItems ?? Enumerable.Empty<IFAItem>()).OfType<FAListDataItem>().Where(i => i.Id == water.Id).ToList())
			{
				UpdateDataItemFromEntity(item, water);
			}
		}

		public override void ViewDestroy(bool viewFinishing = true)
		{
			base.ViewDestroy(viewFinishing);
			if (viewFinishing)
			{
				_followToken?.Dispose();
				_reviewToken?.Dispose();
			}
		}

		public class Parameters
		{
			public ListMode ListMode { get; set; }

			/// <summary>
			/// What the water is picked for (e.g. a catch); null for the plain list.
			/// </summary>
			public EntityType? LocationEntityType { get; set; }
		}
	}
}
