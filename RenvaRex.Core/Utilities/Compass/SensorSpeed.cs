namespace RenvaRex.Core.Utilities.Compass;

/// <summary>
/// Specifies the speed of the sensor.
/// </summary>
public enum SensorSpeed
{
	/// <summary>
	/// The fastest sensor speed.
	/// </summary>
	Fastest = 0,
	/// <summary>
	/// The sensor speed typically used for games.
	/// </summary>
	Game = 1,
	/// <summary>
	/// The normal sensor speed.
	/// </summary>
	Normal = 2,
	/// <summary>
	/// The sensor speed typically used for UI.
	/// </summary>
	UI = 3
}
