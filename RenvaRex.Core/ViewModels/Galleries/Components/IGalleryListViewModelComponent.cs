/*
 * Defines the grouping options for gallery lists and the contract of a list component that reloads
 * and pages an observable collection of list items.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using static RenvaRex.Core.ViewModels.Galleries.Components.IQueryParametersViewModelComponent;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
	/// <summary>
	/// Values start at 1, so default(EntityGroupBy), which is 0, matches no named option.
	/// </summary>
	public enum EntityGroupBy
	{
		Date = 1,
		Location = 2,
		FishSpecies = 3,
		Weight = 4,
		Length = 5,
		Alphabetic = 6,
		Closest = 7,
		Type = 8
	}

	public interface IGalleryListViewModelComponent
	{
		bool IsEmpty { get; }

		FAObservableCollection<IListItem> Items { get; }

		void Prepare(QueryParameters query, ICatchStatsStrategy strategy, Func<bool, Task> loadingChangedCallback);

		Task ReloadListAsync(CancellationToken masterToken);

		Task PageListAsync();
	}
}
