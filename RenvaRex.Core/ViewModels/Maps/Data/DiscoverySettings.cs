/*
 * Stores the discovery sort choice for each integer slot, plus a list display mode, starting from
 * a fixed default table. The constructor and ResetSort both assign SortDictionary from
 * DeepCloneByExpressionTrees of _defaultDictionary and set Grid mode. IsSortDictionaryDefault then
 * checks the live table against that template.
 */
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.ViewModels.Maps.Components;

namespace RenvaRex.Core.ViewModels.Maps.Data;

public class DiscoverySettings
{
	private readonly Dictionary<int, DiscoverSort> _defaultDictionary;

	public DiscoverySettings()
	{
		_defaultDictionary = new Dictionary<int, DiscoverSort>
		{
			{ 0, DiscoverSort.MostRecent },
			{ 1, DiscoverSort.MostCatches },
			{ 2, DiscoverSort.MostCatches },
			{ 3, DiscoverSort.MostCatches },
			{ 4, DiscoverSort.Type },
			{ 5, DiscoverSort.Type },
			{ 6, DiscoverSort.Alphabetic },
			{ 7, DiscoverSort.Alphabetic }
		};

		SortDictionary = _defaultDictionary.DeepCloneByExpressionTrees();

		PostListMode = DiscoveryListModes.Grid;
	}

	public Dictionary<int, DiscoverSort> SortDictionary { get; set; }
	public DiscoveryListModes PostListMode { get; set; }

	public void ResetSort()
	{
		SortDictionary = _defaultDictionary.DeepCloneByExpressionTrees();
		PostListMode = DiscoveryListModes.Grid;
	}

	public bool IsSortDictionaryDefault()
	{
		// Only keys in the default table are checked, so extra keys in SortDictionary still count
		// as default, and PostListMode is not considered.
		foreach (var kvp in _defaultDictionary)
		{
			if (!SortDictionary.TryGetValue(kvp.Key, out var value))
			{
				return false;
			}

			if (!EqualityComparer<DiscoverSort>.Default.Equals(value, kvp.Value))
			{
				return false;
			}
		}

		return true;
	}
}
