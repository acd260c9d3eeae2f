/*
 * Flood severity levels with explicit values 0 to 3; default(FloodType) is Action.
 */
namespace RenvaRex.Core.ViewModels.Locations.Data;

public enum FloodType
{
    Action = 0,
    Minor = 1,
    Moderate = 2,
    Major = 3,
}
