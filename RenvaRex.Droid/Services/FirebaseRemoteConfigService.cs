/*
 * Reads app settings from Firebase Remote Config through the process-wide FirebaseRemoteConfig
 * instance. Each Google Play task is waited on with TasksClass.Await inside Task.Run, and the
 * result is handed back through a TaskCompletionSource, so callers get an ordinary .NET task.
 * Values are fetched first and only become visible to the typed getters after ApplyRemoteValues
 * activates them. Until then the getters return the in-app defaults set by SetDefaultValues. Fetch
 * errors are logged and swallowed, while token, activation and default errors reach the caller as
 * faulted tasks.
 */
using Android.Gms.Tasks;
using Firebase.Installations;
using RenvaRex.Core.Services;
using Firebase.RemoteConfig;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace RenvaRex.Droid.Services
{
	/// <summary>
	/// https://learn.microsoft.com/en-us/xamarin/android/data-cloud/google-messaging/remote-config
	/// </summary>
	public class FirebaseRemoteConfigService : IRemoteConfigurationService
	{
		/// <summary>
		/// 60 * 12 = 720 seconds. This is the smallest explicit cache expiry FetchRemoteValuesAsync
		/// accepts when the config's minimum fetch interval is non-zero.
		/// </summary>
		private const int MinimumCachingExpirationInSeconds = 60 * 12; //12 minutes
		
		private readonly ILog _log;
		/// <summary>
		/// Taken once in the field initializer, so every member reads, fetches and activates on the
		/// same shared instance.
		/// </summary>
		readonly FirebaseRemoteConfig _firebaseRemoteConfig = FirebaseRemoteConfig.Instance;

		#region Constructors

		public FirebaseRemoteConfigService(ILog log)
		{
			_log = log;
		}

		#endregion

		public Task<string?> GetInstanceToken()
		{
			TaskCompletionSource<string?> tcs = new TaskCompletionSource<string?>();

			Task.Run(async () =>
				{
					try
					{
						// Passing false asks for the current installation token without forcing a
						// refresh.
						var task = FirebaseInstallations.Instance.GetToken(false);
						// Await blocks the worker thread until the Play task finishes or throws.
						// Task.Run keeps that blocking off the caller's thread.
						var result = (InstallationTokenResult) TasksClass.Await(task);

						tcs.SetResult(result.Token);
					}
					catch (Exception ex)
					{
						tcs.SetException(ex);
					}
				}
			);

			return tcs.Task;
		}
		
		public Task<bool> ApplyRemoteValues()
		{
			TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();

			Task.Run(async () =>
			{
				try
				{
					var activationTask = _firebaseRemoteConfig.Activate();
					// Activate resolves to a boxed Java Boolean, which is unboxed here.
					var result = (Java.Lang.Boolean) TasksClass.Await(activationTask);
					
					tcs.SetResult(result.BooleanValue());
				}
				catch (Exception ex)
				{
					tcs.SetException(ex);
				}
			});
			
			return tcs.Task;
		}
		
		public async Task FetchRemoteValuesAsync(int? cacheExpirationInSeconds = null)
		{
			try
			{
				if (cacheExpirationInSeconds.HasValue)
				{
					if (cacheExpirationInSeconds < 0)
						throw new ArgumentException("Value can't be a negative value", nameof(cacheExpirationInSeconds));

					// A zero minimum fetch interval counts as Developer Mode, and then any
					// non-negative value passes, including 0. Otherwise, for example, 300 fails
					// because 300 < 720. The ArgumentException is caught below and only logged, so
					// the caller sees a completed task and nothing is fetched.
					if (cacheExpirationInSeconds < MinimumCachingExpirationInSeconds
						&& _firebaseRemoteConfig.Info.ConfigSettings.MinimumFetchIntervalInSeconds != 0)
						throw new ArgumentException($"Value can't be less than {MinimumCachingExpirationInSeconds} seconds, unless in Developer Mode", nameof(cacheExpirationInSeconds));

					// The value is the cache expiry: stored values younger than this many seconds
					// are reused instead of contacting the server.
					await _firebaseRemoteConfig.FetchAsync(cacheExpirationInSeconds.Value).ConfigureAwait(false);
					return;
				}

				// With no argument, the library's configured fetch interval decides whether the
				// server is contacted.
				await _firebaseRemoteConfig.FetchAsync().ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				_log.Exception(ex);
			}
		}
	
		/// <summary>
		/// Fetch and apply values from server
		/// </summary>
		/// <param name="cacheExpirationInSeconds"></param>
		/// <returns></returns>

		public async Task FetchAndApplyRemoteValuesAsync(int? cacheExpirationInSeconds = null)
		{
			try
			{
				// Fetch must finish before activation, because Activate only promotes values
				// already fetched. FetchRemoteValuesAsync swallows its own errors, so activation
				// still runs after a failed fetch and applies whatever was fetched earlier.
				await FetchRemoteValuesAsync(cacheExpirationInSeconds);
				await ApplyRemoteValues();
			}
			catch (Exception ex) { _log.Exception(ex); }
		}
		
		/// <summary>
		/// Returns the activated value for the key, falling back to the defaults registered by
		/// SetDefaultValues.
		/// </summary>
		public bool GetBoolean(string key)
		{
			var result = _firebaseRemoteConfig.GetBoolean(key);
			Log(key, result);
			return result;
		}

		public long GetLong(string key)
		{
			var result = _firebaseRemoteConfig.GetLong(key);
			Log(key, result);
			return result;
		}

		public double GetDouble(string key)
		{
			var result = _firebaseRemoteConfig.GetDouble(key);
			Log(key, result);
			return result;
		}

		public string GetString(string key)
		{
			var result = _firebaseRemoteConfig.GetString(key);
			Log(key, result);
			return result;
		}
		
		public Task SetDefaultValues()
		{
			TaskCompletionSource<object?> tcs = new TaskCompletionSource<object?>();

			Task.Run(() =>
				{
					try
					{
						// Registers six in-app defaults. Strings and the float threshold are
						// implicitly converted to Java objects so they fit the Java dictionary
						// values.
						TasksClass.Await(_firebaseRemoteConfig.SetDefaultsAsync(new Dictionary<string, Java.Lang.Object>
						{
							["IGFA_rules_url"] = "https://igfa.org/international-angling-rules/?utm_source=App&utm_medium=Banner+ad&utm_campaign=RenvaRex2023_rules&utm_id=RenvaRex2023&utm_term=IGFA+rules&utm_content=IGFA+rules%2C+angling+rules%2C+IGFA",
							["IGFA_submit_url"] = "https://igfa.org/world-records/?utm_source=App&utm_medium=Banner+ad&utm_campaign=RenvaRex2023_records&utm_id=RenvaRex2023&utm_term=IGFA+records&utm_content=IGFA+records%2C+world+records%2C+IGFA",
							["vip_group_id"] = "a4864ffe-80f1-41ab-95e5-f9f306cc6684",
							["species_recognition_automatic_selection_accuracy_threshold"] = 0.80f,
							["waypoints_blog_post_url"] = "https://blog.example/private-waypoints-on-the-app-map/",
							["vip_overview_default_selection"] = "y"
						}));

						tcs.SetResult(null);
					}
					catch (Exception ex)
					{
						tcs.SetException(ex);
					}
				}
			);

			return tcs.Task;
		}

		private void Log(string key, object value) { }
	}
}
