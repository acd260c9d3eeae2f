/*
 * Shows a typed banner with a title, description, photo, two action texts with their callbacks and
 * string data; Hide takes an animation flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Banners;

public interface INotificationBanner
{
	Task Show(
		NotificationBanner.Type type,
		string title,
		string description,
		Media photo,
		string positiveActionText,
		Action positiveAction,
		string negativeActionText,
		Action negativeAction,
		Dictionary<string, string> data
		);

	Task Hide(bool animated);
}
