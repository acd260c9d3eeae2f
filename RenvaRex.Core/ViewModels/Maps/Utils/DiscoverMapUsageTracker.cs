/*
 * Records how a map discovery screen is used by sending sub-feature labels to a feature usage
 * tracker, all filed under one main feature name. The main feature is set by Initialize, and most
 * methods then call EnsureInitialized, which throws until Initialize has run. TrackUsageEvent
 * sends a fixed sequence of events from a MapDataSettings snapshot. TrackPinsAndLayersAdded
 * compares two snapshots and sends only what became newly present. TrackMapModeLoaded is the one
 * method that sends a named event with properties to the marketing tracker instead.
 */
using System;
using System.Collections.Generic;
using RenvaRex.Core.Models.Maps;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Marketing;

namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    public class DiscoverMapUsageTracker : IDiscoverMapUsageTracker
    {
        private readonly IFeatureUsageTracker _featureUsageTracker;
        private readonly IMarketingTracker _marketingTracker;
        /// <summary>
        /// Main feature name that every feature usage event is filed under; it stays null until
        /// Initialize assigns it.
        /// </summary>
        private string _featureUsageTrackerMainFeature;
        /// <summary>
        /// Set by Initialize and read by EnsureInitialized.
        /// </summary>
        private bool _isInitialized;

        public DiscoverMapUsageTracker(IFeatureUsageTracker featureUsageTracker, IMarketingTracker marketingTracker)
        {
            _featureUsageTracker = featureUsageTracker;
            _marketingTracker = marketingTracker;
        }

        /// <summary>
        /// Calling this again replaces the main feature name for all later events; the argument is
        /// stored as given, with no null check.
        /// </summary>
        public void Initialize(string featureUsageTrackerMainFeature)
        {
            _featureUsageTrackerMainFeature = featureUsageTrackerMainFeature;
            _isInitialized = true;
        }

        /// <summary>
        /// Sends "Basic" first, then "Exact Locations" if any post pin is shown, then one label per
        /// active layer, and finally the map type sub-feature. For example, settings with a post
        /// pin and Contours produce four events in that order. The helper methods each run
        /// EnsureInitialized again, which has no further effect once initialized.
        /// </summary>
        public void TrackUsageEvent(MapDataSettings mapDataSettings)
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Basic");
            TrackExactLocationUsageIfNeeded(mapDataSettings);
            TrackMapLayersUsageIfNeeded(mapDataSettings);
            TrackMapTypeUsage(mapDataSettings);
        }

        public void TrackCompassUsage()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Compass");
        }

        public void TrackMeasureUsage()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Measure");
        }

        public void TrackExactLocationUsage()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Exact Locations");
        }

        public void TrackMapTypeUsage(MapDataSettings mapDataSettings)
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, mapDataSettings.MapType.GetMapTypeSubfeature());
        }

        /// <summary>
        /// Maps a single layer to the same labels that TrackMapLayersUsageIfNeeded and
        /// TrackPinsAndLayersAdded use, so events for the same layer share one sub-feature name. A
        /// value not listed falls through to a label built from the enum name, such as "Unknown
        /// Layer - X" for a layer named X.
        /// </summary>
        public void TrackMapLayersUsage(MapLayerType mapLayerType)
        {
            string layerInUse = mapLayerType switch
            {
                MapLayerType.NauticalCharts => "US Nautical Charts",
                MapLayerType.Contours => "Ocean Contours",
                MapLayerType.ShadedRelief => "Shaded Relief",
                MapLayerType.WaterFlowDirection => "USGS Water Flow Direction",
                MapLayerType.NavionicsDepthCharts => "Navionics Depth Chart",
                MapLayerType.PublicLands => "US Public Lands",
                _ => $"Unknown Layer - {mapLayerType}"
            };
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, layerInUse);
        }

        /// <summary>
        /// Each layer is checked on its own, so every active layer sends its own event. Settings
        /// with no listed layers send nothing.
        /// </summary>
        public void TrackMapLayersUsageIfNeeded(MapDataSettings mapDataSettings)
        {
            EnsureInitialized();
            if (mapDataSettings.HasLayer(MapLayerType.NauticalCharts))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "US Nautical Charts");
            }

            if (mapDataSettings.HasLayer(MapLayerType.Contours))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Ocean Contours");
            }

            if (mapDataSettings.HasLayer(MapLayerType.ShadedRelief))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Shaded Relief");
            }

            if (mapDataSettings.HasLayer(MapLayerType.WaterFlowDirection))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "USGS Water Flow Direction");
            }

            if (mapDataSettings.HasLayer(MapLayerType.NavionicsDepthCharts))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Navionics Depth Chart");
            }

            if (mapDataSettings.HasLayer(MapLayerType.PublicLands))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "US Public Lands");
            }
        }

        public void TrackExactLocationUsageIfNeeded(MapDataSettings mapDataSettings)
        {
            EnsureInitialized();
            if (mapDataSettings.HasAnyPostPin())
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Exact Locations");
            }
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, each line of the condition is a pair that is
        /// true only when that pin type is absent in the old settings and present in the new. If
        /// several pin types are newly added, "Exact Locations" is still sent once.
        /// </summary>
        public void TrackPinsAndLayersAdded(MapDataSettings oldMapDataSettings, MapDataSettings newMapDataSettings)
        {
            if (!oldMapDataSettings.HasPin(Enums.EntityType.Catch) && newMapDataSettings.HasPin(Enums.EntityType.Catch) ||
                !oldMapDataSettings.HasPin(Enums.EntityType.PhotoPost) && newMapDataSettings.HasPin(Enums.EntityType.PhotoPost) ||
                !oldMapDataSettings.HasPin(Enums.EntityType.Location) && newMapDataSettings.HasPin(Enums.EntityType.Location) ||
                !oldMapDataSettings.HasPin(Enums.EntityType.Report) && newMapDataSettings.HasPin(Enums.EntityType.Report))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Exact Locations");
            }

            // Each layer follows the same absent-then-present rule. For example, if the old
            // settings had Contours and the new settings have Contours and ShadedRelief, only
            // "Shaded Relief" is sent here.
            if (!oldMapDataSettings.HasLayer(MapLayerType.NauticalCharts) && newMapDataSettings.HasLayer(MapLayerType.NauticalCharts))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "US Nautical Charts");
            }

            if (!oldMapDataSettings.HasLayer(MapLayerType.Contours) && newMapDataSettings.HasLayer(MapLayerType.Contours))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Ocean Contours");
            }

            if (!oldMapDataSettings.HasLayer(MapLayerType.ShadedRelief) && newMapDataSettings.HasLayer(MapLayerType.ShadedRelief))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Shaded Relief");
            }

            if (!oldMapDataSettings.HasLayer(MapLayerType.WaterFlowDirection) && newMapDataSettings.HasLayer(MapLayerType.WaterFlowDirection))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "USGS Water Flow Direction");
            }

            if (!oldMapDataSettings.HasLayer(MapLayerType.NavionicsDepthCharts) && newMapDataSettings.HasLayer(MapLayerType.NavionicsDepthCharts))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Navionics Depth Chart");
            }

            if (!oldMapDataSettings.HasLayer(MapLayerType.PublicLands) && newMapDataSettings.HasLayer(MapLayerType.PublicLands))
            {
                _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "US Public Lands");
            }

            // The map type is sent on every call, whether or not it changed.
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, newMapDataSettings.MapType.GetMapTypeSubfeature());
        }

        public void TrackQuickActionsEdited()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Quick Actions Edit");
        }

        public void TrackCurrentCoordinatesBarUsage()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Currrent Coordinates Bar");
        }

        public void TrackZoomControlsUsage()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Zoom Controls");
        }

        public void TrackMapModeChanged()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Map Mode Changed");
        }

        /// <summary>
        /// A null mapMode gives a mode of an empty string and is_custom "false". Comparing Editable
        /// with == true also treats null as "false". Both values are sent as strings rather than as
        /// booleans.
        /// </summary>
        public void TrackMapModeLoaded(MapMode mapMode)
        {
            EnsureInitialized();
            var properties = new Dictionary<string, object>
            {
                ["mode"] = mapMode?.Name ?? string.Empty,
                ["is_custom"] = mapMode?.Editable == true ? "true" : "false"
            };
            _marketingTracker.TrackEvent("map_mode_loaded", properties);
        }

        public void TrackMapModeSaved()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Map Mode Saved");
        }

        public void TrackFiltersApplied()
        {
            EnsureInitialized();
            _featureUsageTracker.Track(_featureUsageTrackerMainFeature, "Filters");
        }

        /// <summary>
        /// Throws InvalidOperationException before any tracker call is made, so no event is sent
        /// under a missing main feature by the methods that call it.
        /// </summary>
        private void EnsureInitialized()
        {
            if (!_isInitialized)
            {
                throw new InvalidOperationException("DiscoverMapUsageTracker is not initialized. Call Initialize() first.");
            }
        }
    }
}
