/*
 * Exposes a Queue of MapPosition values. Queue is a reference type, so callers change it directly.
 */
using System.Collections.Generic;
using RenvaRex.Core.ViewModels.Components.Map;

namespace RenvaRex.Core.Utilities.Maps
{
    public interface IMapMoveMessageQueue
    {
        Queue<MapPosition> Queue { get; }
    }
}
