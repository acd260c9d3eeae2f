/*
 * Describes a banner that can show and hide, with events for being shown and disappearing.
 */
using System;

namespace RenvaRex.Core.Services;

public interface IBanner
{
	void Show();
	void Hide();

	event Action OnBannerShowed;
	event Action OnBannerDisappeared;
}
