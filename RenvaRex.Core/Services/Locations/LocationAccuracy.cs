/*
 * Accuracy levels in declared order, with LowAccuracy as 0; reordering the members changes their
 * numeric values.
 */
namespace RenvaRex.Core.Services.Locations;

public enum LocationAccuracy
{
    LowAccuracy,
    MediumAccuracy,
    HighAccuracy,
    Driving
}
