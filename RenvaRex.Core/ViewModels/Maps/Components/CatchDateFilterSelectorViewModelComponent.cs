/*
 * Lets the user choose a catch date filter and writes the choice into a shared IDateFilterSettings
 * object. The filter is either a preset range with month-of-year toggles, or custom start and end
 * dates. Initialize must run before any command, because every command reads and changes the
 * settings object it stores. A mode change rebuilds the bound month list from the stored month
 * numbers and writes the matching day count back to DaysAgo. Picking a custom date clears the
 * month and year choices, and toggling a month clears the custom dates, so only one kind of filter
 * is kept.
 */
using RenvaRex.Core.ViewModels.Components;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Components
{
    public class CatchDateFilterSelectorViewModelComponent : BaseViewModelComponent, ICatchDateFilterSelectorViewModelComponent
    {
        /// <summary>
        /// Starts as AllTime; the real mode is set by Initialize from the stored DaysAgo.
        /// </summary>
        private DateFilterMode _dateMode = DateFilterMode.AllTime;
        private IDateFilterSettings _mapDataSettings;
        /// <summary>
        /// Paired by index with the numbers list: the name at index i stands for the month number i
        /// + 1.
        /// </summary>
        private List<string> _monthsOptionsNames;
        /// <summary>
        /// The settings keep months as these strings, "1" to "12", so the numbers are stored
        /// instead of the translated names.
        /// </summary>
        private List<string> _monthsOptionsNumbers;
        /// <summary>
        /// Rebuilt only in modes that show months; otherwise it keeps its last contents.
        /// </summary>
        public FAObservableCollection<SelectableTextListItem> Dates { get; private set; } = new FAObservableCollection<SelectableTextListItem>();

        public DateFilterMode DateMode
        {
            get => _dateMode;
            set
            {
                // ShowDates and ShowCustomDates are derived from the mode, so they are raised here
                // too, to keep bound views in step.
                SetProperty(ref _dateMode, value);
                RaisePropertyChanged(() => ShowDates);
                RaisePropertyChanged(() => ShowCustomDates);
            }
        }
        public bool ShowCustomDates => DateMode == DateFilterMode.Custom;
        /// <summary>
        /// ThirtyDays and NinetyDays make both this and ShowCustomDates false, so neither the month
        /// list nor the custom dates are shown.
        /// </summary>
        public bool ShowDates => DateMode == DateFilterMode.OneYear || DateMode == DateFilterMode.AllTime;
        /// <summary>
        /// Null before Initialize or when no end date is set.
        /// </summary>
        public string DayToText => _mapDataSettings?.DayTo?.ToShortDateString();
        public string DayFromText => _mapDataSettings?.DayFrom?.ToShortDateString();

        public IMvxAsyncCommand ChangeDayFromCommand { get; }
        public IMvxAsyncCommand ChangeDayToCommand { get; }

        public IMvxAsyncCommand<DateFilterMode> ChangeDateFilterModeCommand { get; }
        public IMvxAsyncCommand<SelectableTextListItem> ToggleMonthSelectedCommand { get; }
        
        public CatchDateFilterSelectorViewModelComponent(ICoreServices coreServices) : base(coreServices)
        {
            ChangeDateFilterModeCommand = new FAMvxAsyncCommand<DateFilterMode>(ChangeDateFilterMode);
            ToggleMonthSelectedCommand = new FAMvxAsyncCommand<SelectableTextListItem>(ToggleMonthSelected);
            ChangeDayFromCommand = new FAMvxAsyncCommand(ChangeDayFromAsync);
            ChangeDayToCommand = new FAMvxAsyncCommand(ChangeDayToAsync);
            
            // Order must run January to December, since IndexOf + 1 and int.Parse - 1 convert
            // between names and numbers.
            _monthsOptionsNames = new()
            {
                Strings.Jan,
                Strings.Feb,
                Strings.Mar,
                Strings.Apr,
                Strings.May,
                Strings.Jun,
                Strings.Jul,
                Strings.Aug,
                Strings.Sep,
                Strings.Oct,
                Strings.Nov,
                Strings.Dec
            };            
            
            _monthsOptionsNumbers = new()
            {
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10",
                "11",
                "12"
            };
        }
        
        public enum DateFilterMode
        {
            ThirtyDays,
            NinetyDays,
            OneYear,
            AllTime,
            Custom
        }
        
        /// <summary>
        /// DaysAgo values other than 30, 90 or 365, including null, open as AllTime, so a Custom
        /// choice, saved as null, reopens as AllTime.
        /// </summary>
        public async Task Initialize(IDateFilterSettings mapDataSettings)
        {
            _mapDataSettings = mapDataSettings;
            var mode = DaysAgoToDateFilterMode(_mapDataSettings.DaysAgo);
            await ChangeDateFilterMode(mode);
        }

        /// <summary>
        /// Stored month choices are kept and shown again, because AllTime rebuilds the list from
        /// Months.
        /// </summary>
        public async Task Reset()
        {
            await ChangeDateFilterMode(DateFilterMode.AllTime);
        }

        /// <summary>
        /// Month choices are changed only in OneYear or AllTime mode, but the custom start and end
        /// dates are cleared in every mode.
        /// </summary>
        private Task ToggleMonthSelected(SelectableTextListItem selectableTextListItem)
        {
            return ExecuteProtected(async () =>
            {
                if (DateMode == DateFilterMode.OneYear || DateMode == DateFilterMode.AllTime)
                {
                    // For example, tapping "Mar" gives index 2, which gives the stored value "3".
                    var selectedValue = (_monthsOptionsNames.IndexOf(selectableTextListItem.Name) + 1).ToString();
                    ToggleMonthsSelected(selectedValue, selectableTextListItem, _mapDataSettings.Months);
                }
                _mapDataSettings.DayTo = null;
                _mapDataSettings.DayFrom = null;  
                await RaisePropertyChanged(nameof(DayFromText));
                await RaisePropertyChanged(nameof(DayToText));
            });
        }
        
        /// <summary>
        /// The picker opens on the current end date. Choosing a date clears Months and Years, so a
        /// custom range does not combine with them. Cancelling clears the end date.
        /// </summary>
        private Task ChangeDayToAsync()
        {
            return ExecuteProtected(async () =>
                {
                    var day = await _coreServices.CommonPickers.SelectDateAsync("End  Date", _mapDataSettings.DayTo);
                    if (day.HasValue)
                    {
                        _mapDataSettings.DayTo = day.Value;
                        _mapDataSettings.Months.Clear();
                        _mapDataSettings.Years.Clear();
                    }
                    else
                    {
                        _mapDataSettings.DayTo = null;
                    }
                    await RaisePropertyChanged(nameof(DayToText));
                });
        }

        /// <summary>
        /// Works like ChangeDayToAsync, but for the start date.
        /// </summary>
        private Task ChangeDayFromAsync()
        {
            return ExecuteProtected(async () =>
                {
                    var day = await _coreServices.CommonPickers.SelectDateAsync("Start Date", _mapDataSettings.DayFrom);
                    if (day.HasValue)
                    {
                        _mapDataSettings.DayFrom = day.Value;
                        _mapDataSettings.Months.Clear();
                        _mapDataSettings.Years.Clear();
                    }
                    else
                    {
                        _mapDataSettings.DayFrom = null;
                    }

                    await RaisePropertyChanged(nameof(DayFromText));
                });
        }
        
        /// <summary>
        /// Sets DateMode first, so ShowDates reflects the new mode. DaysAgo is written last; both
        /// AllTime and Custom store null.
        /// </summary>
        private Task ChangeDateFilterMode(DateFilterMode mode)
        {
            return ExecuteProtected(async () =>
            {
                DateMode = mode;
                
                if (ShowDates)
                {
                    // An empty Months list means no month limit, so all twelve months are shown as
                    // selected.
                    var selectedOptions = _mapDataSettings.Months.Any() ? _mapDataSettings.Months : _monthsOptionsNumbers;
                    var list = BuildMonthList(_monthsOptionsNames, selectedOptions.ToList());
                    await Dates.SwitchToAsync(list, CancellationToken.None);
                }
                else
                {
                    // Modes without a month list drop any month limit.
                    _mapDataSettings.Months.Clear();
                }
                _mapDataSettings.DaysAgo = DateFilterModeToDaysAgo(mode);
            });
        }
        
        /// <summary>
        /// Flips one month. selectedItems is the settings' own Months list. An empty list means all
        /// months, so deselecting from it first fills all twelve. For example, deselecting March
        /// leaves 1, 2 and 4 to 12. Deselecting the last month leaves the list empty, which reads
        /// back as all months.
        /// </summary>
        private void ToggleMonthsSelected(string selectedValue, ISelectableListItem item, IList<string> selectedItems)
        {
            if (item.IsSelected)
            {
                if (!_mapDataSettings.Months.Any())
                {
                    _mapDataSettings.Months.AddRange(_monthsOptionsNumbers);
                }

                selectedItems.Remove(selectedValue);
            }
            else
            {
                selectedItems.Add(selectedValue);
            }
            item.IsSelected = !item.IsSelected;
        }
        
        /// <summary>
        /// Maps the stored day count to a preset mode, the reverse of DateFilterModeToDaysAgo.
        /// </summary>
        private DateFilterMode DaysAgoToDateFilterMode(int? daysAgo)
        {
            return daysAgo switch
            {
                30 => DateFilterMode.ThirtyDays,
                90 => DateFilterMode.NinetyDays,
                365 => DateFilterMode.OneYear,
                _ => DateFilterMode.AllTime
            };
        }
        
        /// <summary>
        /// Null means no day limit, which covers both AllTime and Custom.
        /// </summary>
        private int? DateFilterModeToDaysAgo(DateFilterMode mode)
        {
            return mode switch
            {
                DateFilterMode.ThirtyDays => 30,
                DateFilterMode.NinetyDays => 90,
                DateFilterMode.OneYear => 365,
                _ => null
            };
        }
        
        /// <summary>
        /// Makes one item per month name, using the name as both Id and Name, then marks the months
        /// whose numbers are selected.
        /// </summary>
        private IEnumerable<SelectableTextListItem> BuildMonthList(List<string> modelList,
            List<string> selectedOptions)
        {
            var listItems = modelList.Select(n => new SelectableTextListItem
            {
                Id = n.ToString(),
                Name = n.ToString()
            }).ToList();
        
            // A null list marks nothing. Each entry must be a number from 1 to 12: int.Parse
            // throws on text, and the index throws outside that range. For example, "3" selects
            // the "Mar" item.
            selectedOptions?.ForEach(d =>
            {
                var item = listItems.FirstOrDefault(i =>
                        i.Name == _monthsOptionsNames[int.Parse(d) - 1]);
                if (item != null)
                {
                    item.IsSelected = true;
                }
            });
            
            return listItems;
        }
    }
}
