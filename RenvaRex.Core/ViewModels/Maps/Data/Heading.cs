/*
 * Immutable compass heading value paired with its sensor accuracy, both fixed at construction.
 */
using Compass = RenvaRex.Core.Utilities.Compass;

namespace RenvaRex.Core.ViewModels.Maps.Data
{
    public class Heading(double value, Compass.SensorAccuracy accuracy)
    {
        public double Value { get; } = value;

        public Compass.SensorAccuracy Accuracy { get; } = accuracy;
    }
}
