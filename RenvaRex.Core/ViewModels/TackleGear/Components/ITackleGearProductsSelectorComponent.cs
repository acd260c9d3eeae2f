/*
 * Contract for selecting tackle gear products. Init links it to the selectable list view model. It
 * then handles item selection, setup toggling and product and tackle box change messages, and
 * returns the selected summary models.
 */
using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Utils;
using RenvaRex.Core.ViewModels.TackleGear.Utils.Items;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Components;

public interface ITackleGearProductsSelectorComponent
{
    void Init(ITackleGearProductSelectableListViewModel selectableViewModel);

    Task ItemSelected(ITackleGearItemViewModel item);

    Task ToggleGearSetupSelection(TackleGearSetupItemViewModel item);

    Task OnProductMessageReceived(TackleGearProductMessage message);

    Task OnMyTackleBoxChanged(MyTackleBoxChangedMessage message);

    IEnumerable<UserTackleBoxSummaryModel> GetSelectedModelItems();
}
