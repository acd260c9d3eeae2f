/*
 * An external app that opens to share an IShareMessage and reports, from a list of media types,
 * whether it can handle the request.
 */
using System.Collections.Generic;
using RenvaRex.Core.Utilities.Sharing;

namespace RenvaRex.Core.Utilities.ExternalApps
{
    public interface ISharingApp : IExternalApp
    {
        void OpenForSharing(IShareMessage message);
        bool CanHandleSharingRequest(IList<SharingMediaTypes> sharingMediaTypes);
    }
}
