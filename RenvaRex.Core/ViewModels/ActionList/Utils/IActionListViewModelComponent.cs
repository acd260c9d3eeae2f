/*
 * Plugs per-mode behavior into ActionListViewModel: it loads pages by pagination token, turns
 * pages and single models into list items, and handles item selection and item actions. Initialize
 * receives the owning view model, and the component is disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.ActionList.Utils;

public interface IActionListViewModelComponent : IDisposable
{
    string ViewName { get; }
    void Initialize(ActionListViewModel viewModel);
    Task<IDataPage> GetPageAsync(string paginationToken, CancellationToken cancellationToken);
    IList<FAList.IFAItem> BuildListItemsFromPage(IDataPage page);
    Task ItemSelectedAsync(string id);
    Task ItemActionExecutedAsync(FAList.FAListDataItem item);
    void ShowEmptyMessage();
    FAList.FAListHeaderItem GetHeader();
    object GetModelById(string id);
    /// <summary>
    /// Creates a new item from a model, while UpdateItemFromModel refreshes an existing item
    /// instead.
    /// </summary>
    FAList.IFAItem BuildItemFromModel(object model);
    void UpdateItemFromModel(FAList.IFAItem item, object model);
}
