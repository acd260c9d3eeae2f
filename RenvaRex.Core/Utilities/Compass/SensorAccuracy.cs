namespace RenvaRex.Core.Utilities.Compass;

/// <summary>
/// Accuracy levels go from High at 0 to Low at 2, so larger values are less accurate.
/// </summary>
public enum SensorAccuracy
{
	/// <summary>
	/// Indicates a very high level of accuracy.
	/// </summary>
	High = 0,
	/// <summary>
	/// Indicates a moderate level of accuracy.
	/// </summary>
	Medium = 1,
	/// <summary>
	/// Indicates a low level of accuracy.
	/// </summary>
	Low = 2
}
