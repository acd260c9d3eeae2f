/*
 * Shows a directions menu for a latitude and longitude; distance may be null.
 */
using System.Threading.Tasks;

namespace RenvaRex.Core.Utils;

public interface IDirectionsMenu
{
    Task ShowAsync(double latitude, double longitude, float? distance);
}
