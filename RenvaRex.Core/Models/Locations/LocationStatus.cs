using RenvaRex.Core.Services.Locations;

namespace RenvaRex.Core.Models.Locations;

/// <summary>
/// State of a location lookup: still running, stopped, or finished with a response type. Values
/// compare equal when they hold the same state.
/// </summary>
public sealed record LocationStatus(bool IsRunning, ResponseType? Response)
{
    public static LocationStatus Running { get; } = new(true, null);

    public static LocationStatus Stopped { get; } = new(false, null);

    public static LocationStatus FromStatus(ResponseType response) => new(false, response);
}
