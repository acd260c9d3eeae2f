using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Announcements;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Announcements;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.Utilities.Announcements;

/// <summary>
/// Shows the announcement in effect once per session start (through the communications
/// coordinator, so it never overlaps another popup) and a given one on request (a deep link).
/// The user's answer is sent to the server and tracked; the main action opens the announcement's
/// link when it has one.
/// </summary>
public class GlobalAnnouncementsManager : IGlobalAnnouncementsManager
{
	public const string ActionEvent = "global_announcement_action";

	private readonly IGlobalAnnouncementsService _globalAnnouncementsService;
	private readonly IGlobalCommunicationsCoordinator _globalCommunicationsCoordinator;
	private readonly SessionManagement.ISessionTracker _sessionTracker;
	private readonly IUserInteraction _userInteraction;
	private readonly ISharingPlugin _sharingPlugin;
	private readonly IMarketingTracker _marketingTracker;
	private readonly IPreferences _preferences;
	private readonly ILog _log;

	public GlobalAnnouncementsManager(IGlobalAnnouncementsService globalAnnouncementsService, IGlobalCommunicationsCoordinator globalCommunicationsCoordinator,
		SessionManagement.ISessionTracker sessionTracker, IUserInteraction userInteraction, ISharingPlugin sharingPlugin, IMarketingTracker marketingTracker,
		IPreferences preferences, ILog log)
	{
		_globalAnnouncementsService = globalAnnouncementsService;
		_globalCommunicationsCoordinator = globalCommunicationsCoordinator;
		_sessionTracker = sessionTracker;
		_userInteraction = userInteraction;
		_sharingPlugin = sharingPlugin;
		_marketingTracker = marketingTracker;
		_preferences = preferences;
		_log = log;
	}

	/// <summary>
	/// Shows the pending announcement at the start of each session of a signed-in user.
	/// </summary>
	public void Initialize()
	{
		// Signed-out users are skipped. The coordinator allows one communication per session and
		// swallows exceptions, so a failed fetch never reaches the session tracker. The call is
		// not awaited, so this handler returns before anything is shown.
		_sessionTracker.AddSessionCreatedHandler(session =>
		{
			if (string.IsNullOrEmpty(_preferences.UserId))
				return;

			_ = _globalCommunicationsCoordinator.ExecuteGlobalCommunication(
				() => ShowPendingAnnouncementIfConditionsAreMet(CancellationToken.None),
				shouldHonorOneCommunicationPerSession: true,
				shouldEncapsulateExceptions: true,
				name: nameof(GlobalAnnouncementsManager));
		}, 50);
	}

	public async Task<bool> ShowPendingAnnouncementIfConditionsAreMet(CancellationToken cancellationToken)
	{
		var announcement = await _globalAnnouncementsService.GetCurrentAnnouncement(cancellationToken);
		// Cancellation is checked after the fetch, so a request cancelled while waiting shows
		// nothing. An announcement without an id is skipped because the answer is reported by id.
		if (announcement == null || string.IsNullOrEmpty(announcement.Id) || cancellationToken.IsCancellationRequested)
			return false;

		await ShowAsync(announcement, cancellationToken);
		return true;
	}

	/// <summary>
	/// Deep link path: it bypasses the coordinator and the signed-in check, so it shows even after
	/// a session already had its communication, and it cannot be cancelled.
	/// </summary>
	public async Task ShowAnnouncement(string announcementId)
	{
		var announcement = await _globalAnnouncementsService.GetAnnouncement(announcementId, CancellationToken.None);
		if (announcement != null)
			await ShowAsync(announcement, CancellationToken.None);
	}

	/// <summary>
	/// Order is track, then report to the server, then open the link. The link opens even when the
	/// report fails. Close actions never open a link.
	/// </summary>
	public async Task ActionExecuted(string announcementId, string impressionId, bool isCloseAction, string actionText, string actionLink,
		UrlType? actionLinkType, GlobalAnnouncementActions actionValue, CancellationToken cancellationToken)
	{
		_marketingTracker.TrackEvent(ActionEvent, new Dictionary<string, object>
		{
			{ "announcement_id", announcementId },
			{ "impression_id", impressionId },
			{ "is_close", isCloseAction },
			{ "action_text", actionText },
			{ "action_link", actionLink },
			{ "action_link_type", actionLinkType?.ToString() },
			{ "action", actionValue.ToString() }
		});

		try
		{
			await _globalAnnouncementsService.PostAnnouncementAction(announcementId, actionValue, cancellationToken);
		}
		catch (Exception ex)
		{
			// The answer is already taken; a failed report only loses the server's count.
			_log.Exception(ex);
		}

		if (!isCloseAction && !string.IsNullOrEmpty(actionLink))
			_sharingPlugin.OpenUrlAction(actionLink);
	}

	private async Task ShowAsync(GlobalAnnouncement announcement, CancellationToken cancellationToken)
	{
		// Without its own text the main button reads Ok, and that same text is tracked as the
		// action text.
		var mainText = string.IsNullOrEmpty(announcement.MainActionText) ? Strings.Ok : announcement.MainActionText;
		// Any answer other than accepting counts as a dismissal, tracked as a close with no link.
		var accepted = await _userInteraction.ShowConfirmCancelAsync(announcement.Content ?? string.Empty, mainText, Strings.Dismiss, null, announcement.Title);

		await ActionExecuted(announcement.Id, announcement.ResponseId, !accepted,
			accepted ? mainText : Strings.Dismiss,
			accepted ? announcement.MainActionLink : null,
			accepted ? announcement.MainActionLinkType : null,
			accepted ? GlobalAnnouncementActions.Main : GlobalAnnouncementActions.Dismiss,
			cancellationToken);
	}
}
