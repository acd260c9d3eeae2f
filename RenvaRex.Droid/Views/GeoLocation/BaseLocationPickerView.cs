using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities;
using RenvaRex.Core.ViewModels;
using MvvmCross.Base;
using MvvmCross.WeakSubscription;

namespace RenvaRex.Droid.Views.GeoLocation
{
    /// <summary>
    /// Base activity of the screens that pick a location on a map. Subclasses find _mapView and
    /// keep the map it hands out in _googleMap; the view model's interactions move the map and
    /// change its type.
    /// </summary>
    public abstract class BaseLocationPickerView<T> : BaseView<T> where T : BaseViewModel
    {
        protected MapView _mapView;
        protected GoogleMap _googleMap;

        private IDisposable _moveMapSubscription;
        private ITMvxInteraction<Coordinate> _moveMapInteraction;
        private IDisposable _changeMapTypeSubscription;
        private ITMvxInteraction<MapType> _changeMapTypeInteraction;

        /// <summary>
        /// Each raised coordinate centres the map on it.
        /// </summary>
        public ITMvxInteraction<Coordinate> MoveMapInteraction
        {
            get => _moveMapInteraction;
            set
            {
                _moveMapSubscription?.Dispose();
                _moveMapInteraction = value;
                _moveMapSubscription = _moveMapInteraction?.WeakSubscribe(MoveMap);
            }
        }

        /// <summary>
        /// Each raised map type is shown on the map.
        /// </summary>
        public ITMvxInteraction<MapType> ChangeMapTypeInteraction
        {
            get => _changeMapTypeInteraction;
            set
            {
                _changeMapTypeSubscription?.Dispose();
                _changeMapTypeInteraction = value;
                _changeMapTypeSubscription = _changeMapTypeInteraction?.WeakSubscribe(ChangeMapType);
            }
        }

        /// <summary>
        /// The map type constant of the native map for the app's map type; the overlay map types
        /// (GEBCO, USGS) draw over the standard map.
        /// </summary>
        protected int GetNativeMapType(MapType mapType)
        {
            switch (mapType)
            {
                case MapType.Hybrid:
                    return GoogleMap.MapTypeHybrid;
                case MapType.Satellite:
                case MapType.Satellite3D:
                    return GoogleMap.MapTypeSatellite;
                default:
                    return GoogleMap.MapTypeNormal;
            }
        }

        /// <summary>
        /// The drawable of the map type button for a map type.
        /// </summary>
        protected int GetTypeImage(MapType mapType)
        {
            switch (mapType)
            {
                case MapType.Hybrid:
                    return Resource.Drawable.map_type_hybrid;
                case MapType.Satellite:
                case MapType.Satellite3D:
                    return Resource.Drawable.map_type_satellite;
                default:
                    return Resource.Drawable.map_type_standard;
            }
        }

        private void MoveMap(object sender, MvxValueEventArgs<Coordinate> e)
        {
            if (_googleMap == null || e.Value == null)
            {
                return;
            }

            _googleMap.AnimateCamera(CameraUpdateFactory.NewLatLng(new LatLng(e.Value.Latitude, e.Value.Longitude)));
        }

        private void ChangeMapType(object sender, MvxValueEventArgs<MapType> e)
        {
            if (_googleMap != null)
            {
                _googleMap.MapType = GetNativeMapType(e.Value);
            }
        }
    }
}
