/*
 * Sends user ids, user properties, events and screen views to Firebase Analytics on Android, using
 * one FirebaseAnalytics instance taken from the application context in the constructor. Event
 * parameters are copied into an Android Bundle: floats and doubles become doubles, other non-null
 * values become strings, and nulls are dropped. Reading the analytics user id first grants
 * analytics-storage consent. It then turns Firebase's Java completion callback into an awaitable
 * .NET Task through a nested listener that completes a TaskCompletionSource.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.Analytics;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using MvvmCross.Platforms.Android;
using AndroidApp = Android.App.Application;
using AndroidBundle = Android.OS.Bundle;
using AndroidTask = Android.Gms.Tasks.Task;

namespace RenvaRex.Droid.Services.Marketing
{
    public class FirebaseAnalyticsService : FirebaseAnalyticsServiceCore
    {
        readonly FirebaseAnalytics _firebaseAnalytics;
        private readonly IMvxAndroidCurrentTopActivity _currentActivity;
        public FirebaseAnalyticsService(IPreferences preferences, IMvxAndroidCurrentTopActivity currentActivity)
            : base(preferences)
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(AndroidApp.Context);
            _currentActivity = currentActivity;
        }

        /// <summary>
        /// Nothing to set up here, because the Firebase instance is already obtained in the
        /// constructor.
        /// </summary>
        public override void Init()
        {
        }

        public override void SetUserId(string userId)
        {
            _firebaseAnalytics.SetUserId(userId);
        }

        public override void SetUserInfo(params (string propertyName, string propertyValue)[] userParameters)
        {
            foreach (var prop in userParameters)
            {
                // A pair whose name or value is null, empty or whitespace is skipped without
                // error; the name is sanitized and the value is passed unchanged.
                if (!string.IsNullOrWhiteSpace(prop.propertyName) && !string.IsNullOrWhiteSpace(prop.propertyValue))
                {
                    _firebaseAnalytics.SetUserProperty(SanitizeParameterName(prop.propertyName), prop.propertyValue);
                }
            }
        }

        protected override void TrackEventImpl(string eventName)
        {
            // A null bundle logs the event with no parameters.
            _firebaseAnalytics.LogEvent(eventName, null);
        }

        protected override void TrackEventImpl(string eventName, IDictionary<string, object> values)
        {
            var eventValues = new AndroidBundle();
            // Each entry becomes at most one bundle key; for example {"score": 3.5f, "level": 2,
            // "tag": null} stores score as the double 3.5, level as the string "2", and nothing
            // for tag.
            foreach (var value in values)
                AddParameterToBundle(value.Key, value.Value, eventValues);

            _firebaseAnalytics.LogEvent(eventName, eventValues);
        }

        protected override void TrackEventImpl(string eventName, string parameterName, object parameterValue)
        {
            var eventValues = new AndroidBundle();
            AddParameterToBundle(parameterName, parameterValue, eventValues);

            _firebaseAnalytics.LogEvent(eventName, eventValues);
        }

        void AddParameterToBundle(string parameterName, object parameterValue, AndroidBundle parameters)
        {
            // A float is boxed as float, so unboxing it straight to double would throw an
            // InvalidCastException; the value is converted instead.
            if (parameterValue is float || parameterValue is double) //Doubles
            {
                parameters.PutDouble(parameterName, System.Convert.ToDouble(parameterValue));
            }
            else if (parameterValue != null) // String
            {
                // Integers and any other non-floating types are stored as their ToString text, so
                // 42 arrives in Firebase as "42".
                parameters.PutString(parameterName, parameterValue?.ToString());
            }
        }

        public override void TrackScreenView(string screenName)
        {
            // The screen is attached to whichever activity MvvmCross reports as currently on top;
            // the null argument leaves the screen class at its default.
            _firebaseAnalytics.SetCurrentScreen(_currentActivity.Activity, screenName, null);
        }

        public override async Task<string> GetAnalyticsUserId()
        {
            // Consent is granted on every call, before the id is requested, so calling this method
            // also changes the stored consent state.
            _firebaseAnalytics.SetConsent(new Dictionary<FirebaseAnalytics.ConsentType, FirebaseAnalytics.ConsentStatus>()
                {
                    { FirebaseAnalytics.ConsentType.AnalyticsStorage, FirebaseAnalytics.ConsentStatus.Granted },
                });
            
            var instanceIDListener = new FirebaseInstanceIDTaskCompleteListener(_firebaseAnalytics);
            return await instanceIDListener.GetAnalyticsUserId();
        }

        public class FirebaseInstanceIDTaskCompleteListener : Java.Lang.Object, Android.Gms.Tasks.IOnCompleteListener
        {
            /// <summary>
            /// A new source is created on each GetAnalyticsUserId call, so a listener instance
            /// follows only one pending request at a time.
            /// </summary>
            TaskCompletionSource<string> _tcs;
            FirebaseAnalytics _firebaseAnalytics;

            public FirebaseInstanceIDTaskCompleteListener(FirebaseAnalytics firebaseAnalytics)
            {
                _firebaseAnalytics = firebaseAnalytics;
            }

            public Task<string> GetAnalyticsUserId()
            {
                _tcs = new TaskCompletionSource<string>();
                _firebaseAnalytics.GetAppInstanceId().AddOnCompleteListener(this);
                return _tcs.Task;
            }

            public void OnComplete(AndroidTask task)
            {
                if (task.IsSuccessful)
                {
                    // The Java result is turned into a string to give the app instance id, or null
                    // when Firebase returned no value.
                    _tcs.TrySetResult(task.Result?.ToString());
                }
                else if (task.IsCanceled)
                {
                    _tcs.TrySetCanceled();
                }
                else
                {
                    // The Try variants ignore a second completion, and a failure reaches the
                    // awaiting caller as the task's exception.
                    _tcs.TrySetException(task.Exception);
                }
            }
        }
    }
}
