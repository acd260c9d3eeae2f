/*
 * Holds the current map type and the next one, a command to move to it, an interaction that
 * carries a MapType, and the 3D tilt angle.
 */
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.GeoLocation.Components;

public interface IMapTypeViewModelComponent
{
    ITMvxInteraction<MapType> ChangeMapTypeInteraction { get; }
    MapType MapType { get; set; }
    MapType NextMapType { get; }
    IMvxCommand NextMapTypeCommand { get; }
    float TiltAngle3DMap { get; set; }
}
