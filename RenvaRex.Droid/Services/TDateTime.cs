/*
 * Gives Core the device clock: each read returns the current UTC or local time.
 */
using System;
using RenvaRex.Core.Services;

namespace RenvaRex.Droid.Services
{
    /// <summary>
    /// The device clock.
    /// </summary>
    public class TDateTime : ITDateTime
    {
        public DateTime UtcNow => DateTime.UtcNow;

        public DateTime Now => DateTime.Now;
    }
}
