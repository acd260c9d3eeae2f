/*
 * Creates one CarouselItem from a MapItemDetail.
 */
using RenvaRex.Core.Models.Maps;

namespace RenvaRex.Core.ViewModels.Maps.Utils;

public interface ICarouseItemBuilder
{
    CarouselItem Create(MapItemDetail mapItem);
}
