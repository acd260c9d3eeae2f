/*
 * Turns the integer network type that the network-change receiver reads from Android into the
 * app's own connection category; every outcome of the switch is Mobile, Wifi or Other.
 */
using Android.Net;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    public class ConnectionTypeTranslator : IConnectionTypeTranslator
    {
        /// <summary>
        /// Maps Android ConnectivityType numbers: Mobile to Mobile, Wifi to Wifi, any
        /// other value to Other.
        /// </summary>
        public ConnectionType? Translate(int platformSpecificConnectionType)
        {
            ConnectionType? result = null;

            // Placeholder start value, replaced by the cast below before the switch reads it.
            var connection = ConnectivityType.Dummy;

            try
            {
                connection = (ConnectivityType)platformSpecificConnectionType;
            }
            catch
            {
                return result;
            }

            switch (connection)
            {
                case ConnectivityType.Mobile:
                    result = ConnectionType.Mobile;
                    break;
                case ConnectivityType.Wifi:
                    result = ConnectionType.Wifi;
                    break;
                // Any number that is not Mobile or Wifi lands here, including numbers with no
                // defined ConnectivityType member, e.g. 9 gives Other.
                default:
                    result = ConnectionType.Other;
                    break;
            }

            return result;
           
        }
    }
}
