/*
 * Edits a postal address held in an IAddress model, exposing each field as a bindable property
 * that reads and writes straight through to the model and raises change notifications. Initialize
 * must receive a non-null model before any setter runs, because the setters dereference the model
 * without a null check. Three commands drive cascading pickers. Choosing a country clears state
 * and area, and choosing a state clears area. State and area lists are fetched from the geographic
 * service for the parent currently selected. Each picker turns items into entries with text ids
 * and maps the chosen id back to the source item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Components
{
    public class AddressEditViewModelComponent : MvxNotifyPropertyChanged, IAddressEditViewModelComponent
    {
        /// <summary>
        /// The address being edited, replaced by Initialize and shared by every property and
        /// command, so edits land directly on the caller's model object.
        /// </summary>
        private IAddress _model;
        private readonly IMvxNavigationService _navigationService;
        private readonly IGeographicService _geographicService;
        private readonly IUserInteraction _userInteraction;
        private readonly ILoadingService _loadingService;

        public IMvxAsyncCommand CountrySelectCommand { get; }
        public IMvxAsyncCommand StateSelectCommand { get; }
        public IMvxAsyncCommand AreaSelectCommand { get; }

        #region [Properties]

        public string AddressLine1
        {
            get => _model?.AddressLine1;
            // Getters tolerate a missing model and return null, but setters write to it
            // unconditionally, so Initialize has to come before any value is bound back.
            set
            {
                _model.AddressLine1 = value;                
                RaisePropertyChanged(nameof(AddressLine1));
            }
        }

        public string AddressLine2
        {
            get => _model?.AddressLine2;
            set
            {
                _model.AddressLine2 = value;
                RaisePropertyChanged(nameof(AddressLine2));
            }
        }
        public IdDescriptionWithAbbreviation<long> Country
        {
            get => _model?.Country;
            // CountryName is announced as well, because it is derived from the model's country
            // description and has no setter of its own.
            set
            {
                _model.Country = value;
                RaisePropertyChanged(nameof(Country));
                RaisePropertyChanged(nameof(CountryName));
            }
        }

        /// <summary>
        /// Display text only; null when there is no model or no country.
        /// </summary>
        public string CountryName => _model?.Country?.Description;

        public IdDescriptionWithAbbreviation<long> State
        {
            get => _model?.State;
            set
            {
                _model.State = value;                
                RaisePropertyChanged(nameof(State));
                RaisePropertyChanged(nameof(StateName));
            }
        }

        public string StateName => _model?.State?.Description;

        public IdDescription<long> Area
        {
            get => _model?.Area;
            set
            {
                _model.Area = value;
                RaisePropertyChanged(nameof(Area));
                RaisePropertyChanged(nameof(AreaName));
            }
        }

        public string AreaName => _model?.Area?.Description;

        public string ZipCode
        {
            get => _model?.ZipCode;
            set
            {
                _model.ZipCode = value;
                RaisePropertyChanged(nameof(ZipCode));
            }
        }

        public string CityName
        {
            get => _model?.CityName;
            set
            {
                _model.CityName = value;                
                RaisePropertyChanged(nameof(CityName));
            }
        }

        /// <summary>
        /// These flags raise no change notification, so changes after binding are not announced.
        /// ShowCountry also decides whether area picking insists on a country selection.
        /// </summary>
        public bool ShowCountry { get; set; } = true;
        public bool ShowState { get; set; } = true;
        public bool ShowArea { get; set; } = true;
        public bool ShowCity { get; set; } = true;
        public bool ShowZipCode { get; set; } = true;
        public bool ShowAddressLine1 { get; set; } = true;
        public bool ShowAddressLine2 { get; set; } = true;

        #endregion [Properties]

        public AddressEditViewModelComponent(IMvxNavigationService navigationService,
                                             IGeographicService geographicService,
                                             IUserInteraction userInteraction,
                                             ILoadingService loadingService)
        {
            _navigationService = navigationService;
            _geographicService = geographicService;
            _userInteraction = userInteraction;
            _loadingService = loadingService;

            // Each command runs one picker flow, reading and writing through the properties, so it
            // acts on whatever model the latest Initialize supplied.
            CountrySelectCommand = new FAMvxAsyncCommand(async () => await CountrySelectAsync());
            StateSelectCommand = new FAMvxAsyncCommand(async () => await StateSelectAsync());
            AreaSelectCommand = new FAMvxAsyncCommand(async () => await AreaSelectAsync());
        }

        /// <summary>
        /// Swaps in a new model and raises notifications only for values that differ from the
        /// previous model. On the first call the old model is null, so only fields whose new value
        /// is non-null are announced: AddressLine1 "Main St" against null raises AddressLine1,
        /// while a null ZipCode against null raises nothing.
        /// </summary>
        public void Initialize(IAddress model)
        {
            var oldModel = _model;
            // A null model throws here, before the field is assigned or anything is announced, so
            // the previous model stays in place.
            _model = model ?? throw new ArgumentNullException(nameof(model));
            
            #region [Properties notification]
            if (oldModel?.AddressLine1 != model.AddressLine1)
            {
                RaisePropertyChanged(nameof(AddressLine1));
            }

            if (oldModel?.AddressLine2 != model.AddressLine2)
            {
                RaisePropertyChanged(nameof(AddressLine2));
            }

            // Country, State and Area are compared by Id only, so a new object with the same Id,
            // say 42 against 42, raises nothing even if its Description differs.
            if (oldModel?.Country?.Id != model.Country?.Id)
            {
                RaisePropertyChanged(nameof(Country));
                RaisePropertyChanged(nameof(CountryName));
            }

            if (oldModel?.State?.Id != model.State?.Id)
            {
                RaisePropertyChanged(nameof(State));
            }

            if (oldModel?.State?.Id != model.State?.Id)
            {
                RaisePropertyChanged(nameof(StateName));
            }

            if (oldModel?.Area?.Id != model.Area?.Id)
            {
                RaisePropertyChanged(nameof(Area));
                RaisePropertyChanged(nameof(AreaName));
            }

            if (oldModel?.CityName != model.CityName)
            {
                RaisePropertyChanged(nameof(CityName));
            }

            if (oldModel?.ZipCode != model.ZipCode)
            {
                RaisePropertyChanged(nameof(ZipCode));
            }
            #endregion [Properties notification]
        }

        /// <summary>
        /// Lists countries from the service without a loading indicator, shows them in a
        /// single-pick picker and stores the choice as Country.
        /// </summary>
        private async Task CountrySelectAsync()
        {
            var countries = _geographicService.GetCountries();
            // Picker entries carry the id as text, so country Id 42 becomes "42"; the selection is
            // matched back by converting each country Id the same way.
            var options = countries.Select(c => new PickerEntity { Id = c.Id.ToString(), Description = c.Description });

            var selectedEntities = await _navigationService.Navigate<GenericPickerViewModel, GenericPickerViewModel.Parameters, IList<PickerEntity>>(
                new GenericPickerViewModel.Parameters()
                {
                    Options = new ReadOnlyCollection<PickerEntity>(options.ToList()),
                    ListMode = ListMode.SinglePick,
                });

            // A null picker result leaves the address untouched; otherwise only the first selected
            // entry is used.
            if (selectedEntities != null)
            { 
                var selectedCountry = countries.FirstOrDefault(s => s.Id.ToString() == selectedEntities.First().Id);
                Country = new IdDescriptionWithAbbreviation<long> { Id = selectedCountry.Id, Description = selectedCountry.Description, Abbreviation = selectedCountry.Description };
                // State and area belonged to the previous country, so both are cleared; their
                // setters also announce the name properties.
                State = null;
                Area = null;
            }            
        }

        private async Task StateSelectAsync()
        {
            // A country is required before states are listed.
            if (Country == null)
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_Country_Missed, "OK", "");
                return;
            }

            // The loading indicator covers only the fetch and is hidden before any alert or picker
            // appears.
            _loadingService.ShowLoading();
            var states = await _geographicService.GetStates(Country.Id, CancellationToken.None);
            _loadingService.HideLoading();

            // A null or empty result alerts the user and stops, so the picker never opens without
            // options.
            if (states == null || !states.Any())
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_No_States, "OK", "");
                return;
            }

            var options = states.Select(c => new PickerEntity { Id = c.Id.ToString(), Description = c.Description });

            var selectedEntities = await _navigationService.Navigate<GenericPickerViewModel, GenericPickerViewModel.Parameters, IList<PickerEntity>>(
                new GenericPickerViewModel.Parameters()
                {
                    Options = new ReadOnlyCollection<PickerEntity>(options.ToList()),
                    ListMode = ListMode.SinglePick,
                });

            if (selectedEntities != null)
            {
                // The matched service item is stored directly as State, and Area is cleared
                // because it depended on the previous state.
                State = states.FirstOrDefault(s => s.Id.ToString() == selectedEntities.First().Id);
                Area = null;
            }
        }

        private async Task AreaSelectAsync()
        {
            // Areas need a country and a state; the country is enforced only while its field is
            // shown.
            if (Country == null && ShowCountry)
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_Country_Missed, "OK", "");
                return;
            }

            // A state is required even when the country check above is skipped, because areas are
            // fetched by State.Id.
            if (State == null)
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_State_Missed, "OK", "");
                return;
            }

            _loadingService.ShowLoading();
            var areas = await _geographicService.GetAreas(State.Id, CancellationToken.None);
            _loadingService.HideLoading();

            if (areas == null || !areas.Any())
            {
                await _userInteraction.ShowAlertSingleOptionAsync("", Strings.Profile_No_Areas, "OK", "");
                return;
            }

            var options = areas.Select(c => new PickerEntity { Id = c.Id.ToString(), Description = c.Description });

            var selectedEntities = await _navigationService.Navigate<GenericPickerViewModel, GenericPickerViewModel.Parameters, IList<PickerEntity>>(
                new GenericPickerViewModel.Parameters()
                {
                    Options = new ReadOnlyCollection<PickerEntity>(options.ToList()),
                    ListMode = ListMode.SinglePick,
                });

            if (selectedEntities != null)
            {
                // Area is the last level of the cascade, so choosing one clears nothing else.
                Area = areas.FirstOrDefault(s => s.Id.ToString() == selectedEntities.First().Id);
            }
        }
    }
}
