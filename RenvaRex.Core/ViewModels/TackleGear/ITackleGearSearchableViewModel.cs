/*
 * View model contract for tackle gear search that adds a picker flag and a message component to
 * the mediator contract and builds the current product.
 */
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Searches.Utils;

namespace RenvaRex.Core.ViewModels.TackleGear;

public interface ITackleGearSearchableViewModel : ISearchableViewModelForMediator
{
    bool IsPicker { get; }

    IMessageViewModelComponent MessageViewModelComponent { get; }

    TackleGearProduct BuildCurrentProduct();
}
