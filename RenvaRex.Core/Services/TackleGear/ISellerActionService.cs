using RenvaRex.Core.Models.Common;
using RenvaRex.Core.Models.TackleGear;
using RenvaRex.Core.ViewModels.TackleGear.Utils;

namespace RenvaRex.Core.Services.TackleGear;

/// <summary>
/// Leads the user from gear to a seller, going straight to the store when only one is offered.
/// </summary>
public interface ISellerActionService
{
    /// <summary>
    /// Will show store options and in case only one option is given it will navigate directly after authorization to it
    /// </summary>
    Task BuyNowAsync(GearSummaryItemViewModel gearSummary, TrackingContext context);

    /// <summary>
    /// Will show store options and in case only one option is given it will navigate directly after authorization to it
    /// </summary>
    Task BuyNowAsync(GearSummary gearSummary, TrackingContext context);
    /// <summary>
    /// Will show store options and in case only one option is given it will navigate directly after authorization to it
    /// </summary>
    Task BuyNowAsync(TackleGearProduct product, TrackingContext context);

    /// <summary>
    /// Will show store options and in case only one option is given it will navigate directly after authorization to it
    /// </summary>
    Task BuyNowAsync(IReadOnlyList<Seller> stores, string productName, string productId, TrackingContext context);

    /// <summary>
    /// Method will not examine the Seller action object. It is assumed it has been handled by earlier methods of the service
    /// </summary>
    Task BuyNowAsync(Seller store, TrackingContext context);
}
