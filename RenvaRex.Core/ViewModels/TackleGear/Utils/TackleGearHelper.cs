using RenvaRex.Core.Messages.TackleGear;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Preferences;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils;

/// <summary>
/// Gear actions shared by the search, the favorites and the tackle box: remembering gear among the
/// recent searches, and putting gear in the user's tackle box or taking it out. A tackle box change
/// updates the row's button and is announced with MyTackleBoxChangedMessage so every list showing
/// the gear follows it.
/// </summary>
public class TackleGearHelper : ITackleGearHelper
{
    private readonly ITackleGearServiceNew _tackleGearService;
    private readonly ISearchRecentlyUsedManager _recentlyUsedManager;
    private readonly IFAMvxMessenger _messenger;

    public TackleGearHelper(ITackleGearServiceNew tackleGearService, ISearchRecentlyUsedManager recentlyUsedManager, IFAMvxMessenger messenger)
    {
        _tackleGearService = tackleGearService;
        _recentlyUsedManager = recentlyUsedManager;
        _messenger = messenger;
    }

    /// <summary>
    /// The term that found the gear, when there is one, is remembered before the gear, so the gear
    /// is the most recent entry.
    /// </summary>
    public void AddToRecentlyUsed(GearSummary gearSummary, string searchTerm = null)
    {
        if (!string.IsNullOrWhiteSpace(searchTerm))
        {
            _recentlyUsedManager.Add(SearchType.TackleGearSearch, searchTerm);
        }

        if (gearSummary != null)
        {
            _recentlyUsedManager.Add(SearchType.TackleGearSearch, gearSummary);
        }
    }

    public async Task AddRemoveToMyTackleBoxAsync(GearSummaryItemViewModel item, string searchTerm, CancellationToken cancellationToken)
    {
        var gear = item?.GearSummary;
        if (gear == null)
            return;

        var wasInTackleBox = gear.InUserTackleBox == true;
        item.IsActionEnabled = false;
        try
        {
            var done = wasInTackleBox
                ? await _tackleGearService.RemoveItemFromMyTackleBox(gear.Id, cancellationToken)
                : await _tackleGearService.AddItemToMyTackleBox(gear.CategoryId, gear.Id, cancellationToken);
            if (!done)
                return;
        }
        finally
        {
            item.IsActionEnabled = true;
        }

        gear.InUserTackleBox = !wasInTackleBox;
        item.IsActionExecuted = !wasInTackleBox;
        item.UpdateAction(false, gear.InUserTackleBox);

        // Gear put in the tackle box counts as used from this search.
        if (!wasInTackleBox)
        {
            AddToRecentlyUsed(gear, searchTerm);
        }

        _messenger.Publish(new MyTackleBoxChangedMessage(this, gear));
    }
}
