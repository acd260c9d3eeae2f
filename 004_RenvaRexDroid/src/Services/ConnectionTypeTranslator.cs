using Android.Net;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    public class ConnectionTypeTranslator : IConnectionTypeTranslator
    {
        /// <summary>
        /// Maps Android ConnectivityType numbers: Mobile to CellularNetwork, Wifi to Wifi, any
        /// other value to OtherConnection.
        /// </summary>
        public ConnectionType? Translate(int platformSpecificConnectionType)
        {
            ConnectionType? result = null;

            var connection = ConnectivityType.Dummy;

            try
            {
                // An int-to-enum cast does not throw for unknown values, so unlisted numbers end
                // up in the default branch.
                connection = (ConnectivityType)platformSpecificConnectionType;
            }
            catch
            {
                return result;
            }

            switch (connection)
            {
                case ConnectivityType.Mobile:
                    result = ConnectionType.CellularNetwork;
                    break;
                case ConnectivityType.Wifi:
                    result = ConnectionType.Wifi;
                    break;
                default:
                    result = ConnectionType.OtherConnection;
                    break;
            }

            return result;
           
        }
    }
}
