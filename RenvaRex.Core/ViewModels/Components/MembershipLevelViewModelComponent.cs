using System;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;

namespace RenvaRex.Core.ViewModels.Components
{
    /// <summary>
    /// A screen's view of the membership: whether a feature is unlocked, and the upsell to the
    /// upgrade overview when it is not. ShouldAdvertiseVip follows the membership levels while the
    /// screen lives (the token given to Initialize).
    /// </summary>
    public class MembershipLevelViewModelComponent : BaseViewModelComponent, IMembershipLevelViewModelComponent
    {
        private MembershipDiscoveryPlacements? _mainPlacement;
        private MvxSubscriptionToken _levelsChangedToken;

        public MembershipLevelViewModelComponent(ICoreServices coreServices) : base(coreServices)
        {
            NavigateToUpgradeOverviewCommand = new FAMvxAsyncCommand<(Feature? feature, MembershipDiscoveryPlacements placement)>(
                args => NavigateToUpgradeOverviewAsync(args.feature, args.placement));
        }

        private IMembershipLevelService MembershipService => _coreServices.MembershipService;

        public IMvxCommand<(Feature? feature, MembershipDiscoveryPlacements placement)> NavigateToUpgradeOverviewCommand { get; }

        /// <summary>
        /// False without a main placement.
        /// </summary>
        public bool ShouldAdvertiseVip => _mainPlacement.HasValue && ShouldAdvertiseAt(_mainPlacement.Value);

        public bool ShouldAdvertiseAt(MembershipDiscoveryPlacements placement) => MembershipService.IsAdvertisable(placement);

        public void Initialize(MembershipDiscoveryPlacements? mainPlacement, CancellationToken cancellationToken)
        {
            _mainPlacement = mainPlacement;

            _levelsChangedToken?.Dispose();
            _levelsChangedToken = _coreServices.Messenger.Subscribe<MembershipLevelsChangedMessage>(_ => RaisePropertyChanged(nameof(ShouldAdvertiseVip)));
            cancellationToken.Register(() => _levelsChangedToken?.Dispose());

            RaisePropertyChanged(nameof(ShouldAdvertiseVip));
        }

        /// <summary>
        /// Runs the action when the feature is unlocked; otherwise opens the upgrade overview for it.
        /// </summary>
        public Task ExecuteIf(Feature feature, MembershipDiscoveryPlacements mainPlacement, Func<Task> action) =>
            IsFeatureEnabled(feature) ? action() : NavigateToUpgradeOverviewAsync(feature, mainPlacement);

        public Task NavigateToUpgradeOverviewAsync(Feature? feature, MembershipDiscoveryPlacements placement) =>
            feature.HasValue
                ? MembershipService.NavigateToUpgradeOverviewAsync(feature.Value, placement)
                : MembershipService.NavigateToUpgradeOverviewAsync(placement);

        public bool IsFeatureEnabled(Feature feature) => MembershipService.IsEnabled(feature);

        public bool IsMembershipEnabled(MembershipType membershipType) => MembershipService.IsEnabled(membershipType);
    }
}
