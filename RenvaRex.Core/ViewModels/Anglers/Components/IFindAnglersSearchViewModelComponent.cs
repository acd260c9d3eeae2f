/*
 * Search component for FindAnglersViewModel that takes SearchArgs and exposes device contact
 * results and angler summary results separately.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Angler;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Anglers.Components;

public interface IFindAnglersSearchViewModelComponent : ISearchViewModelComponent<FindAnglersViewModel, SearchArgs>
{
    IEnumerable<DeviceContact> DeviceContactsResult { get; }
    IEnumerable<AnglerSummaryModel> AnglersResult { get; }
}
