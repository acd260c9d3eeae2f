using RenvaRex.Core.Models.CatchStats;

namespace RenvaRex.Core.ViewModels.Galleries.Components
{
	/// <summary>
	/// A gallery component that is driven by a query: how posts are grouped and which filters and
	/// highlights apply.
	/// </summary>
	public interface IQueryParametersViewModelComponent
	{
		public class QueryParameters
		{
			public EntityGroupBy PostGroupBy { get; set; }

			public CatchStatsFilterHighlight HighlightsAndFilters { get; set; }
		}
	}
}
