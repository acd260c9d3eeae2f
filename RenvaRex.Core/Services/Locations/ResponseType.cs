/*
 * Response kinds: Current, Region and LastKnown, followed by three Failed variants.
 */
namespace RenvaRex.Core.Services.Locations;

public enum ResponseType
{
    Current,
    Region,
    LastKnown,
    Failed,
    FailedGps,
    FailedAuthorization
}
