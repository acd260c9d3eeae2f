using RenvaRex.Core.CustomMvx;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Search;
using RenvaRex.Core.ViewModels.CatchStats.Data;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.CatchStats.Helpers
{
    /// <summary>
    /// One catch stats filter list: the selected options on top, then the available ones filtered
    /// by search terms and tag.
    /// </summary>
    public interface ICatchStatsFilterItemsListViewModelComponent
    {
        IReadOnlyList<string> SelectedIds { get; }
        FAObservableCollection<IListItem> Items { get; }

        void Prepare(CatchStatsFilterComponentParameters parameters, CancellationToken masterCancellationToken);
        Task Initialize();
        Task SearchAsync(string searchTerm);
        Task SelectTagAsync(ISearchTag tag);
        Task RemoveSelectionAsync(ICatchStatsListItem optionItem);
        Task AddSelectionAsync(ICatchStatsListItem optionItem);
        Task SetSelectionAsync(ICatchStatsListItem optionItem);
    }
}
