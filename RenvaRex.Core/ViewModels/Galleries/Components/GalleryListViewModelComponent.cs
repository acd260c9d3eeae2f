/*
 * Builds a paged gallery list for a query. Prepare must supply the query, the post-fetching
 * strategy and a loading callback before any load. ReloadListAsync opens a new executor session,
 * clears the items, signals loading and fetches the first page; PageListAsync asks the current
 * session for a turn and appends the next page. Each fetch passes the stored pagination token to
 * the strategy, inserts a header wherever the section title changes, and replaces the old loading
 * row with the new items.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services.Timers;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Galleries.Data;
using static RenvaRex.Core.ViewModels.Galleries.Components.IQueryParametersViewModelComponent;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
	/// <summary>
	/// Keeps Items in step with the strategy's paged gallery posts: a tile per post, a header where
	/// the query's grouping changes section, and a loading row until the last page. Reloads and page
	/// requests take turns on one shared ListState.
	/// </summary>
	public class GalleryListViewModelComponent : IGalleryListViewModelComponent
	{
		/// <summary>
		/// Seven rows of three tiles.
		/// </summary>
		public const int PAGE_SIZE = 21;

		/// <summary>
		/// The state of one session: the token of the next page, whether the last page has arrived,
		/// and the last header emitted, so that a header is not repeated across page boundaries.
		/// </summary>
		public class ListState : ITurnState, IStateWithHeader
		{
			public bool ExecutionEnded { get; set; }
			public bool ExecutionStarted { get; set; }
			public string PaginationToken { get; set; }
			public string CurrentSectionHeaderTitle { get; set; }
		}

		private readonly IGalleryPostsHelper _postsHelper;
		private readonly TurnExecutorManager<ListState> _executorManager;
		private QueryParameters _query;
		private ICatchStatsStrategy _strategy;
		/// <summary>
		/// Called with true as a reload starts, and with false just before each page's items are
		/// applied.
		/// </summary>
		private Func<bool, Task> _loadingChangedCallback;

		public GalleryListViewModelComponent(ITurnExecutorFactory turnExecutorFactory, IGalleryPostsHelper postsHelper)
		{
			_postsHelper = postsHelper;
			_executorManager = turnExecutorFactory.NewExecutorManager<ListState>();
		}

		/// <summary>
		/// Counts only post tiles, so a list holding only headers or a loading row still counts as
		/// empty.
		/// </summary>
		public bool IsEmpty => !Items.OfType<GalleryListItem>().Any();

		public FAObservableCollection<IListItem> Items { get; } = new FAObservableCollection<IListItem> { RunOnBackgroundThread = true };

		public void Prepare(QueryParameters query, ICatchStatsStrategy strategy, Func<bool, Task> loadingChangedCallback)
		{
			_query = query;
			_strategy = strategy;
			_loadingChangedCallback = loadingChangedCallback;
		}

		public async Task ReloadListAsync(CancellationToken masterToken)
		{
			// Each reload starts a new session tied to masterToken; PageListAsync then works on
			// whichever session is Current.
			var executor = _executorManager.NewSession(masterToken);

			// The list is cleared before the first turn, so tiles from an earlier query are gone
			// before loading is signalled.
			await executor.Initialize(InitializeList);

			await _loadingChangedCallback(true);

			using var result = await executor.RequestTurnAsync();

			await ProduceNextListPage(result.State, result.CancellationToken);
		}

		public async Task PageListAsync()
		{
			// Read before waiting for the turn. If two page requests both start with token "A",
			// the first fetch moves the token on, and the second sees the change and returns
			// without fetching.
			var paginationOnRequest = _executorManager.Current.CurrentState.PaginationToken;

			using var result = await _executorManager.Current.RequestTurnAsync();

			// A page loaded while this request waited: it is no longer the next one.
			if (result.State.PaginationToken != paginationOnRequest)
				return;

			await ProduceNextListPage(result.State, result.CancellationToken);
		}

		private async Task InitializeList(ListState state, CancellationToken cancellationToken)
		{
			await Items.ClearAsync(cancellationToken);
			state.ExecutionStarted = true;
		}

		private async Task ProduceNextListPage(ListState state, CancellationToken cancellationToken)
		{
			// Once the last page has arrived, further requests do nothing, so no loading row is
			// added again.
			if (state.ExecutionEnded)
				return;

			var (posts, paginationToken) = await _strategy.GetPosts(_query.PostGroupBy, _query.HighlightsAndFilters, state.PaginationToken, PAGE_SIZE, cancellationToken);

			// Stops before touching the state if the session was cancelled during the fetch, so a
			// superseded session writes neither its token nor its items.
			cancellationToken.ThrowIfCancellationRequested();

			state.PaginationToken = paginationToken;
			// A null token marks the last page.
			state.ExecutionEnded = paginationToken == null;

			var page = new List<IListItem>();
			foreach (var post in posts)
			{
				var title = _postsHelper.GetSectionHeader(post.Type, post, _query.PostGroupBy);
				// A null title adds no header. Posts from March, March and April give a March
				// header and then an April header, and the April title carries over into the next
				// page.
				if (title != null && title != state.CurrentSectionHeaderTitle)
				{
					state.CurrentSectionHeaderTitle = title;
					page.Add(new HeaderListItem { Name = title });
				}

				page.Add(new GalleryListItem { Id = post.Id, Type = post.Type, Text = post.Name, Photo = post.Photo });
			}

			// The loading row is appended only while more pages remain.
			if (!state.ExecutionEnded)
				page.Add(new LoadingIndicatorListItem());

			await _loadingChangedCallback(false);

			// Removes the previous loading row and adds this page in one batch, so the list never
			// holds two loading rows.
			await Items.BatchUpdate()
				.RemoveAll<IListItem, ILoadingIndicatorListItem>()
				.Add(page)
				.ApplyAsync(cancellationToken)
			;
		}
	}
}
