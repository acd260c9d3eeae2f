/*
 * Lists the categories of map mode, from Freshwater and Saltwater through Navigation and Poi.
 */
namespace RenvaRex.Core.Models.Maps;

public enum MapModeCategory
{
    Freshwater,
    Saltwater,
    Diving,
    Shellfish,
    Navigation,
    Poi
}
