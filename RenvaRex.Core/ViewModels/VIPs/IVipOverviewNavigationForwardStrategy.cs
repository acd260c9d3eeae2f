/*
 * Declares one async step that navigates onward for a chosen in-app product.
 */
namespace RenvaRex.Core.ViewModels.VIPs;

using RenvaRex.Core.Models.Monetization;

public interface IVipOverviewNavigationForwardStrategy
{
	Task Navigate(InAppProduct inAppProduct);
}
