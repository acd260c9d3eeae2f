using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Memberships;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels.Components;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.GeoLocation.Components;

/// <summary>
/// The map type button of a map: it starts at the type of the user's map settings and each tap
/// steps to the next one (standard, hybrid, satellite, then satellite 3D for members only) and
/// asks the view to apply it.
/// </summary>
public class MapTypeViewModelComponent : BaseViewModelComponent, IMapTypeViewModelComponent
{
    private static readonly MapType[] QuickMapTypes =
    {
        MapType.Standard,
        MapType.Hybrid,
        MapType.Satellite,
        MapType.Satellite3D,
    };

    private MapType _mapType;
    private float _tiltAngle3DMap;

    public MapTypeViewModelComponent(ICoreServices coreServices, IMvxHelper mvxHelper) : base(coreServices)
    {
        _mapType = coreServices.Preferences.MapSettings?.MapType ?? MapType.Standard;
        ChangeMapTypeInteraction = mvxHelper.CreateInteraction<MapType>();
        NextMapTypeCommand = new FAMvxCommand(() => ChangeMapType(NextMapType));
    }

    public ITMvxInteraction<MapType> ChangeMapTypeInteraction { get; }

    public MapType MapType
    {
        get => _mapType;
        set
        {
            if (SetProperty(ref _mapType, value))
            {
                RaisePropertyChanged(nameof(NextMapType));
            }
        }
    }

    /// <summary>
    /// The type after the current one; satellite 3D is skipped without the membership, and a type
    /// outside the quick ones steps back to standard.
    /// </summary>
    public MapType NextMapType
    {
        get
        {
            var available = QuickMapTypes
                .Where(t => t != MapType.Satellite3D || _coreServices.MembershipService.IsEnabled(Feature.MapTypeSatellite3D))
                .ToList();
            var index = available.IndexOf(_mapType);
            return index < 0 ? MapType.Standard : available[(index + 1) % available.Count];
        }
    }

    public IMvxCommand NextMapTypeCommand { get; }

    public float TiltAngle3DMap
    {
        get => _tiltAngle3DMap;
        set => SetProperty(ref _tiltAngle3DMap, value);
    }

    private void ChangeMapType(MapType mapType)
    {
        MapType = mapType;
        ChangeMapTypeInteraction.Raise(mapType);
    }
}
