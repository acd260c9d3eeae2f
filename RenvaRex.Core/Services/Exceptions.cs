/*
 * Defines two exceptions thrown by the token service: one carries only a message, the other a
 * prefixed message plus the ResponseStatus of a failed refresh.
 */
using System;
using RenvaRex.Core.Utilities;

namespace RenvaRex.Core.Services
{
    public class InvalidGrantException : Exception
    {
        public InvalidGrantException(string exceptionMessage) : base(exceptionMessage)
        {
        }
    }

    public class RefreshTokenException : Exception
    {
        public ResponseStatus Status { private set; get; }

        /// <summary>
        /// Message reads as the fixed prefix followed by the given text.
        /// </summary>
        public RefreshTokenException(string exceptionMessage, ResponseStatus status) : base($"There was a problem refreshing token: {exceptionMessage}")
        {
            Status = status;
        }
    }
}
