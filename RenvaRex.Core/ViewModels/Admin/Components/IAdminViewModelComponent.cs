/*
 * An admin screen part with an observable item list, a loading flag and a confirm-before-submit
 * flag, initialized from an entity that has an id.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models;

namespace RenvaRex.Core.ViewModels.Admin.Components;

public interface IAdminViewModelComponent
{
    FAObservableCollection<IListItem> Items { get; }
    string ViewName { get; }
    bool IsLoading { get; }
    bool ShouldConfirmBeforeSubmit { get; }

    /// <summary>
    /// Returns a boolean for the submit outcome.
    /// </summary>
    Task<bool> Submit();
    void Initialize(IId entity);
    void ViewDestroy();
}
