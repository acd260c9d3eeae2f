/*
 * Declares turning a heading into compass text and a speed into a display string.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils.Sensors
{
    public interface ICompassTextBuilder
    {
        CompassText Build(float degrees);

        string BuildSpeed(float speed);
    }
}
