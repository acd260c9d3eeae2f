/*
 * The search component specialised for pages with page search arguments, adding a list of page
 * search results.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.FAPages.Components;

public interface IFAPagesSearchViewModelComponent: ISearchViewModelComponent<FAPagesViewModel, FAPageSearchArgs>
{
    IList<FAPageSearchModel> SearchResult { get; }
}
