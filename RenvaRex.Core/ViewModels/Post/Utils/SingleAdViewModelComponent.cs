/*
 * Drives a single banner ad slot, and Initialize must run first: it creates a loader and a
 * connector on the ads coordinator. The coordinator's callbacks then set or clear AdItemViewModel.
 * ReadyToDisplayAd records the display ids, clears the slot and asks the connector to attach.
 * Cancelling the alive token hands the loader back and disposes the coordinator.
 */
using System;
using System.Threading;
using RenvaRex.Core.Models.Marketing;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities.Marketing;
using RenvaRex.Core.Utilities.Marketing.Data;
using MvvmCross;
using MvvmCross.ViewModels;

namespace RenvaRex.Core.ViewModels.Post.Utils
{
    public class SingleAdViewModelComponent : MvxNotifyPropertyChanged, IAdConnectedItem, ISingleAdViewModelComponent, IBannerAdsViewModelComponent
    {
        #region Members

        private readonly IAdsCoordinator<Object> _adsCoordinator;
        private readonly IAdsDataExtractor _adsDataExtractor;
        private readonly IAdsLoaderFactory _adsLoaderFactory;
        private readonly IMembershipLevelService _membershipLevelService;

        private IAdsLoader _adsLoader;
        private MembershipDiscoveryPlacements _membershipPlacement;

        private string _placeholderId;
        private string _responseId;

        private AdItemViewModel _adData;

        #endregion

        #region Properties

        public AdItemViewModel AdItemViewModel
        {
            get => _adData;
            set
            {
                SetProperty(ref _adData, value);
                // DisplayGetVIP is computed from _adData, so bindings must be told to re-read it
                // whenever the ad item changes.
                RaisePropertyChanged(() => DisplayGetVIP);
            }
        }

        /// <summary>
        /// This is true only when an ad item exists, its ad is not Pending, and the membership
        /// service allows ads for the placement stored by Initialize.
        /// </summary>
        public bool DisplayGetVIP =>
            _adData != null &&
            _adData.Ad?.AdType != AdType.Pending &&
            _membershipLevelService.IsAdvertisable(_membershipPlacement);

        public IAdConnector AdConnector { get; set; }

        public AdBannerSize AdBannerSize { get; } = new AdBannerSize();

        #endregion

        #region Constructor

        public SingleAdViewModelComponent(IAdsLoaderFactory adsLoaderFactory, IAdsDataExtractor adsDataExtractor,
            IAdsCoordinator<Object> adsCoordinator, IMembershipLevelService membershipLevelService)
        {
            _adsCoordinator = adsCoordinator;
            _adsDataExtractor = adsDataExtractor;
            _adsLoaderFactory = adsLoaderFactory;
            _membershipLevelService = membershipLevelService;
        }

        #endregion

        #region Public

        /// <summary>
        /// Creates the loader for the ad unit and connects this slot to the coordinator; both are
        /// given back when aliveToken is cancelled.
        /// </summary>
        public void Initialize(string adUnit, MembershipDiscoveryPlacements membershipPlacement, CancellationToken aliveToken)
        {
            _membershipPlacement = membershipPlacement;
            _adsLoader = _adsLoaderFactory.Create(new AdLoaderSettings { AdUnits = new[] { adUnit } });
            // The coordinator is set up for one slot. It fills the slot through UpdateWithAd and
            // empties it through UpdateAsPlaceholder, and the third callback does nothing.
            _adsCoordinator.Setup(1, UpdateWithAd, UpdateAsPlaceholder, (_, _, _) => System.Threading.Tasks.Task.CompletedTask);
            AdConnector = _adsCoordinator.NewConnector(_adsLoader, this, aliveToken);
            // Cancellation runs Dispose, which returns the loader to the factory it came from.
            aliveToken.Register(Dispose);
        }

        public void ReadyToDisplayAd(String placeholderId, String responseId)
        {
            // A repeated or null responseId is ignored, so a second notice for the same response
            // does not clear an ad that is already showing.
            if (_responseId == responseId || responseId == null) return;

            _placeholderId = placeholderId;
            _responseId = responseId;

            // The slot is cleared before attaching. The ids stored above are stamped onto the next
            // item that UpdateWithAd builds.
            UpdateAsPlaceholder(null);

            AdConnector?.WillAttach(AdListDirection.Down);
        }

        public void RefreshAd()
        {
            _adsCoordinator.RefreshAds();
        }

        public IUnifiedAdData GetAdData()
        {
            return AdItemViewModel;
        }

        #endregion

        #region Private

        private void UpdateWithAd(Object a, Ad ad, CancellationToken cancellationToken)
        {
            // Each new item gets its text fields from the data extractor and its ids from the
            // latest ReadyToDisplayAd call.
            AdItemViewModel = new AdItemViewModel
            {
                Ad = ad,
                Id = _adsDataExtractor.GetId(ad),
                Identity = _adsDataExtractor.GetIdentity(ad),
                Title = _adsDataExtractor.GetTitle(ad),
                Description = _adsDataExtractor.GetDescription(ad),
                ActionText = _adsDataExtractor.GetCTAText(ad),
                PlaceholderId = _placeholderId,
                ResponseId = _responseId
            };
        }

        private void UpdateAsPlaceholder(Object a)
        {
            AdItemViewModel = null;
        }

        private void Dispose()
        {
            _adsLoaderFactory.Return(_adsLoader);
            _adsLoader = null;
            _adsCoordinator?.Dispose();
        }

        #endregion
    }
}
