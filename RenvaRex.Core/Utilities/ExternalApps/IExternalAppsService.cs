/*
 * Opens an app by URL and reports whether an app can be used. For a given app it also returns
 * delegates: one that routes to a Coordinate, one that shares an IShareMessage, and one that
 * checks a list of media types against the app's sharing restriction.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models;
using RenvaRex.Core.Utilities.Sharing;

namespace RenvaRex.Core.Utilities.ExternalApps
{
    public interface IExternalAppsService
    {
        void OpenApp(string url);
        bool CanUseApp(ExternalAppIds appId);
        Action<Coordinate> GetOpenForRoutingImpl(ExternalAppIds appId);
        Action<IShareMessage> GetOpenForSharingImpl(ExternalAppIds appId);
        Func<IList<SharingMediaTypes>, bool> GetSharingRestrictionImpl(ExternalAppIds appId);
    }
}
