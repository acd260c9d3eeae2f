namespace RenvaRex.Core.Utilities.Compass;

/// <summary>
/// A compass reading: the heading in degrees from magnetic north (0 to 360) and how reliable the
/// sensor says it is.
/// </summary>
public class CompassChangedEventArgs : EventArgs
{
	public CompassChangedEventArgs(double heading, SensorAccuracy accuracy)
	{
		Heading = heading;
		Accuracy = accuracy;
	}

	public double Heading { get; }

	public SensorAccuracy Accuracy { get; }
}
