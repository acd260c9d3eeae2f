/*
 * A scroll listener that exposes scroll and state changes both as events and as methods.
 */
using System;

namespace RenvaRex.Droid.Views.Home.Fragments
{
	public interface IActiveScrollListener
	{
		event Action<int> Scrolled;

		event Action<int> StateChanged;

		void OnScrolled(int dy);

		void OnStateChanged(int newState);
	}
}
