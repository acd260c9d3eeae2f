/*
 * Sends analytics from the shared AnalyticsServiceCore to Firebase Analytics. Events are logged by
 * the TrackEventImpl overloads. Their parameters are turned into an Android Bundle by
 * AddParameterToBundle. Screen views are tied to the activity MvvmCross reports as topmost.
 * GetAnalyticsUserId grants analytics-storage consent and then turns the Play callback that
 * delivers the app instance ID into an awaitable task, using the nested listener.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Gms.Tasks;
using Firebase.Analytics;
using Android.OS;
using Android.App;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Marketing;
using MvvmCross.Platforms.Android;

namespace RenvaRex.Droid.Services.Marketing
{
	public class PlatformAnalyticsService : AnalyticsServiceCore
	{
		private readonly FirebaseAnalytics _firebaseAnalytics;
		private readonly IMvxAndroidCurrentTopActivity _currentActivity;
		
		public PlatformAnalyticsService(IPreferences preferences, 
			IMvxAndroidCurrentTopActivity currentActivity)
			: base(preferences)
		{
			_firebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context);
			_currentActivity = currentActivity;
		}

        public override void Init()
        {
        }
		
		public override void SetUserId(string userId)
		{
			_firebaseAnalytics.SetUserId(userId);
		}
		
		public override void SetUserInfo(params (string, string?)[] userParameters)
		{
			foreach ((string parameterName, string? parameterValue) in userParameters)
			{
				// Pairs with a blank name or a null or blank value are skipped, so a property
				// cannot be cleared through this method.
				if(!string.IsNullOrWhiteSpace(parameterName) && !string.IsNullOrWhiteSpace(parameterValue))
				{
					_firebaseAnalytics.SetUserProperty(SanitizeParameterName(parameterName), parameterValue);
				
				}
			}
		}

		protected override void TrackEventImpl(string eventName)
		{
			_firebaseAnalytics.LogEvent(eventName, null);
		}
		
		protected override void TrackEventImpl(string eventName, IDictionary<string, object> values)
		{
			// A fresh Bundle is built for each event, so no parameters carry over between calls.
			var parameters = new Bundle();
			foreach (KeyValuePair<string, object> values1 in values)
			{
				AddParameterToBundle(values1.Key, values1.Value, parameters);
			}
			_firebaseAnalytics.LogEvent(eventName, parameters);
		}

		protected override void TrackEventImpl(string eventName, string parameterName, object parameterValue)
		{
			var parameters = new Bundle();
			AddParameterToBundle(parameterName, parameterValue, parameters);
			_firebaseAnalytics.LogEvent(eventName, parameters);	
		}
		
		private void AddParameterToBundle(string parameterName, object parameterValue, Bundle parameters)
		{
			// Floats and doubles are sent as doubles. Any other non-null value is sent as its
			// ToString text, so 3 becomes "3" and true becomes "True". Null values are left out of
			// the Bundle.
			if (parameterValue is float or double)
				parameters.PutDouble(parameterName, Convert.ToDouble(parameterValue));
			else if (parameterValue != null)
				parameters.PutString(parameterName, parameterValue.ToString());
		}

		public override void TrackScreenView(string screenName)
		{
			// SetCurrentScreen needs an Activity, taken from the current top activity at call
			// time.
			_firebaseAnalytics.SetCurrentScreen(_currentActivity.Activity, screenName, null);
		}

		public override async Task<string> GetAnalyticsUserId()
		{
			// Consent is granted again on every call, before the ID is requested.
			_firebaseAnalytics.SetConsent(new Dictionary<FirebaseAnalytics.ConsentType, FirebaseAnalytics.ConsentStatus>
			{ { FirebaseAnalytics.ConsentType.AnalyticsStorage,
					FirebaseAnalytics.ConsentStatus.Granted } });

			// A new listener is created per call, so each request has its own
			// TaskCompletionSource.
			var handler = new FirebaseInstanceIDTaskCompleteListener(_firebaseAnalytics);
			return await handler.GetAnalyticsUserId();
		}
		
		/// <summary>
		/// Bridges the Play task returned by GetAppInstanceId to a .NET Task&lt;string&gt;. The
		/// listener registers itself as the completion callback and settles its
		/// TaskCompletionSource in OnComplete.
		/// </summary>
		public class FirebaseInstanceIDTaskCompleteListener : Java.Lang.Object, IOnCompleteListener
		{
			private TaskCompletionSource<string> _tcs;
			private FirebaseAnalytics _firebaseAnalytics;
			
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

			/// <summary>
			/// Success gives the result as a string, or null when there is no result. Otherwise the
			/// task is marked canceled or faulted. The Try variants keep a repeated callback from
			/// throwing.
			/// </summary>
			public void OnComplete(Android.Gms.Tasks.Task task)
			{
				if (task.IsSuccessful)
				{
					_tcs.TrySetResult(task.Result?.ToString());
				}
				else if (task.IsCanceled)
					_tcs.TrySetCanceled();
				else
					_tcs.TrySetException(task.Exception);
			}
		}
	}
}
