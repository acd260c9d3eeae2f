/*
 * Turns Android activity lifecycle callbacks into session updates. A resume starts or extends the
 * session and a pause extends it, while the splash screen is ignored. Initialize must run first,
 * otherwise pause and resume throw. The other callbacks do nothing.
 */
using System;
using Android.App;
using Android.OS;
using RenvaRex.Core.Utilities.SessionManagement;
using Java.Lang;

namespace RenvaRex.Droid.Utilities.SessionManagement;

public class SessionTrackerActivityLifecycleListener : Java.Lang.Object, ISessionTrackerActivityLifecycleListener
{
	private ISessionTracker _sessionTracker;

	public void Initialize(ISessionTracker sessionTracker)
	{
		// A null tracker is rejected here, so the checks below fail only when Initialize was never
		// called.
		_sessionTracker = sessionTracker ?? throw new ArgumentNullException(nameof(sessionTracker));
	}

	public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
	{
	}

	public void OnActivityDestroyed(Activity activity)
	{
	}

	public void OnActivityPaused(Activity activity)
	{
		// An exact type match skips the splash screen, so subclasses of SplashScreen still update
		// the session.
		if (activity.GetType() == typeof(SplashScreen)) return;

		if (_sessionTracker == null) throw new InvalidOperationException("Initialize was not called");

		// Pausing only extends the session and never starts a new one.
		_sessionTracker.Extend();
	}

	public void OnActivityResumed(Activity activity)
	{
		if (activity.GetType() == typeof(SplashScreen)) return;

		if (_sessionTracker == null) throw new InvalidOperationException("Initialize was not called");

		_sessionTracker.StartOrExtend();
	}

	public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
	{
	}

	public void OnActivityStarted(Activity activity)
	{
	}

	public void OnActivityStopped(Activity activity)
	{
	}
}
