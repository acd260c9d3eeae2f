/*
 * Presents a gear setup as an expandable list item. Every product is built into _cachedGearItems
 * once through the injected builder. GearItems exposes the first two of them, or all of them once
 * expanded. Selection helpers read the full cached list, so hidden products can still be found,
 * toggled and counted for select-all. After any change to the visible list, the divider is
 * re-hidden on its last row.
 */
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Lists.Collections;
using RenvaRex.Core.Lists.Items.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.FAList;
using RenvaRex.Core.ViewModels.Searches.Items;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.TackleGear.Utils.Items
{
    public class TackleGearSetupItemViewModel : BaseNotifyPropertyChanged, ITackleGearItemViewModel
    {
        /// <summary>
        /// Number of products shown while collapsed; the expand toggle appears only when there are
        /// more than this.
        /// </summary>
        private const int CONDENSED_NUMBER_OF_GEAR_ITEMS = 2;

        private readonly Func<UserTackleBoxSummaryModel, IFAItem> _gearItemBuilder;
        private TackleGearSetup _gearSetup;
        private FAObservableCollection<IFAItem> _gearItems = new FAObservableCollection<IFAItem>();
        private bool _isExpanded;
        /// <summary>
        /// Holds every built item, while GearItems holds only the visible subset. Expanding copies
        /// from here.
        /// </summary>
        private List<IFAItem> _cachedGearItems = new List<IFAItem>();

        public TackleGearSetupItemViewModel(TackleGearSetup gearSetup,
                                            bool canBeSelected,
                                            bool isOwnSetup,
                                            Func<UserTackleBoxSummaryModel, IFAItem> gearItemBuilder,
                                            IMvxCommand<TackleGearSetupItemViewModel> mainCommand,
                                            IMvxCommand<IFAItem> gearItemSelectedCommand)
        {
            _gearItemBuilder = gearItemBuilder;

            Build(gearSetup, canBeSelected, isOwnSetup, mainCommand, gearItemSelectedCommand);
        }

        #region Properties

        public TackleGearSetup GearSetup { get => _gearSetup; set => SetProperty(ref _gearSetup, value); }
        public FAObservableCollection<IFAItem> GearItems
        {
            get => _gearItems;
            set
            {
                SetProperty(ref _gearItems, value);
                RaisePropertyChanged(() => ShouldShowToggleExpandGearItems);
            }
        }

        public bool CanBeSelected { get; private set; }
        public bool IsOwnSetup { get; set; }
        public bool ShouldShowMenu => IsOwnSetup && !CanBeSelected;
        /// <summary>
        /// Requires at least one cached item, so an empty setup never offers a selection toggle.
        /// </summary>
        public bool ShouldShowSelectionToggle => IsOwnSetup && CanBeSelected && _cachedGearItems?.Any() == true;
        /// <summary>
        /// False for an empty list, so the title reads "select all" in that case. Non-summary items
        /// are ignored.
        /// </summary>
        public bool IsAllSelected => _cachedGearItems.Any() && _cachedGearItems.OfType<GearSummaryItemViewModel>().All(g => g.IsSelected);
        public string ToggleSelectAllTitle => !IsAllSelected ? Strings.SelectAll : Strings.UnselectAll;
        public bool IsExpanded { get => _isExpanded; set { SetProperty(ref _isExpanded, value); RaisePropertyChanged(() => ToggleExpandGearItemsText); } }
        public string ToggleExpandGearItemsText => !IsExpanded ? Strings.ShowMore : Strings.ShowLess;
        public bool ShouldShowToggleExpandGearItems => GearSetup?.Products?.Count > CONDENSED_NUMBER_OF_GEAR_ITEMS;

        /// <summary>
        /// Returns the items a select-all tap must flip. When not all are selected, it returns only
        /// the unselected ones. When all are selected, it returns every summary item so they can
        /// all be unselected.
        /// </summary>
        public IEnumerable<GearSummaryItemViewModel> GearItemsToToggleSelection
        {
            get
            {
                var enumerable = _cachedGearItems.OfType<GearSummaryItemViewModel>();

                if (!IsAllSelected)
                    enumerable = enumerable.Where(g => !g.IsSelected);

                return enumerable;
            }
        }

        public IMvxCommand MainCommand { get; private set; }
        public IMvxCommand<IFAItem> GearItemSelectedCommand { get; private set; }
        public IMvxCommand ToggleExpandGearItemsCommand { get; private set; }

        #endregion

        /// <summary>
        /// Exactly one product gives the singular text. Any other count, including 0, is formatted,
        /// for example 3 into XItems.
        /// </summary>
        public string FormattedItemsCount => GearSetup.Products.Count == 1
            ? Strings.OneItem
            : string.Format(Strings.XItems, GearSetup.Products.Count);

        #region Private methods

        /// <summary>
        /// GearSetup must be assigned before the products are built. The cached list must be filled
        /// before GearItems is set, since the visible list and the later notifications read from
        /// it. Derived properties are raised at the end because their sources change without
        /// notifying.
        /// </summary>
        private void Build(TackleGearSetup gearSetup,
                           bool canBeSelected,
                           bool isOwnSetup,
                           IMvxCommand<TackleGearSetupItemViewModel> mainCommand,
                           IMvxCommand<IFAItem> gearItemSelectedCommand)
        {
            GearSetup = gearSetup;
            _cachedGearItems = GearSetup.Products
                                        .Select(_gearItemBuilder)
                                        .ToList();
            GearItems = new FAObservableCollection<IFAItem>(_cachedGearItems.Take(CONDENSED_NUMBER_OF_GEAR_ITEMS).ToList());
            UpdateGearItemsVisibility();
            CanBeSelected = canBeSelected;
            IsOwnSetup = isOwnSetup;
            MainCommand = new FAMvxCommand(() => mainCommand.Execute(this));
            GearItemSelectedCommand = gearItemSelectedCommand;
            ToggleExpandGearItemsCommand = new FAMvxAsyncCommand(ToggleExpandGearItems);

            RaisePropertyChanged(() => ShouldShowMenu);
            RaisePropertyChanged(() => ShouldShowSelectionToggle);
            RaisePropertyChanged(() => IsAllSelected);
            RaisePropertyChanged(() => ToggleSelectAllTitle);
            RaisePropertyChanged(() => FormattedItemsCount);
        }

        /// <summary>
        /// The loop leaves index at Count - 1, so only the last visible row hides its divider. With
        /// one row the loop never runs and index 0 is that row. An empty list returns early to
        /// avoid indexing.
        /// </summary>
        private void UpdateGearItemsVisibility()
        {
            if (!GearItems.Any())
                return;

            int index;
            for (index = 0; index < GearItems.Count - 1; index++)
            {
                if (GearItems[index] is GearSummaryItemViewModel item)
                    item.DividerHidden = false;
            }

            if (GearItems[index] is GearSummaryItemViewModel item2)
                item2.DividerHidden = true;
        }

        /// <summary>
        /// Searches the cached list, so collapsed, hidden items can be toggled too. An unknown id
        /// does nothing.
        /// </summary>
        internal void ToggleGearItemSelectionIfFound(string gearItemId)
        {
            var gear = _cachedGearItems.OfType<GearSummaryItemViewModel>().FirstOrDefault(g => g.Id == gearItemId);
            if (gear != null)
            {
                gear.IsSelected = !gear.IsSelected;
                RaisePropertyChanged(() => IsAllSelected);
                RaisePropertyChanged(() => ToggleSelectAllTitle);
            }
        }

        /// <summary>
        /// With 5 products, expanding appends cached items 3 to 5 after the visible two, and
        /// collapsing removes everything past the second. The flag is flipped after the list
        /// change, then dividers are recomputed for the new last row.
        /// </summary>
        private async Task ToggleExpandGearItems()
        {
            if (IsExpanded)
                await GearItems.RemoveItemsAsync(GearItems.Skip(CONDENSED_NUMBER_OF_GEAR_ITEMS).ToList(), CancellationToken.None);
            else
                await GearItems.AddRangeAsync(_cachedGearItems.Skip(CONDENSED_NUMBER_OF_GEAR_ITEMS).ToList(), CancellationToken.None);

            IsExpanded = !IsExpanded;
            UpdateGearItemsVisibility();
        }
        #endregion
    }
}
