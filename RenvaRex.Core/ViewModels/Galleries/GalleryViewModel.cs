/*
 * Prepare must run before Initialize. It stores the parameters, takes the screen name from the
 * post type, builds a catch stats strategy from the bundle and hands the list component the shared
 * query, that strategy and a loading callback. Initialize, refresh and reload then all reload the
 * list through the component, and RequestMoreDataCommand pages it. Loading state comes back
 * through OnLoadingChangedAsync, which sets IsLoading on the main thread, and IsLoading in turn
 * drives IsEmpty.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.CatchStats;
using RenvaRex.Core.Services;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Galleries.Components;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Galleries
{
	/// <summary>
	/// A tab of an entity's detail screen (group, page, water, species) listing that entity's posts
	/// of one type, grouped and paged by the gallery list component.
	/// </summary>
	public class GalleryViewModel : BaseViewModel, IMvxViewModel<GalleryViewModel.Parameters>
	{
		private readonly IGalleryListViewModelComponent _listComponent;
		private readonly ICatchStatsStrategyFactory _strategyFactory;
		private readonly IGalleryPostsHelper _postsHelper;

		/// <summary>
		/// The query starts grouped by date with an empty filter and highlight set. The same object
		/// is passed to the list component in Prepare, so GroupByAsync only changes PostGroupBy and
		/// reloads instead of preparing again.
		/// </summary>
		private readonly IQueryParametersViewModelComponent.QueryParameters _query = new()
		{
			PostGroupBy = EntityGroupBy.Date,
			HighlightsAndFilters = new CatchStatsFilterHighlight(),
		};

		private Parameters _parameters;
		private bool _isLoading;

		public GalleryViewModel(
			ICoreServices coreServices,
			IGalleryListViewModelComponent listComponent,
			ICatchStatsStrategyFactory strategyFactory,
			IGalleryPostsHelper postsHelper)
			: base(coreServices)
		{
			_listComponent = listComponent;
			_strategyFactory = strategyFactory;
			_postsHelper = postsHelper;

			RequestMoreDataCommand = new FAMvxAsyncCommand(() => ExecuteProtected(_listComponent.PageListAsync));
			GroupByCommand = new FAMvxAsyncCommand<EntityGroupBy>(GroupByAsync);
		}

		public FAObservableCollection<IListItem> Items => _listComponent.Items;

		/// <summary>
		/// While loading, IsEmpty stays false, so the empty state does not show before the first
		/// page arrives.
		/// </summary>
		public bool IsEmpty => !IsLoading && _listComponent.IsEmpty;

		public bool IsLoading
		{
			get => _isLoading;
			private set
			{
				// SetProperty returns true only on a real change, so IsEmpty is re-announced only
				// when loading actually flips.
				if (SetProperty(ref _isLoading, value))
				{
					RaisePropertyChanged(nameof(IsEmpty));
				}
			}
		}

		/// <summary>
		/// Before Prepare, _parameters is null and the type falls back to catch.
		/// </summary>
		public EntityType EntityType => _parameters?.EntityType ?? EntityType.Catch;

		public EntityGroupBy GroupBy => _query.PostGroupBy;

		public IMvxAsyncCommand RequestMoreDataCommand { get; }

		/// <summary>
		/// Regroups the list (by date, location, species...) and reloads it.
		/// </summary>
		public IMvxAsyncCommand<EntityGroupBy> GroupByCommand { get; }

		public void Prepare(Parameters parameter)
		{
			_parameters = parameter;

			ViewName = _postsHelper.GetPostTypeName(parameter.EntityType);
			ViewNameForScreenTracking = parameter.ViewNameForScreenTracking;
			// Screen tracking is on only when a tracking name is given. A null or empty name turns
			// it off.
			ShouldTrackScreenView = !string.IsNullOrEmpty(parameter.ViewNameForScreenTracking);

			var strategy = _strategyFactory.Create(parameter.CatchStatsStrategyBundle);
			_listComponent.Prepare(_query, strategy, OnLoadingChangedAsync);
		}

		public override async Task Initialize()
		{
			await base.Initialize();
			await ExecuteProtected(LoadDataAsync);
		}

		protected override Task LoadDataAsync() => _listComponent.ReloadListAsync(AliveToken);

		protected override Task RefreshAsync() => LoadDataAsync();

		protected override Task ReloadAsync() => LoadDataAsync();

		private async Task GroupByAsync(EntityGroupBy groupBy)
		{
			// Choosing the grouping already in use does nothing and triggers no reload.
			if (_query.PostGroupBy == groupBy)
			{
				return;
			}

			_query.PostGroupBy = groupBy;
			// The new grouping is announced before the reload starts, so the selector shows it
			// while the list is loading.
			await RaisePropertyChanged(nameof(GroupBy));
			await ExecuteProtected(LoadDataAsync);
		}

		private Task OnLoadingChangedAsync(bool isLoading)
		{
			// The task completes at once, before the posted update to IsLoading has necessarily
			// run.
			InvokeOnMainThread(() => IsLoading = isLoading);
			return Task.CompletedTask;
		}

		public class Parameters
		{
			/// <summary>
			/// Which entity the posts belong to and which post type is listed.
			/// </summary>
			public ICatchStatsStrategyBundle CatchStatsStrategyBundle { get; set; }

			public EntityType EntityType { get; set; }

			public string ViewNameForScreenTracking { get; set; }
		}
	}
}
