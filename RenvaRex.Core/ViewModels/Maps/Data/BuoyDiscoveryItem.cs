/*
 * A buoy entry of the discover lists, carrying only the shared DiscoveryItem fields.
 */
namespace RenvaRex.Core.ViewModels.Maps.Data;

public class BuoyDiscoveryItem : DiscoveryItem
{
}
