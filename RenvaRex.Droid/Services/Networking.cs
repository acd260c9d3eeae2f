/*
 * Answers the networking base's connectivity questions from the active network reported by
 * Android's ConnectivityManager. Being connected requires an active network that reports
 * IsConnected. The connection type is the Android network-type number mapped through the
 * translator.
 */
using System;
using Android.Net;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using Xamarin.Essentials;
using static Android.App.Application;

namespace RenvaRex.Droid.Services
{
    public class Networking : NetworkingBase
    {
		public Networking(
			IConnectionTypeTranslator connectiontypeTranslator,
			IUserInteraction userInteraction)
			: base(connectiontypeTranslator, userInteraction)
		{
           
        }
   
		protected override bool IsInternetConnectedImpl()
		{
			var netInfo = GetActiveNetworkInfo();
			return netInfo != null && netInfo.IsConnected;
		}

		protected override ConnectionType GetConnectionTypeTypeImpl()
		{
			ConnectionType connectionType = ConnectionType.None;
			var netInfo = GetActiveNetworkInfo();
			if (netInfo != null)
			{
				// Falls back to None both when there is no active network and when the translator
				// has no mapping for the type number.
				connectionType = _connectiontypeTranslator.Translate((int)netInfo.Type) ?? ConnectionType.None;
			}		

			return connectionType;
		}

		protected NetworkInfo GetActiveNetworkInfo()
		{
			var connManager = Context.GetSystemService(Android.App.Application.ConnectivityService) as ConnectivityManager;
			return connManager.ActiveNetworkInfo;
		}
    }
}
