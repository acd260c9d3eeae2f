/*
 * Contract for a short fish species list for a product. It holds species view models, flags for
 * see-all, content and loading, a message component and a see-all command. Initialize takes the
 * product id and ViewDestroy ends the view's use.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Utilities.Lists;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

public interface IShortFishSpeciesListViewModelComponent
{
    FAObservableCollection<SimpleEntityViewModel> FishSpecies { get; }

    bool ShowSeeAll { get; }

    bool HasFishSpecies { get; }

    bool IsLoading { get; }

    IMessageViewModelComponent MessageViewModelComponent { get; }

    IMvxAsyncCommand SeeAllFishSpeciesCaughtCommand { get; }

    Task Initialize(string productId);

    void ViewDestroy();
}
