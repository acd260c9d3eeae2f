using RenvaRex.Core.Models.Announcements;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Announcements
{
    /// <summary>
    /// In-app messages waiting for the user, and their impressions.
    /// </summary>
    public interface IInAppMessageService
    {
        Task<IList<InAppMessage>?> GetPendingInAppMessages(CancellationToken cancellationToken);

        Task PostInAppMessageImpression(string id, CancellationToken cancellationToken);
    }
}
