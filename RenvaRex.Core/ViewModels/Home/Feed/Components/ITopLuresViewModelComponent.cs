/*
 * LoadAndBuildLureItems takes species ids, a species name, a tracking context and a token, and
 * returns tackle gear item view models. GetLoadedProductById returns a TackleGearProduct for an
 * id.
 */
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services.TackleGear;

namespace RenvaRex.Core.ViewModels.Home.Feed.Components;

public interface ITopLuresViewModelComponent
{
    TackleGearProduct GetLoadedProductById(string id);

    Task<IEnumerable<ITackleGearItemViewModel>> LoadAndBuildLureItems(
        List<string> fishSpeciesIds,
        string speciesName,
        TrackingContext trackingContext,
        CancellationToken token);
}
