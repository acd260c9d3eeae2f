/*
 * Membership checks and feature gating. Callers can ask whether a feature or membership type is
 * enabled, and whether to advertise VIP generally or at a given placement. They can open the
 * upgrade overview directly or through a command that takes a feature and placement pair.
 * ExecuteIf takes a feature, a placement and an async action.
 */
using RenvaRex.Core.Services.Memberships;
using MvvmCross.Commands;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.ViewModels.Components
{
    public interface IMembershipLevelViewModelComponent
    {
        IMvxCommand<(Feature? feature, MembershipDiscoveryPlacements placement)> NavigateToUpgradeOverviewCommand { get; }

        bool ShouldAdvertiseVip { get; }
        bool ShouldAdvertiseAt(MembershipDiscoveryPlacements placement);
        void Initialize(MembershipDiscoveryPlacements? mainPlacement, CancellationToken cancellationToken);
        Task ExecuteIf(Feature feature, MembershipDiscoveryPlacements mainPlacement, Func<Task> action);
        Task NavigateToUpgradeOverviewAsync(Feature? feature, MembershipDiscoveryPlacements placement);
        bool IsFeatureEnabled(Feature feature);
        bool IsMembershipEnabled(MembershipType membershipType);
    }
}
