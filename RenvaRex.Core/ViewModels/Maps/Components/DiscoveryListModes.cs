/*
 * Discovery results layout: List, the enum default, or Grid.
 */
namespace RenvaRex.Core.ViewModels.Maps.Components;

public enum DiscoveryListModes
{
    List,
    Grid
}
