/*
 * Holds a banner's type, texts, photo, string data and positive, negative and dismiss callbacks as
 * settable properties, plus Show and Hide; the dismiss callback has no matching parameter in
 * INotificationBanner.Show.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Utilities.Banners;

public interface INotificationBannerView
{
	NotificationBanner.Type Type
	{
		get; set;
	}

	Action PositiveAction
	{
		get; set;
	}

	string PositiveActionText
	{
		get; set;
	}

	Action NegativeAction
	{
		get; set;
	}

	string NegativeActionText
	{
		get; set;
	}

	Action DismissAction
	{
		get; set;
	}

	string Title
	{
		get; set;
	}

	string DescriptionText
	{
		get; set;
	}

	Media Photo
	{
		get; set;
	}

	Dictionary<string, string> Data
	{
		get; set;
	}

	void Show();

	void Hide(bool animated);
}
