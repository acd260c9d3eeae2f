/*
 * QA feature ids with explicit values, none of which are shared with NonAdvertisableFeatures.
 */
namespace RenvaRex.Core.ViewModels.QaBackdoor;

public enum AdvertisableFeatures
{
    AdFree = 1,
    PostInsights = 14,
    LongVideo10 = 4,
    VipGroup = 2,
}
