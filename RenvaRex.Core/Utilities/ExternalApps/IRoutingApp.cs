/*
 * An external app that can be opened to route to a destination Coordinate.
 */
using RenvaRex.Core.Models;

namespace RenvaRex.Core.Utilities.ExternalApps
{
    public interface IRoutingApp : IExternalApp
    {
        void OpenForRouting(Coordinate destination);
    }
}
