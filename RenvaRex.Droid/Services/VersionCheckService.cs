/*
 * Opens the update URL held by the version-check base with a view intent on the current top
 * activity. If no installed app can handle that URL, it opens the store web page for the app's
 * fixed package name instead. Any other failure is only logged.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.WebApi;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Platforms.Android;

namespace RenvaRex.Droid.Services
{
	public class VersionCheckService : VersionCheckServiceBase
	{
		public VersionCheckService(ILog log, IPreferences preferences, IBannerAskForUpdate bannerAskForUpdate, IBrandableCore brandCore, INetworking networking, Core.Services.Base.IRestApiService restApiService, IJsonService jsonService, IMvxMainThreadAsyncDispatcher mainThreadDispatcher) : base(log, preferences, bannerAskForUpdate, brandCore, networking, restApiService, jsonService, mainThreadDispatcher)
		{
		}

		public override void RedirectForUpdate()
		{
			Activity mainActivity = null;

            try
			{
				mainActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
				// ActivityNotFoundException from this call means no installed app handles the URL,
				// which sends control to the store fallback.
				mainActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(_updateUrl)));
			}
			catch (ActivityNotFoundException)
			{
				//It is probably a marketplace url. So redirect to market
				var packageName = "com.renvarex.renvarex";
				mainActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + packageName)));
			}
			catch(Exception ex)
			{
				_log.Exception(ex);
			}
		}
	}
}
