/*
 * Gives display labels for map-mode categories: most equal the member name, Poi expands to "POI
 * (Point of Interest)", and unlisted values fall back to ToString.
 */
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.Utilities.Extensions;
public static class MapModeCategoryExtensions
{
    public static string GetName(this MapModeCategory category)
    {
        return category switch
        {
            MapModeCategory.Freshwater => "Freshwater",
            MapModeCategory.Saltwater => "Saltwater",
            MapModeCategory.Diving => "Diving",
            MapModeCategory.Shellfish => "Shellfish",
            MapModeCategory.Navigation => "Navigation",
            MapModeCategory.Poi => "POI (Point of Interest)",
            _ => category.ToString()
        };
    }
}
