/*
 * Holds flags for contact kinds. All is Phone | Email, which is 3.
 */
using System;

namespace RenvaRex.Core.Services
{
    [Flags]
    public enum DeviceContactType
    {
        Phone = 1 << 0,
        Email = 1 << 1,
        All = Phone | Email
    }
}
