using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Models.Maps;

/// <summary>
/// One card of the map items carousel.
/// </summary>
public class CarouselItem
{
    public Media Photo { get; set; }
}
