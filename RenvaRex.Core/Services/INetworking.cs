using System;
using RenvaRex.Core.Enums;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// Connectivity of the device, implemented by the platform.
    /// </summary>
    public interface INetworking
    {
        bool IsInternetConnected { get; }

        ConnectionType ConnectionType { get; }

        /// <summary>
        /// Generation of the mobile connection; None when the platform does not report it.
        /// </summary>
        MobileConnectionType MobileConnectionType => MobileConnectionType.None;

        /// <summary>
        /// Raised with the current connected state whenever the network changes.
        /// </summary>
        event EventHandler<bool> ConnectivityChanged;

        void OnNetworkChangeReceive(ConnectionType connectionType);

        /// <summary>
        /// False, after telling the user, when there is no connection.
        /// </summary>
        bool ValidateConnected();
    }
}
