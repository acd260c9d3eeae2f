/*
 * Two measurement systems, Metric as 1 and USA as 2.
 */
namespace RenvaRex.Core.Utilities;

public enum MeasurementSystem
{
	Metric = 1,
	USA = 2
}
