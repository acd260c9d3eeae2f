namespace RenvaRex.Core.Utilities.Sensors;

/// <summary>
/// Reports the device's ground speed while running.
/// </summary>
public interface ISpeedometer
{
    /// <summary>
    /// Calls onSpeedChanged with each new speed in meters per second until the token is
    /// cancelled.
    /// </summary>
    void Start(CancellationToken cancellationToken, Action<float> onSpeedChanged);
}
