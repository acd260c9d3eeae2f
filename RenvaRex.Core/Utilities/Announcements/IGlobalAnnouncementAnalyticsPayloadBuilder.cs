/*
 * Turns one announcement action's ids, text, link, optional link type and value into a
 * string-keyed dictionary.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Announcements;

namespace RenvaRex.Core.Utilities.Announcements;

public interface IGlobalAnnouncementAnalyticsPayloadBuilder
{
	Dictionary<string, object> Build(string announcementId, string impressionId, string actionText, string actionLink, UrlType? urlType, GlobalAnnouncementActions actionValue);
}
