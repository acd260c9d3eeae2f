/*
 * Holds the optional minimum and maximum zoom of a map layer; either bound may be null.
 */
namespace RenvaRex.Core.Models.Maps;

public interface ILayerSettings
{
    float? MinZoom { get; set; }
    float? MaxZoom { get; set; }
}
