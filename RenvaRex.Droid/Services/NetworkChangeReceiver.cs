/*
 * Receives Android network broadcasts, reads the currently active network and forwards a
 * connection category to the shared networking service. The Android type is cast to int,
 * translated, then passed on, with no connected network reported as None. Both services are pulled
 * from the MvvmCross container on first use and kept for later broadcasts.
 */
using Android.Content;
using Android.Net;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    public class NetworkChangeReceiver : MvvmCross.Platforms.Android.Services.MvxBroadcastReceiver
    {
        /// <summary>
        /// Filled on first read of Networking and reused for each later broadcast.
        /// </summary>
        private INetworking _networking;
        public INetworking Networking
        {
            get
            {
                if (_networking == null)
                {
                    _networking = MvvmCross.Mvx.IoCProvider.Resolve<INetworking>();
                }

                return _networking;
            }
        }

        /// <summary>
        /// Resolved lazily like _networking, so resolution happens only when a broadcast with a
        /// connected network arrives.
        /// </summary>
        private IConnectionTypeTranslator _connectionTypeTranslator;
        public IConnectionTypeTranslator ConnectionTypeTranslator
        {
            get
            {
                if (_connectionTypeTranslator == null)
                {
                    _connectionTypeTranslator = MvvmCross.Mvx.IoCProvider.Resolve<IConnectionTypeTranslator>();
                }

                return _connectionTypeTranslator;
            }
        }

        public override void OnReceive(Context context, Intent intent)
        {
            base.OnReceive(context, intent);

            // Any exception from resolving services, reading connectivity or notifying is
            // swallowed, and in that case no change is forwarded for this broadcast.
            try
            {
                var connection = GetConnectivity(context);

                // No active connected network is reported as None.
                if (connection.HasValue)
                {
                    // A null translation would fall back through GetValueOrDefault to the enum's
                    // zero value.
                    var conType = this.ConnectionTypeTranslator.Translate((int)connection.Value);
                    this.Networking.OnNetworkChangeReceive(conType.GetValueOrDefault());
                }
                else
                {
                    this.Networking.OnNetworkChangeReceive(Core.Enums.ConnectionType.None);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns the active network's type only when the system service exists, an active network
        /// exists and its state is Connected; a network that is still connecting gives null, which
        /// OnReceive reports as None.
        /// </summary>
        private ConnectivityType? GetConnectivity(Context context)
        {
            ConnectivityType? result = null;
            ConnectivityManager connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);

            if (connectivityManager != null)
            {
                NetworkInfo networkInfo = connectivityManager.ActiveNetworkInfo;

                if (networkInfo != null && networkInfo.GetState() == NetworkInfo.State.Connected)
                {
                    result = networkInfo.Type;
                }
            }
            return result;
        }
    }
}
