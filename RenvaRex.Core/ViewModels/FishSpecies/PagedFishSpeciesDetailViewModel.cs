/*
 * Shows one fish species, first from its navigation parameters and then from the loaded profile.
 * Prepare stores the parameters. Initialize shows their title and photo at once, creates the four
 * post tabs once, and then loads the profile, which replaces the title and the photo. The
 * parameters are saved to the state bundle as JSON and read back when restored, so the screen can
 * be rebuilt from its id. A failed load is logged and shown inline, while the tabs and the
 * parameter values stay.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.FishSpecies;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Tabs;
using RenvaRex.Core.ViewModels.CatchStats.Strategies;
using RenvaRex.Core.ViewModels.Components;
using RenvaRex.Core.ViewModels.Galleries;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.FishSpecies
{
    /// <summary>
    /// A fish species' screen: its name and photo, shown at once from the parameters and then
    /// from the loaded profile, with the species' posts in tabs.
    /// </summary>
    public class PagedFishSpeciesDetailViewModel : BaseDetailsViewModel, IMvxViewModel<PagedFishSpeciesDetailViewModel.Parameters>
    {
        /// <summary>
        /// Built from the class name, so it does not clash with keys other view models store.
        /// </summary>
        private const string BundleKey = nameof(PagedFishSpeciesDetailViewModel) + "BundleKey";

        private readonly IFishSpeciesService _fishSpeciesService;
        private Parameters _parameters;
        private FishSpeciesDetailModel _profile;
        private Media _photo;

        /// <summary>
        /// Holds the single key this class saves and reads back.
        /// </summary>
        protected override IList<string> BundleKeys { get; set; } = new List<string> { BundleKey };

        /// <summary>
        /// Uses the parameter title until a profile with a name is loaded.
        /// </summary>
        public string Title => _profile?.Name ?? _parameters?.Title;

        public Media Photo
        {
            get => _photo;
            private set => SetProperty(ref _photo, value);
        }

        public FishSpeciesDetailModel Profile
        {
            get => _profile;
            private set
            {
                SetProperty(ref _profile, value);
                // Title is derived from the profile, so its change has to be raised by hand.
                RaisePropertyChanged(nameof(Title));
            }
        }

        public PagedFishSpeciesDetailViewModel(
            ICoreServices coreServices,
            IMessageViewModelComponent messageViewModelComponent,
            IMvxHelper mvxHelper,
            IFishSpeciesService fishSpeciesService)
            : base(coreServices, messageViewModelComponent, mvxHelper)
        {
            _fishSpeciesService = fishSpeciesService;
            ShouldTrackScreenView = true;
            ViewNameForScreenTracking = "Fish Species Detail";
        }

        public void Prepare(Parameters parameter)
        {
            _parameters = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs before the try, so Prepare or a restore must already have set _parameters.
            ViewName = _parameters.Title;
            Photo = _parameters.Photo;

            try
            {
                MessageViewModelComponent.ShowMessage = false;
                // Keeps the existing tabs if Initialize runs again.
                if (Pages == null)
                {
                    CreatePages();
                }

                Profile = await _fishSpeciesService.GetFishSpeciesProfileAsync(_parameters.Id, _cancellationTokenSource.Token);
                ViewName = Title;
                // Keeps the current photo when the profile or its cover photo is null. For
                // example, a parameter photo stays shown if the profile has no cover.
                Photo = _profile?.CoverPhotoMedia ?? Photo;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                ShowInlineError(ex);
            }
        }

        private void CreatePages()
        {
            // The tabs appear in this order, and the first one, Catches, is selected.
            Pages = new MvxObservableCollection<Page>
            {
                CreateGalleryPage("Catches", EntityType.Catch),
                CreateGalleryPage("Fishing Spots", EntityType.Location),
                CreateGalleryPage("Fishing Reports", EntityType.Report),
                CreateGalleryPage("Posts", EntityType.PhotoPost),
            };
            PageIndex = 0;
        }

        /// <summary>
        /// Each tab's gallery is limited to one post type linked to this species' id. The name
        /// comes from the parameters, because the tabs are created before the profile loads.
        /// </summary>
        private Page CreateGalleryPage(string title, EntityType postType)
            => new Page<GalleryViewModel, GalleryViewModel.Parameters>(title, postType.ToString(), AliveToken, new GalleryViewModel.Parameters
            {
                CatchStatsStrategyBundle = new CatchStatsEntityStrategyBundle
                {
                    DataEntityType = postType,
                    ParentEntityType = EntityType.FishSpecies,
                    EntityId = _parameters.Id,
                    EntityName = _parameters.Title,
                },
                EntityType = postType,
                ViewNameForScreenTracking = $"Fish Species Detail - {title}",
            });

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            bundle.Data[BundleKey] = CoreServices.JsonService.SerializeObject(_parameters);
        }

        protected override void OnSerializedDataRestored(string bundleKey, string serializedParameter)
        {
            // Keys that belong to other classes are ignored here.
            if (bundleKey == BundleKey)
            {
                _parameters = CoreServices.JsonService.DeserializeObject<Parameters>(serializedParameter);
            }
        }

        public class Parameters
        {
            public string Id { get; set; }
            public string Title { get; set; }
            public Media Photo { get; set; }

            /// <summary>
            /// Lets the JSON deserializer create an instance when the saved parameters are
            /// restored.
            /// </summary>
            public Parameters()
            {
            }

            public Parameters(string id, string title, Media photo)
            {
                Id = id;
                Title = title;
                Photo = photo;
            }
        }
    }
}
