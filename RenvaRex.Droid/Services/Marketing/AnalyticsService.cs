/*
 * Sends the app's analytics calls to Firebase Analytics on Android. Events, screen views and user
 * properties from the shared AnalyticsServiceCore base become Firebase Bundles and LogEvent calls.
 * The user id is set or cleared directly on one FirebaseAnalytics instance. GetAnalyticsUserId
 * grants analytics-storage consent, then turns Firebase's callback-based app instance id request
 * into an awaitable Task through the nested listener class.
 */
using Firebase.Analytics;
using RenvaRex.Core;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using MvvmCross.Platforms.Android;
using System.Collections.Generic;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.Utilities.Infraestructure;
using Android.App;
using Android.Gms.Common;
using Android.OS;
using Android.Runtime;
using JetBrains.Annotations;
using PlatformType = Microsoft.Maui.Devices.DevicePlatform;
using Java.Interop;

namespace RenvaRex.Droid.Services.Marketing;

public class AnalyticsService : AnalyticsServiceCore
{
    readonly FirebaseAnalytics _firebaseAnalytics;
    readonly IMvxAndroidCurrentTopActivity _currentActivity;

    public AnalyticsService(
        IPlatformDiagnosticLogger platformLogger,
        IPreferences preferences,
        IMvxAndroidCurrentTopActivity currentActivity) : base(preferences)
    {
        // The instance comes from the application context, so it does not depend on which activity
        // is in front.
        _firebaseAnalytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);
        _currentActivity = currentActivity;
    }

    public override void Init()
    {
    }

    public override void SetUserId(string userId)
    {
        _firebaseAnalytics.SetUserId(userId);
    }

    public override void Reset()
    {
        // The cast picks the string overload; null clears the id, so later events are no longer
        // tied to the previous user.
        _firebaseAnalytics.SetUserId((string)null);
    }

    public override void SetUserInfo(params (string key, string value)[] userParameters)
    {
        // Firebase doesnt have users, only UserProperties
        foreach ((string key, string value) in userParameters)
        {
            // Entries with a blank key or value are skipped; the key is passed through
            // SanitizeParameterName before it becomes the property name.
            if (string.IsNullOrWhiteSpace(key) || string.IsNullOrWhiteSpace(value))
            {
                continue;
            }

            _firebaseAnalytics.SetUserProperty(SanitizeParameterName(key), value);
        }
    }

    protected override void TrackEventImpl(string eventName)
    {
        // A null bundle logs the event with no parameters.
        _firebaseAnalytics.LogEvent(eventName, null);
    }

    protected override void TrackEventImpl(string eventName, IDictionary<string, object> values)
    {
        var bundle = new Bundle();

        foreach (var keyValuePair in values)
        {
            AddParameterToBundle(keyValuePair.Key, keyValuePair.Value, bundle);
        }

        _firebaseAnalytics.LogEvent(eventName, bundle);
    }

    protected override void TrackEventImpl(string eventName, string parameterName, object parameterValue)
    {
        var bundle = new Bundle();
        AddParameterToBundle(parameterName, parameterValue, bundle);

        _firebaseAnalytics.LogEvent(eventName, bundle);
    }

    /// <summary>
    /// Float and double are stored as doubles so they stay numeric. Any other non-null value is
    /// stored as its ToString text, so the int 42 becomes "42". Null values are left out of the
    /// bundle.
    /// </summary>
    private void AddParameterToBundle(string parameterName, object parameterValue, Bundle parameters)
    {
        if (parameterValue is float || parameterValue is double)
        {
            parameters.PutDouble(parameterName, Convert.ToDouble(parameterValue));
            return;
        }
        if (parameterValue != null)
        {
            parameters.PutString(parameterName, parameterValue.ToString());
        }

    }

    /// <summary>
    /// Screen name and class go under Firebase's standard keys first; the extra values are then
    /// written as strings, so a key equal to one of those names overwrites it.
    /// </summary>
    public override void TrackScreenView(string screenName, string screenClass, IDictionary<string, string> values)
    {
        var bundle = new Bundle();
        bundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
        bundle.PutString(FirebaseAnalytics.Param.ScreenClass, screenClass);

        if (values != null)
        {
            foreach (var keyValuePair in values)
            {
                bundle.PutString(keyValuePair.Key, keyValuePair.Value);
            }
        }

        _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ScreenView, bundle);
    }

    public override async Task<string> GetAnalyticsUserId()
    {
        // Analytics-storage consent is set to granted on every call before the id is requested.
        _firebaseAnalytics.SetConsent(new Dictionary<FirebaseAnalytics.ConsentType, FirebaseAnalytics.ConsentStatus>()
        {
            { FirebaseAnalytics.ConsentType.AnalyticsStorage, FirebaseAnalytics.ConsentStatus.Granted }
        });

        var googleAnalyticsIdListener = new FirebaseInstanceIDTaskCompleteListener(_firebaseAnalytics);
        return await googleAnalyticsIdListener.GetAnalyticsUserId();
    }

    /// <summary>
    /// Inherits Java.Lang.Object so it can be registered as a Java completion listener. Each call
    /// to GetAnalyticsUserId replaces the stored TaskCompletionSource, and OnComplete completes
    /// whichever one is current.
    /// </summary>
    public class FirebaseInstanceIDTaskCompleteListener(FirebaseAnalytics firebaseAnalytics) : Java.Lang.Object, Android.Gms.Tasks.IOnCompleteListener
    {
        private TaskCompletionSource<string>? _tcs;
        private FirebaseAnalytics? _firebaseAnalytics = firebaseAnalytics;

        public Task<string> GetAnalyticsUserId()
        {
            _tcs = new TaskCompletionSource<string>();

            _firebaseAnalytics.GetAppInstanceId().AddOnCompleteListener(this);

            return _tcs.Task;
        }

        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            if (task.IsSuccessful)
            {
                // A null result completes the task with a null id. The Try methods keep a repeated
                // callback from throwing on an already completed task.
                _tcs.TrySetResult(task.Result?.ToString());
            }
            else if (task.IsCanceled)
            {
                _tcs.TrySetCanceled();
            }
            else
            {
                _tcs.TrySetException(task.Exception);
            }
        }
    }
}
