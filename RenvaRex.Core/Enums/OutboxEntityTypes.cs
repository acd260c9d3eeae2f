/*
 * Gives each entity kind a fixed numeric code; Comment and Like are marked Obsolete.
 */
using System;

namespace RenvaRex.Core.Enums
{
    public enum OutboxEntityTypes
    {
        Catch = 1,
        Location = 2,
        Report = 3,
        [Obsolete]
        Comment = 4,
        Response = 5,
        [Obsolete]
        Like = 6,
        Follow = 7,
        PhotoPost = 10
    }
}
