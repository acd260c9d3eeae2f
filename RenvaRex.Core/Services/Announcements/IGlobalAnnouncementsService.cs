/*
 * Contract for reading global announcements, either the current one or one by id, and posting a
 * user action against an announcement identified by id.
 */
using RenvaRex.Core.Models.Announcements;
using System.Threading;
using System.Threading.Tasks;

namespace RenvaRex.Core.Services.Announcements;

public interface IGlobalAnnouncementsService
{

    Task<GlobalAnnouncement> GetCurrentAnnouncement(CancellationToken cancellationToken);

    Task<GlobalAnnouncement> GetAnnouncement(string id, CancellationToken cancellationToken);

    Task<object> PostAnnouncementAction(string id, GlobalAnnouncementActions action, CancellationToken cancellationToken);


}
