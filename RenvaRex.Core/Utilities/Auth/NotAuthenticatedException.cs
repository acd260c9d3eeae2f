using System;

namespace RenvaRex.Core.Utilities.Auth
{
    /// <summary>
    /// A call that needs a signed-in user was made without one.
    /// </summary>
    public class NotAuthenticatedException : Exception
    {
    }
}
