/*
 * Covers set-up, a cancellable try at showing a pending announcement that returns a bool,
 * recording an action or close with its link details, and showing one by id.
 */
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Announcements;

namespace RenvaRex.Core.Utilities.Announcements;

public interface IGlobalAnnouncementsManager
{
	void Initialize();

	Task<bool> ShowPendingAnnouncementIfConditionsAreMet(CancellationToken cancellationToken);

	Task ActionExecuted(string announcementId, string impressionId, bool isCloseAction, string actionText, string actionLink, UrlType? actionLinkType, GlobalAnnouncementActions actionValue, CancellationToken cancellationToken);

	Task ShowAnnouncement(string announcementId);
}
