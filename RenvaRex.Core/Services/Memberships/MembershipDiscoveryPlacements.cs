namespace RenvaRex.Core.Services.Memberships;

/// <summary>
/// Places in the app where the VIP membership can be advertised; each names the screen and the
/// item that leads to the upgrade overview.
/// </summary>
public enum MembershipDiscoveryPlacements
{
    VipMoreMenuCard,
    VipMapBadge,
    VipMapModesCreateNewMapMode,
    VipMapModesCustomItem,
    VipMapModesRenvaRexVipItem,
    VipMapToolsWaypoints,
    VipMapWeatherLayers,
    VipMapWeatherLayersCard,
    VipMapActionToolbarCatchesItem,
    VipMapActionToolbarContoursItem,
    VipMapActionToolbarFishingSpotsItem,
    VipMapActionToolbarNauticalChartsItem,
    VipMapActionToolbarNavionicsItem,
    VipMapActionToolbarPostsItem,
    VipMapActionToolbarReportsItem,
    VipMapActionToolbarShadedReliefItem,
    VipMapActionToolbarWaterFlowDirectionItem,
    VipMapActionToolbarWaypointsItem,
    VipMapLayersAndPinsContours,
    VipMapLayersAndPinsNauticalCharts,
    VipMapLayersAndPinsNavionics,
    VipMapLayersAndPinsPublicLands,
    VipMapLayersAndPinsSatellite3D,
    VipMapLayersAndPinsShadedRelief,
    VipMapLayersAndPinsWaterFlowDirection,
    VipAnglerWaypointsCard,
    VipPostInsightsButton,
    VipBannerAdsComments,
    VIPFindOutMoreOnboardingComplete,
    VIPFindOutMoreRegistrationComplete,
}
