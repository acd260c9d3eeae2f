/*
 * Keeps an observable list in two sections: pending imports at the top and paged waypoint items
 * below, fetched through a catch-stats strategy. Prepare stores the query, strategy, actions,
 * selectability and loading callback, and must run before ReloadListAsync opens a new executor
 * session, clears the waypoint section and loads the first page. Paging, message updates,
 * select-all and load-to-end each request a turn from the current session and work on its
 * ListState, which holds the pagination token, end flag and total count. Import rows stay on
 * screen while _lastImportDate is set and drop out once matching waypoints appear in loaded pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Lists.Items.Posts;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Galleries;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Locations;
using RenvaRex.Core.Services.Timers;
using static RenvaRex.Core.Utilities.Extensions.TimeExtensions;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Galleries.Components;
using RenvaRex.Core.ViewModels.Galleries.Data;
using RenvaRex.Core.ViewModels.Waypoints.Utilities;

namespace RenvaRex.Core.ViewModels.Waypoints.Components
{
	public class WaypointsListViewModelComponent : IWaypointsListViewModelComponent
	{
		/// <summary>
		/// Selection cap shared by toggling and select-all; it also bounds how many items
		/// select-all keeps paging for.
		/// </summary>
		public const int SELECT_LIMIT = 5000;
		public const int PAGE_SIZE = 20;
		public const int BIG_PAGE_SIZE = 1000;

		/// <summary>
		/// Includes the "Importing" header row when RebuildImportsList has added one.
		/// </summary>
		public int PendingImportCount => _importsSection.Count;

		public class ListState : ITurnState, IStateWithHeader
		{
			public bool ExecutionEnded { get; set; }
			public bool ExecutionStarted { get; set; }
			public string PaginationToken { get; set; }
			public string CurrentSectionHeaderTitle { get; set; }
			public int? Count { get; set; }
		}

		/// <summary>
		/// Only items implementing IWaypointListItem count; other kinds of item in Items are
		/// ignored.
		/// </summary>
		public bool IsEmpty => !Items.OfType<IWaypointListItem>().Any();

		/// <summary>
		/// Evaluated lazily on every enumeration, so SelectedCount walks the whole list each time;
		/// only WaypointListItem entries with a non-null SourceItem qualify.
		/// </summary>
		public IEnumerable<WaypointSummary> SelectedItems => Items.OfType<WaypointListItem>().Select(c => new
		{
			c,
			source = c.SourceItem,
		}).Where(a => (a.c as IIsSelectedListItem)?.IsSelected == true && a.source != null).Select(a => a.source);

		public int SelectedCount => SelectedItems.Count();

		/// <summary>
		/// Reads 0 before any session exists or before the first page has set Count.
		/// </summary>
		public int TotalCount => _executorManager.Current?.CurrentState?.Count ?? 0;

		public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem> { RunOnBackgroundThread = true };

		private readonly IListSection<IListItem> _importsSection;
		private readonly IListSection<IListItem> _waypointsSection;
		private readonly ILocationService _locationService;
		private readonly IWaypointsListBuilder _listItemsBuilder;
		private readonly IUserInteraction _userInteraction;
		private readonly TurnExecutorManager<ListState> _executorManager;
		private bool _isSelectable;
		private ICatchStatsStrategy _strategy;
		private IWaypointsListBuilder.ActionsBag _actionsBag;
		private IQueryParametersViewModelComponent.QueryParameters _query;
		private Func<bool, Task> _loadingChangedCallback;
		/// <summary>
		/// Unix-epoch threshold; while it has a value, the imports section is rebuilt against
		/// loaded waypoints.
		/// </summary>
		private long? _lastImportDate;
		/// <summary>
		/// When set, overrides the device region location passed to the strategy.
		/// </summary>
		private Models.Coordinate _targetLocation;

		public WaypointsListViewModelComponent(
			ITurnExecutorFactory turnExecutorFactory,
			IWaypointsListBuilder listItemsBuilder,
			IUserInteraction userInteraction,
			ILocationService locationService
		)
		{
			_listItemsBuilder = listItemsBuilder;
			_userInteraction = userInteraction;
			_locationService = locationService;
			_executorManager = turnExecutorFactory.NewExecutorManager<ListState>();

			// Created first as the top section, so imports render above the waypoints section.
			_importsSection = Items.CreateTopSection();
			_waypointsSection = Items.CreateBottomSection();
		}

		public void Prepare(
			IQueryParametersViewModelComponent.QueryParameters query,
			ICatchStatsStrategy strategy,
			IWaypointsListBuilder.ActionsBag actionsBag,
			bool isSelectable,
			Func<bool, Task> loadingChangedCallback
		)
		{
			_query = query;
			_strategy = strategy;
			_actionsBag = actionsBag;
			_loadingChangedCallback = loadingChangedCallback;
			_isSelectable = isSelectable;
		}

		public async Task ReloadListAsync(bool loadBigPage, CancellationToken masterToken)
		{
			// Replaces the current session; later calls to the other methods use this one through
			// _executorManager.Current.
			var executor = _executorManager.NewSession(masterToken);

			await executor.Initialize(InitializeList);

			// Switched back to false inside ProduceNextListPage once the fetch returns.
			await _loadingChangedCallback(true);

			using var result = await executor.RequestTurnAsync();

			await ProduceNextListPage(result.State, pageSize: loadBigPage ? BIG_PAGE_SIZE : PAGE_SIZE, null, true, result.CancellationToken);
		}

		public async Task PageListAsync()
		{
			// The token is captured before waiting for the turn. If another turn advanced it
			// meanwhile, this request is stale and returns, so the same page is not appended
			// twice.
			var paginationOnRequest = _executorManager.Current.CurrentState.PaginationToken;

			using var result = await _executorManager.Current.RequestTurnAsync();

			if (result.State.PaginationToken != paginationOnRequest)
				return;

			await ProduceNextListPage(result.State, null, null, true, result.CancellationToken);
		}

		private async Task InitializeList(ListState state, CancellationToken cancellationToken)
		{
			// Only the waypoint section is cleared; pending imports survive a reload.
			await Items.BatchUpdate(_waypointsSection)
				.Clear()
				.ApplyAsync(cancellationToken)
			;

			state.ExecutionStarted = true;
		}

		public void SetTargetLocation(Models.Coordinate targetLocation) =>
			_targetLocation = targetLocation;

		private async Task<IEnumerable<IListItem>> ProduceNextListPage(ListState state, int? pageSize, Func<bool> isSelected, bool canUpdateImportList, CancellationToken cancellationToken)
		{
			// No fetch and no loading callback once the last page was produced.
			if (state.ExecutionEnded)
				return new List<IListItem>();

			var targetLocation = _targetLocation ?? (await _locationService.GetLocationAsync(LocationRequest.Region, cancellationToken))?.Coordinates;

			var (items, paginationToken, totalCount) = await _strategy.GetWaypoints(_query.PostGroupBy, _query.HighlightsAndFilters, state.PaginationToken, pageSize, targetLocation, cancellationToken);

			// Thrown before state is touched, so a cancelled fetch leaves the pagination token
			// unchanged.
			cancellationToken.ThrowIfCancellationRequested();

			state.PaginationToken = paginationToken;
			// A null token marks the last page; later calls return an empty list.
			state.ExecutionEnded = paginationToken == null;
			// Only the first page sets Count; Update adjusts it locally afterwards. For example,
			// 40 minus one deletion gives 39, and a later page reporting 40 does not overwrite it.
			state.Count = state.Count ?? totalCount;

			var transformedPage = _listItemsBuilder.BuildSortableList(items, _isSelectable, isSelected, state, _query.PostGroupBy, _actionsBag).ToList();

			await _loadingChangedCallback(false);

			// Uses only the new page to drop imports that have finished.
			if (canUpdateImportList)
				await RebuildImportsList(null, transformedPage, cancellationToken);

			// Loading indicators are removed before the page is appended.
			await Items.BatchUpdate(_waypointsSection)
				.RemoveAll<IListItem, ILoadingIndicatorListItem>()
				.Add(transformedPage)
				.ApplyAsync(cancellationToken)
			;

			state.ExecutionStarted = true;

			return transformedPage;
		}

		public async Task Update(WaypointMessage message)
		{
			using var result = await _executorManager.Current.RequestTurnAsync();

			var ids = message.Ids;
			// Positions of every item whose Id appears in the message.
			var posId = Items.FirstPositionWhere(c => ids.Contains((c as IId)?.Id));

			switch (message.Action)
			{
				case WaypointMessageAction.ImportAdd:
					var importsSection = _listItemsBuilder.BuildImportsList(message.Imports);
					// Set once, one minute before now, so waypoints updated shortly before the
					// import began still count; an earlier value is kept.
					_lastImportDate = _lastImportDate ?? DateTime.UtcNow.AddMinutes(-1).Epoch();
					await RebuildImportsList(importsSection, Items);

					break;

				case WaypointMessageAction.BatchDelete:
					var emptyHeaders = Items.ItemPositionOfType<IListItem, IHeaderListItem>()
						.IfNextIs(i => i is IHeaderListItem || i == null);

					// Subtracts every id, whether or not it was loaded.
					result.State.Count -= ids.Count;

					await Items.BatchUpdate(_waypointsSection)
						.RemoveAll(posId)
						.ApplyAsync()
					;

					await Items.BatchUpdate(_waypointsSection)
						.RemoveAll(emptyHeaders)
						.ApplyAsync()
					;

					break;

				case WaypointMessageAction.Deleted:

					// Resolves to the preceding header only when the deleted item sits alone in
					// its group: previous is a header and next is a header or the end.
					var headerPos = posId
						.IfOthersAre(
							(posId.Previous(), i => i is IHeaderListItem),
							(posId.Next(), i => i is IHeaderListItem || i == null)
						)
						.Previous();

					result.State.Count -= ids.Count;

					await Items.BatchUpdate(_waypointsSection)
						.Remove(headerPos)
						.Remove(posId)
						.ApplyAsync()
					;

					break;

				case WaypointMessageAction.Created:
				case WaypointMessageAction.Updated:

					var waypointListItem = _listItemsBuilder.Build(message.Waypoint, _isSelectable, _actionsBag);

					// Created adds one to the total; Updated leaves it.
					result.State.Count += message.Action == WaypointMessageAction.Created ? 1 : 0;

					// Replaces the item in place when its Id was found, otherwise inserts at the
					// top.
					await Items.BatchUpdate(_waypointsSection)
						.ReplaceOrAdd(posId, Items.TopPosition(), waypointListItem)
						.ApplyAsync()
					;

					break;
			}
		}

		private async Task RebuildImportsList(IEnumerable<IListItem> newImportsPage, IEnumerable<IListItem> newWaypointsPage, CancellationToken cancellationToken = default)
		{
			if (!_lastImportDate.HasValue)
				return;

			var newWaypoints = newWaypointsPage
				.OfType<WaypointListItem>()
				.Select(c => new
				{
					c,
					source = c.SourceItem,
				})
				.Where(a => a.source.UpdateDate >= _lastImportDate)
				.Select(a => a.source)
				.ToList()
			;

			var importsSection = newImportsPage ?? new List<IListItem>();

			// The header is removed first so the re-added header counts only import rows; finished
			// imports go, new ones are inserted at top, and a header is added only if the section
			// is non-empty.
			await Items.BatchUpdate(_importsSection)
				.RemoveAll<IListItem, IHeaderListItem>()
				.RemoveAll(Items.WherePosition(i => newWaypoints.Any(waypointListItem => SameWaypoint(i, waypointListItem))))
				.InsertTop(importsSection)
				.Add(Items.TopPosition().IfNotEmpty(), (_, count) => new HeaderListItem { Name = $"Importing {count} Waypoints", })
				.ApplyAsync(cancellationToken)
			;

			// Clearing the date stops further rebuilds until the next ImportAdd.
			if (_importsSection.Count == 0)
				_lastImportDate = null;
		}

		public async Task ClearImportList()
		{
			await Items.BatchUpdate(_importsSection)
				.Clear()
				.ApplyAsync()
			;
		}

		private bool SameWaypoint(IListItem importListItem, WaypointSummary item)
		{
			// Only WaypointImportListItem rows match, compared by Id.
			var i = (importListItem as WaypointImportListItem)?.SourceItem;

			return i != null && item.Id == i.Id;
		}

		public async Task ToogleSelectionAsync(IListItem item)
		{
			if(item is ISelectableListItem selectable)
			{
				// The limit blocks selecting only; deselecting always works. The item is refreshed
				// in every case.
				if (SelectedCount >= SELECT_LIMIT && !selectable.IsSelected)
				{
					_userInteraction.LowPriorityAlert(string.Format(Strings.WaypointSelectLimit, SELECT_LIMIT), AlertLength.Long);
				}
				else
				{
					selectable.IsSelected = !selectable.IsSelected;
				}
			}

			await Items.BatchUpdate(_waypointsSection)
				.ItemRefreshed(Items.ItemPosition(item))
				.ApplyAsync()
			;
		}
			
		public async Task SelectAll()
		{
			// Starts from the current selection so earlier selections count toward the limit.
			var selectCount = SelectedCount;

			foreach (var item in Items.OfType<ISelectableListItem>().Where(c => c.IsSelectionEnabled))
			{
				if (selectCount >= SELECT_LIMIT)
					break;

				item.IsSelected = true;
				selectCount++;
			}

			// Items already loaded are marked before the turn is taken.
			using var result = await _executorManager.Current.RequestTurnAsync();

			await Items.BatchUpdate(_waypointsSection)
				.RefreshAll()
				.ApplyAsync()
			;

			// Each call of the predicate increments selectCount and returns true while the old
			// count is below the limit: from 4990, ten calls return true, then false.
			while (!_executorManager.Current.CurrentState.ExecutionEnded && selectCount < SELECT_LIMIT)
			{
				await ProduceNextListPage(result.State, BIG_PAGE_SIZE, () => selectCount++ < SELECT_LIMIT, true, result.CancellationToken);
			}

			if (selectCount >= SELECT_LIMIT)
				_userInteraction.LowPriorityAlert(string.Format(Strings.WaypointSelectLimit, SELECT_LIMIT), AlertLength.Long);
		}

		public async Task LoadToEndAsync()
		{
			using var result = await _executorManager.Current.RequestTurnAsync();

			while (!_executorManager.Current.CurrentState.ExecutionEnded)
			{
				// Imports are not rebuilt per page; one rebuild over all Items follows the loop.
				await ProduceNextListPage(result.State, BIG_PAGE_SIZE, null, false, result.CancellationToken);
			}

			await RebuildImportsList(null, Items, result.CancellationToken);
		}

		public async Task UnselectAll()
		{
			// Clears every selectable item, including those with selection disabled.
			foreach (var item in Items.OfType<ISelectableListItem>())
			{
				item.IsSelected = false;
			}

			await Items.BatchUpdate(_waypointsSection)
				.RefreshAll()
				.ApplyAsync()
			;
		}
	}
}
