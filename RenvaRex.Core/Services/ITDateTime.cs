/*
 * Clock abstraction exposing both the current UTC time and local time.
 */
using System;

namespace RenvaRex.Core.Services
{
    public interface ITDateTime
    {
        DateTime UtcNow { get; }

        DateTime Now { get; }
    }
}
