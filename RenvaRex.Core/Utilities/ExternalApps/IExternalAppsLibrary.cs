/*
 * Looks up an external app by id and lists the routing apps, or the sharing apps that fit a given
 * list of media types to share.
 */
using System.Collections.Generic;

namespace RenvaRex.Core.Utilities.ExternalApps
{
    public interface IExternalAppsLibrary
    {
        IExternalApp Get(ExternalAppIds app);
        IEnumerable<IRoutingApp> GetRoutingApps();
        IEnumerable<ISharingApp> GetSharingApps(IList<SharingMediaTypes> mediaTypesToBeShared);
    }
}
