using System;

namespace RenvaRex.Core.Utilities.Compass;

/// <summary>
/// Cross platform Compass implementation which helps provide compass information for the device
/// </summary>
public interface ICompass : IDisposable
{
	/// <summary>
	/// Tells whether the device has built-in support for digital compass interface.
	/// </summary>
	bool IsSupported { get; }

	/// <summary>
	/// Starts listening for compass events
	/// </summary>
	void Start(SensorSpeed speed = SensorSpeed.Normal);

	/// <summary>
	/// Stops listening for compass events
	/// </summary>
	void Stop();

	/// <summary>
	/// Raised whenever a compass reading is taken.
	/// </summary>
	event EventHandler<CompassChangedEventArgs> CompassChanged;
}
