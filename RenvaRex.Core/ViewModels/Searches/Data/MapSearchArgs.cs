/*
 * Location search arguments that add a selected tag, a map region and the user's coordinates to
 * SearchArgs.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Searches.Data;

public class MapSearchArgs : SearchArgs
{
    public string SelectedTag { get; set; }

    public MapRegion MapRegion { get; set; }

    public Coordinate MyLocation { get; set; }
}
