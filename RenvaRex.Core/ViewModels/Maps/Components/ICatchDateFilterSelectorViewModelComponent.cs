/*
 * Contract for a catch date filter. DateMode picks a
 * CatchDateFilterSelectorViewModelComponent.DateFilterMode, Dates holds selectable items toggled
 * by ToggleMonthSelectedCommand, and the custom from and to days are edited through their commands
 * and shown as text. Initialize reads IDateFilterSettings, and Reset is asynchronous.
 */
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.Maps;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Maps.Components;

public interface ICatchDateFilterSelectorViewModelComponent
{
    CatchDateFilterSelectorViewModelComponent.DateFilterMode DateMode { get; set; }
    bool ShowCustomDates { get; }
    bool ShowDates { get; }
    string DayToText { get; }
    string DayFromText { get; }
    FAObservableCollection<SelectableTextListItem> Dates { get; }

    IMvxAsyncCommand ChangeDayFromCommand { get; }
    IMvxAsyncCommand ChangeDayToCommand { get; }
    IMvxAsyncCommand<CatchDateFilterSelectorViewModelComponent.DateFilterMode> ChangeDateFilterModeCommand { get; }
    IMvxAsyncCommand<SelectableTextListItem> ToggleMonthSelectedCommand { get; }
    Task Initialize(IDateFilterSettings mapDataSettings);
    Task Reset();
}
