/*
 * Shows a layers disclaimer when needed, returning a bool asynchronously.
 */
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface ILayersDisclamerDisplayer
{
    Task<bool> ShowDisclaimerIfNecessary(MapDataSettings mapDataSettings);
}
