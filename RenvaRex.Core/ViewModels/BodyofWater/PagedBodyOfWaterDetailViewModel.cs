/*
 * Shows one body of water in tabs, driven by the Parameters passed to Prepare or read back from
 * the saved bundle. Initialize first fills the name and photo from those parameters so the screen
 * has content at once. It then builds the tabs, fetches the profile, and swaps in the profile's
 * name and map image. Each tab gets only the water's id and name, so the tabs do not wait for the
 * profile. The parameters are saved as JSON with the screen state and read back under the same
 * key.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.BodyOfWater;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Models.Locations;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Galleries;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.BodyofWater
{
    /// <summary>
    /// A body of water's screen: its name and map image from the loaded profile, the species
    /// caught there and its posts in tabs. Source names where the screen was opened from, for
    /// tracking.
    /// </summary>
    public class PagedBodyOfWaterDetailViewModel : BaseDetailsViewModel, IMvxViewModel<PagedBodyOfWaterDetailViewModel.Parameters>
    {
        /// <summary>
        /// Resolves to "PagedBodyOfWaterDetailViewModelBundleKey"; SaveStateToBundle and
        /// OnSerializedDataRestored must use this same key for the parameters to come back.
        /// </summary>
        private const string BundleKey = nameof(PagedBodyOfWaterDetailViewModel) + "BundleKey";

        private readonly IBodyOfWaterService _bodyOfWaterService;
        private Parameters _parameters;
        private BodyOfWaterDetailModel _profile;
        private Media _photo;

        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        /// <summary>
        /// The loaded profile's name wins; before the profile arrives, or when it has no name, the
        /// name passed in is shown.
        /// </summary>
        public string Title => _profile?.Name ?? _parameters?.Name;

        public Media Photo
        {
            get => _photo;
            private set => SetProperty(ref _photo, value);
        }

        public BodyOfWaterDetailModel Profile
        {
            get => _profile;
            private set
            {
                // Title depends on the profile, so its change is raised here too; without it a
                // bound title would keep showing the passed name.
                SetProperty(ref _profile, value);
                RaisePropertyChanged(nameof(Title));
            }
        }

        public PagedBodyOfWaterDetailViewModel(
            ICoreServices coreServices,
            IMessageViewModelComponent messageViewModelComponent,
            IMvxHelper mvxHelper,
            IBodyOfWaterService bodyOfWaterService)
            : base(coreServices, messageViewModelComponent, mvxHelper)
        {
            _bodyOfWaterService = bodyOfWaterService;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Water Detail";
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The parameters must already be set, by Prepare or by the bundle restore; the passed
            // name and photo show until the profile loads.
            ViewName = _parameters.Name;
            Photo = _parameters.Photo;

            try
            {
                MessageViewModelComponent.ShowMessage = false;
                // Tabs are built only once; if Initialize runs again, the existing pages and the
                // selected tab are kept.
                if (Pages == null)
                {
                    CreatePages();
                }

                // The tabs already exist at this point, so a failing profile request leaves them
                // in place and only the header keeps the passed values.
                Profile = await _bodyOfWaterService.GetBodyOfWaterProfileAsync(_parameters.Id, _parameters.Coordinate, _cancellationTokenSource.Token);
                ViewName = Title;
                // A profile without a map image keeps the photo that was passed in.
                Photo = _profile?.MapImage ?? Photo;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                ShowInlineError(ex);
            }
        }

        private void CreatePages()
        {
            Pages = new MvxObservableCollection<Page>
            {
                new Page<BodyOfWaterSpeciesViewModel, BodyOfWaterSpeciesViewModel.Parameters>(
                    "Species", "Species", AliveToken, new BodyOfWaterSpeciesViewModel.Parameters(_parameters.Id, _parameters.Name)),
                CreateGalleryPage("Catches", EntityType.Catch),
                CreateGalleryPage("Fishing Spots", EntityType.Location),
                CreateGalleryPage("Fishing Reports", EntityType.Report),
                CreateGalleryPage("Posts", EntityType.PhotoPost),
            };
            // Opens on the first tab, Species.
            PageIndex = 0;
        }

        /// <summary>
        /// The tab id is the enum name, for example EntityType.Report gives "Report", while the
        /// title is only displayed; every gallery is tied to this water by its id and name.
        /// </summary>
        private Page CreateGalleryPage(string title, EntityType postType)
            => new Page<GalleryViewModel, GalleryViewModel.Parameters>(title, postType.ToString(), AliveToken, new GalleryViewModel.Parameters
            {
                CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                {
                    DataEntityType = postType,
                    ParentEntityType = EntityType.BodyOfWater,
                    EntityId = _parameters.Id,
                    EntityName = _parameters.Name,
                },
                EntityType = postType,
                ViewNameForScreenTracking = $"Water Detail - {title}",
            });

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            if (bundleKey == BundleKey)
            {
                // Keys other than BundleKey are ignored here.
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        public class Parameters
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public Media Photo { get; set; }
            public Coordinate Coordinate { get; set; }

            /// <summary>
            /// Where the screen was opened from, for tracking.
            /// </summary>
            public string Source { get; set; }

            public Parameters()
            {
            }

            public Parameters(string id, string name, Media photo)
            {
                Id = id;
                Name = name;
                Photo = photo;
            }

            /// <summary>
            /// A null location gives a null id, name and coordinate; otherwise its latitude and
            /// longitude become the coordinate sent with the profile request.
            /// </summary>
            public Parameters(Location location)
                : this(location?.Id, location?.Name, null)
            {
                Coordinate = location == null ? null : new Coordinate(location.Latitude, location.Longitude);
            }
        }
    }
}
