/*
 * Manufacturer search component typed to its mediator and TackleGearSearchArgs, with a flag for
 * having no manufacturers.
 */
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.TackleGear.Search;

public interface ITackleGearManufacturerSearchComponent : ISearchViewModelComponentBase<TackleGearManufacturerSearchMediator, TackleGearSearchArgs>
{
    bool HasNoManufacturers { get; }
}
