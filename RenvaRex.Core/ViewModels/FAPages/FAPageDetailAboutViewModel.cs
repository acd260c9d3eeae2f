/*
 * View model for the About tab of a page detail screen. Prepare receives a read-only page, and
 * setting FAPage starts all the work: it initializes the links component, fills the per-day hours
 * strings and raises change notifications so bindings re-read the page's fields. Commands toggle
 * the custom-hours list, open a read-only map at the page's location, show details for an entity
 * tapped in the rich description, and open a context menu that starts one of four post types for
 * this page. The Parameters object is kept so it can be serialized into the bundle, and restoring
 * it runs Prepare again with the same page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.FAPages;
using RenvaRex.Core.Models.RichEditor;
using RenvaRex.Core.Models.Text;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Navigations;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.FAPages.Utils;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Location;
using RenvaRex.Core.ViewModels.GeoLocation;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Menu;
using RenvaRex.Core.Resources;
using RenvaRex.Core.ViewModels.Medias;
using RenvaRex.Core.ViewModels.Post.Utils;
using static RenvaRex.Core.ViewModels.Post.Utils.PostCreationState;
using RenvaRex.Core.CustomMvx.ViewModels;

namespace RenvaRex.Core.ViewModels.FAPages
{
    public class FAPageDetailAboutViewModel : BaseViewModel, IMvxViewModel<FAPageDetailAboutViewModel.Parameters>
    {
        public class Parameters
        {
            public IReadonlyFAPage FAPage { get; set; }
        }

        /// <summary>
        /// This key is used both to write the parameters in SaveStateToBundle and to recognize them
        /// in OnSerializedDataRestored, and it is the only entry in BundleKeys.
        /// </summary>
        private const string BundleKey = "FAPageDetailAboutViewModelBundleKey";
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };
        private readonly IDetailsNavigationService _detailsNavigationService;
        private readonly IFAPagesHelper _fAPagesHelper;
        private readonly IAddressHelper _addressHelper;
        private readonly IContextMenu _contextMenu;
        private readonly IPostCreationFlowService _postCreationFlow;
        private IReadonlyFAPage _faPage;
        private Parameters _parameters;

        public RichText RichDescription => _faPage?.RichDescription;
        /// <summary>
        /// Services falls back to a new empty list when the page or its tags are null, so bindings
        /// get an empty list rather than null.
        /// </summary>
        public List<string> Services => _faPage?.Tags ?? new List<string>();

        /// <summary>
        /// These properties read _faPage without a null check, so they assume FAPage was set
        /// through Prepare before the view binds.
        /// </summary>
        public string Name => _faPage.Name;
        public string ContactName => _faPage.ContactName;
        public string MobileNumber => _faPage.MobileNumber;
        public string WorkPhoneNumber => _faPage.WorkPhoneNumber;
        public string FaxNumber => _faPage.FaxNumber;
        public string Email => _faPage.Email;
        public string OpenHours => _fAPagesHelper.OpenHoursTypeToString(_faPage.TypeOfBusinessHours, false);
        /// <summary>
        /// When _faPage is null the lifted comparison is false, so the hours section is hidden only
        /// for a loaded page whose type is NoHoursAvailable.
        /// </summary>
        public bool HideOpenHours => _faPage?.TypeOfBusinessHours == TypeOfBusinessHours.NoHoursAvailable;
        /// <summary>
        /// The header is hidden only when every contact field is null or whitespace and the hours
        /// are hidden too; for example, a page with only an email still shows it.
        /// </summary>
        public bool HideInfoHeader => string.IsNullOrWhiteSpace(ContactName) &&
             string.IsNullOrWhiteSpace(MobileNumber) &&
             string.IsNullOrWhiteSpace(WorkPhoneNumber) &&
             string.IsNullOrWhiteSpace(FaxNumber) &&
             string.IsNullOrWhiteSpace(Email) &&
             HideOpenHours;
        public Point Location => _faPage?.Location;
        /// <summary>
        /// The page object is cast directly to IAddress, so the page's runtime type must implement
        /// that interface for the cast to succeed.
        /// </summary>
        public string LocationName => _addressHelper.ToPlainText((IAddress)_faPage);

        /// <summary>
        /// The day strings are written only by SetOpenHoursFromModel, so they stay null while no
        /// page with custom hours has been set.
        /// </summary>
        public string MondayHours { get; private set; }
        public string TuesdayHours { get; private set; }
        public string WednesdayHours { get; private set; }
        public string ThursdayHours { get; private set; }
        public string FridayHours { get; private set; }
        public string SaturdayHours { get; private set; }
        public string SundayHours { get; private set; }

        /// <summary>
        /// Custom hours are the only case where the per-day list exists, so this also serves as the
        /// can-execute check of ToggleHoursCommand.
        /// </summary>
        public bool CanToggleHours => _faPage.TypeOfBusinessHours == TypeOfBusinessHours.CustomHours;

        /// <summary>
        /// The per-day hours start collapsed; SetProperty raises the change notification when
        /// ToggleHours flips the value.
        /// </summary>
        private bool _hideHours = true;
        public bool HideHours { get => _hideHours; set => SetProperty(ref _hideHours, value); }
        public bool ShowPostCreationButton => _fAPagesHelper.CanCreatePost(_faPage.Membership);

        public IMvxCommand ToggleHoursCommand { get; }
        public IMvxAsyncCommand ShowMapCommand { get; }
        public IMvxCommand<FAEntity> EntitySelectedOnTextCommand { get; }
        public IMvxCommand ShowPostCreationOptionsCommand { get; }

        public ITMvxInteraction ShowGenericPostTooltipInteraction { get; }

        /// <summary>
        /// The links component is initialized again on every FAPage assignment, with
        /// NavigationCallback as its tap callback.
        /// </summary>
        public ILinksViewModelComponent Links { get; }

        public IReadonlyFAPage FAPage
        {
            get => _faPage;
            set
            {
                // The value is dereferenced on the next lines, so assigning null here throws.
                // Links and the hours strings are filled before the notifications below, so
                // bindings read the new state when they react.
                _faPage = value;

                Links.Initialize(_faPage, NavigationCallback);
                SetOpenHoursFromModel(_faPage.CustomBusinessHours);
                RaisePropertyChanged(nameof(HideInfoHeader));
                RaisePropertyChanged(nameof(RichDescription));
                RaisePropertyChanged(nameof(Services));
                RaisePropertyChanged(nameof(Name));
                RaisePropertyChanged(nameof(ContactName));
                RaisePropertyChanged(nameof(MobileNumber));
                RaisePropertyChanged(nameof(WorkPhoneNumber));
                RaisePropertyChanged(nameof(FaxNumber));
                RaisePropertyChanged(nameof(Email));
                RaisePropertyChanged(nameof(OpenHours));
                RaisePropertyChanged(nameof(Location));
                RaisePropertyChanged(nameof(LocationName));
                RaisePropertyChanged(nameof(MondayHours));
                RaisePropertyChanged(nameof(TuesdayHours));
                RaisePropertyChanged(nameof(WednesdayHours));
                RaisePropertyChanged(nameof(ThursdayHours));
                RaisePropertyChanged(nameof(FridayHours));
                RaisePropertyChanged(nameof(SaturdayHours));
                RaisePropertyChanged(nameof(SundayHours));
                RaisePropertyChanged(nameof(CanToggleHours));
                RaisePropertyChanged(nameof(HideOpenHours));
                RaisePropertyChanged(nameof(HideHours));
                // Raising the command property lets bindings pick it up again after the new page
                // may have changed CanToggleHours.
                RaisePropertyChanged(nameof(ToggleHoursCommand));
                RaisePropertyChanged(nameof(Links));
            }
        }

        public FAPageDetailAboutViewModel(ICoreServices coreServices,
                                              IFAPagesHelper faPagesHelper,
                                              ILinksViewModelComponent links,
                                              IAddressHelper addressHelper,
                                              IDetailsNavigationService detailsNavigationService,
                                              IContextMenu contextMenu,
                                              IPostCreationFlowService postCreationFlow,
                                              IMvxHelper mvxHelper) : base(coreServices)
        {
            _fAPagesHelper = faPagesHelper;
            _addressHelper = addressHelper;
            _detailsNavigationService = detailsNavigationService;
            _contextMenu = contextMenu;
            _postCreationFlow = postCreationFlow;
            Links = links;
            ToggleHoursCommand = new FAMvxCommand(ToggleHours, () => CanToggleHours);
            ShowMapCommand = new FAMvxAsyncCommand(ShowMapAsync);
            EntitySelectedOnTextCommand = new FAMvxAsyncCommand<FAEntity>(EntitySelectedOnText);
            ShowPostCreationOptionsCommand = new FAMvxCommand(ShowPostCreationOptions);

            // Screen-view tracking is turned on with a fixed view name that is shared by every
            // page.
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Page Detail - About";

            ShowGenericPostTooltipInteraction = mvxHelper.CreateInteraction();
        }

        /// <summary>
        /// The parameters are kept for SaveStateToBundle, and then the FAPage setter loads the page
        /// and notifies bindings.
        /// </summary>
        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
            FAPage = parameter.FAPage;
        }

        private Task EntitySelectedOnText(FAEntity enity)
        {
            // ExecuteProtected wraps the navigation. The source value tells the details screen
            // that the entity was tapped in this page's description.
            return ExecuteProtected(async () =>
            {
                var detailsPreferences = new DetailsPreferences
                {
                    Source = NavigationSources.BUSINESS_PAGE_DETAILS_DESCRIPTION
                };
                await _detailsNavigationService.ShowDetailsAsync(enity, detailsPreferences);
            });
        }

        private void ShowPostCreationOptions()
        {
            ExecuteProtected(() =>
            {
                // Without a page, no menu is shown, because each menu action needs the page to
                // build a community.
                if (_faPage == null)
                {
                    return;
                }

                // The menu lists four choices in a fixed order: catch, fishing spot, report and
                // generic post. Each one calls CreatePost with its own post type.
                var options = new List<MenuItem>();
                options.Add(new MenuItem { Title = Strings.LogACatch, Action = async () => await CreatePost(AddPostTypes.Catch) });
                options.Add(new MenuItem { Title = Strings.MarkAFishingSpot, Action = async () => await CreatePost(AddPostTypes.FishingSpot) });
                options.Add(new MenuItem { Title = Strings.LogAFishingReport, Action = async () => await CreatePost(AddPostTypes.Report) });
                options.Add(new MenuItem { Title = Strings.AddAPost, Action = async () => await CreatePost(AddPostTypes.Generic) });

                _contextMenu.Show(new MenuArgs
                {
                    Title = string.Empty,
                    Items = options,
                });
            });
        }

        /// <summary>
        /// The page is converted to a community so the new post is tied to this page, and the
        /// source marks the plus button as the entry point. The method is virtual, so subclasses
        /// can change how a post is started.
        /// </summary>
        protected virtual async Task CreatePost(AddPostTypes postType)
        {
            await _postCreationFlow.StartNewPost(postType, new PostCreationConfig
            {
                Community = _faPage.ToCommunity(),
                Source = NavigationSources.BUSINESS_PAGE_DETAILS_PLUS_BUTTON
            });
        }

        /// <summary>
        /// The links component calls this when a link is tapped. It logs a marketing event with the
        /// page's response id, the current user id, the link type as text and the page id.
        /// </summary>
        public void NavigationCallback(ConnectOptions website)
        {
            MarketingTracker.TrackEvent("engagement_page_url_tap", new Dictionary<string, object> {
                { "impression_id", _faPage.ResponseId },
                { "screen", "Page Profile" },
                { "user_id", Preferences.UserId },
                { "url_type", website.ToString() },
                { "page_id", _faPage.Id}
            });
        }

        private async Task ShowMapAsync()
        {
            try
            {
                // A page without a location does nothing. Latitude and Longitude are read with
                // .Value, so a location with either value missing throws, and the catch below logs
                // it.
                if (_faPage.Location == null)
                {
                    return;
                }

                // The picker opens read-only, with IsEditing set to false, using the embedded
                // map's default map type and zoom level and the page name as its title.
                await NavigationService.Navigate<ExactLocationPickerViewModel, ExactLocationPickerViewModel.Parameters>(new ExactLocationPickerViewModel.Parameters
                {
                    Coordinates = new Coordinate { Latitude = _faPage.Location.Latitude.Value, Longitude = _faPage.Location.Longitude.Value },
                    Title = _faPage.Name,
                    MapType = EmbeddedMapViewModelComponent.DefaulEmbbededMapType,
                    ZoomLevel = EmbeddedMapViewModelComponent.DefaultEmbbededMapZoomLevel,
                    IsEditing = false
                });
            }
            catch (Exception ex)
            {
                // Exceptions are logged rather than rethrown, so a failed navigation does not
                // surface through the async command.
                Log.Exception(ex);
            }
        }

        private void SetOpenHoursFromModel(FAPageCustomBusinessHours customBusinessHours)
        {
            // With no custom hours, the day strings keep whatever values they already had.
            if (customBusinessHours == null)
            {
                return;
            }

            // Each day's text comes from the helper, which formats that day's opening and closing
            // hour into one range string.
            MondayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.MondayOpeningHour, customBusinessHours.MondayClosingHour);
            TuesdayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.TuesdayOpeningHour, customBusinessHours.TuesdayClosingHour);
            WednesdayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.WednesdayOpeningHour, customBusinessHours.WednesdayClosingHour);
            ThursdayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.ThursdayOpeningHour, customBusinessHours.ThursdayClosingHour);
            FridayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.FridayOpeningHour, customBusinessHours.FridayClosingHour);
            SaturdayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.SaturdayOpeningHour, customBusinessHours.SaturdayClosingHour);
            SundayHours = _fAPagesHelper.GetOpenRange(customBusinessHours.SundayOpeningHour, customBusinessHours.SundayClosingHour);
        }

        private void ToggleHours()
        {
            HideHours = !HideHours;
        }

        /// <summary>
        /// The whole Parameters object, including the page, is stored as JSON under BundleKey so
        /// the screen can be rebuilt without fetching the page again.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Other keys are ignored. For this key the JSON becomes Parameters again, and Prepare
            // restores both _parameters and FAPage, which raises all the change notifications.
            if (bundleKey == BundleKey)
            {
                var p = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
                Prepare(p);
            }
        }
    }
}
