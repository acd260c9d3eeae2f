using System;

namespace RenvaRex.Core.Exceptions
{
    /// <summary>
    /// Thrown when a request cannot reach the server: the device is offline or every connection
    /// attempt failed.
    /// </summary>
    public class NoNetworkConnectionException : Exception
    {
        public NoNetworkConnectionException(string message) : base(message)
        {
        }

        public NoNetworkConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
