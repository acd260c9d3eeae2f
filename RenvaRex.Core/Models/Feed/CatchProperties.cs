/*
 * Bit flags for catch details, so several can be combined; for example, Method | Water equals 10.
 */
namespace RenvaRex.Core.Models.Feed
{
    using System;
    
    [Flags]
    public enum CatchProperties
    {
        Measurement = 1,
        
        Method = 2,

        FishSpecies = 4,

        Water = 8,

        Gear = 16,
    }
}
