/*
 * Each picker reads the caller's location through the delegate. The state and area pickers first
 * parse the parent id as a long, and a missing or non-numeric id ends in an alert and null before
 * anything is fetched. State and area lists are fetched under the loading indicator, and a null or
 * empty list also ends in an alert and null. All three pickers go through PickAsync, which opens
 * the generic single-pick screen with the ids turned to strings and maps the entity that comes
 * back to the original item by id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Resources;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.ViewModels.AccountVerification.Utils
{
    /// <summary>
    /// Country, state and area pickers over the geographic lists. A state needs the current
    /// country and an area the current state; without them the user is told so and nothing is
    /// picked. The current value is shown selected in the picker.
    /// </summary>
    public class LocalityHelper : ILocalityHelper
    {
        private readonly IGeographicService _geographicService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserInteraction _userInteraction;
        private readonly ILoadingService _loadingService;

        public LocalityHelper(IGeographicService geographicService, IMvxNavigationService navigationService, IUserInteraction userInteraction, ILoadingService loadingService)
        {
            _geographicService = geographicService;
            _navigationService = navigationService;
            _userInteraction = userInteraction;
            _loadingService = loadingService;
        }

        public Task<IdDescription<long>> SelectCountryAsync(Func<LocationInfo> currentLocation)
        {
            var countries = _geographicService.GetCountries();
            // Country is the top level, so no parent id is needed and no alert can come before the
            // picker; the delegate is read only for the preselected id.
            return PickAsync(countries, currentLocation()?.Country?.Id);
        }

        public async Task<IdDescription<long>> SelectStateAsync(Func<LocationInfo> currentLocation)
        {
            // TryParse rejects a null, empty or non-numeric id: "12" gives 12, while "" or "abc"
            // fails and the alert takes the picker's place.
            if (!long.TryParse(currentLocation()?.Country?.Id, out var countryId))
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_Country_Missed, "OK", "");
                return null;
            }

            // The fetch gets CancellationToken.None, so it cannot be cancelled from here, and
            // LoadAsync keeps the indicator up until it ends.
            var states = await LoadAsync(() => _geographicService.GetStates(countryId, CancellationToken.None));
            if (states == null || !states.Any())
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_No_States, "OK", "");
                return null;
            }

            // The delegate is called again after the await, so the preselected state reflects the
            // location as it is when the picker opens.
            return await PickAsync(states, currentLocation()?.State?.Id);
        }

        public async Task<IdDescription<long>> SelectAreaAsync(Func<LocationInfo> currentLocation)
        {
            if (!long.TryParse(currentLocation()?.State?.Id, out var stateId))
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_State_Missed, "OK", "");
                return null;
            }

            var areas = await LoadAsync(() => _geographicService.GetAreas(stateId, CancellationToken.None));
            if (areas == null || !areas.Any())
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_No_Areas, "OK", "");
                return null;
            }

            return await PickAsync(areas, currentLocation()?.Area?.Id);
        }

        private async Task<T> LoadAsync<T>(Func<Task<T>> load)
        {
            // Shown before the call and hidden in finally, so a fetch that throws still hides the
            // indicator before its exception reaches the caller.
            _loadingService.ShowLoading();
            try
            {
                return await load();
            }
            finally
            {
                _loadingService.HideLoading();
            }
        }

        /// <summary>
        /// Null when the picker is dismissed.
        /// </summary>
        private async Task<IdDescription<long>> PickAsync(IEnumerable<IdDescription<long>> options, string selectedId)
        {
            // Turned into a list once, so the lookup after the picker searches the same items the
            // picker entities were built from.
            var list = options.ToList();
            var entities = list.Select(o => new PickerEntity { Id = o.Id.ToString(), Description = o.Description }).ToList();

            // SelectedOptions holds the entity whose id equals the current one, or nothing when
            // that id is null or not in this list.
            var picked = await _navigationService.Navigate<GenericPickerViewModel, GenericPickerViewModel.Parameters, IList<PickerEntity>>(
                new GenericPickerViewModel.Parameters
                {
                    Options = new ReadOnlyCollection<PickerEntity>(entities),
                    SelectedOptions = new ReadOnlyCollection<PickerEntity>(entities.Where(e => e.Id == selectedId).ToList()),
                    ListMode = ListMode.SinglePick,
                });

            // Only the first returned entity counts, and a null or empty result means dismissed.
            // The match uses the long id's ToString, the same form used to build the entities.
            var pickedId = picked?.FirstOrDefault()?.Id;
            return pickedId == null ? null : list.FirstOrDefault(o => o.Id.ToString() == pickedId);
        }
    }
}
