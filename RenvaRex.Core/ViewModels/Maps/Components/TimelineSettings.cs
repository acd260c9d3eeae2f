namespace RenvaRex.Core.ViewModels.Maps.Components;

/// <summary>
/// What the weather timeline covers: the moment it is centred on, how far back and forward it
/// reaches, how long playing the whole range takes, the step size and how long a toggled frame
/// lasts.
/// </summary>
public record TimelineSettings(
    DateTime Origin,
    TimeSpan From,
    TimeSpan To,
    TimeSpan SecondsPerFullRange,
    int Increment,
    TimeSpan ToggleableTimeLength);
