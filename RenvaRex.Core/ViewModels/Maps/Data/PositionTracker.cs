/*
 * Records which map positions are in use, keyed by the id that MapItem builds from a latitude and
 * longitude. TrackPosition claims a position and throws if it is already taken.
 * GetCollisionFreePosition searches outward from a requested position for one whose id is not yet
 * tracked, and Reset forgets every claim.
 */
namespace RenvaRex.Core.ViewModels.Maps.Data
{
    using System;
    using System.Collections.Generic;

    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.Maps;
    using RenvaRex.Core.Utilities;

    public class PositionTracker : IPositionTracker

    {
        /// <summary>
        /// Key and value are the same id; only the keys are ever read.
        /// </summary>
        private Dictionary<string, string> _trackedPositions = new Dictionary<string, string>();
        private AsyncLock _mutex = new AsyncLock();
        private object _lockObject = new object();

        public bool IsPositionTracked(double lat, double lon)
        {
            var latLonId = MapItem.GetPositionIdForLatAndLong(lat, lon);
            return _trackedPositions.ContainsKey(latLonId);
        }

        public void TrackPosition(double lat, double lon)
        {
            lock(_lockObject)
            {
                // The check and the Add run inside the same lock, so two TrackPosition calls
                // cannot both pass the check for one id.
                if (IsPositionTracked(lat, lon))
                {
                    throw new InvalidOperationException($"Latitude {lat} and longitude {lon} are already in use");
                }

                var latLonId = MapItem.GetPositionIdForLatAndLong(lat, lon);
                _trackedPositions.Add(latLonId, latLonId);
            }
        }

        public void Reset()
        {
            _trackedPositions.Clear();
        }

        /// <summary>
        /// The returned position is not tracked here; callers must pass it to TrackPosition to
        /// claim it.
        /// </summary>
        public Coordinate GetCollisionFreePosition(double lat, double lon)
        {
            float increment = 0.000002f;
            double finalLat = lat;
            double finalLon= lon;

            var collisionFreeLocation = false;
            var latLonId = "";

            var multiplyUnit = 1;
            var loopCounter = 1;
            // The eight steps cancel out over a pass, so each pass ends back at the start. In
            // increment units, pass one visits (-1,0), (-2,-1), (-2,-2), (-1,-3), (0,-3), (1,-2),
            // (1,-1), then (0,0). Pass two repeats the same steps at double size.
            var incrementDecrementArray = new List<Tuple<int, int>>
            {
                new Tuple<int, int>(-1,0),
                new Tuple<int, int>(-1,-1),
                new Tuple<int, int>(0,-1),
                new Tuple<int, int>(1,-1),
                new Tuple<int, int>(1,0),
                new Tuple<int, int>(1,1),
                new Tuple<int, int>(0,1),
                new Tuple<int, int>(-1,1),
            };

            while (!collisionFreeLocation)
            {
                // Offsets accumulate in finalLat and finalLon rather than being applied from the
                // original point. The search stops at the first untracked id, even in the middle
                // of a pass.
                loopCounter = 0;
                while (!collisionFreeLocation && loopCounter < incrementDecrementArray.Count)
                {
                    finalLat += incrementDecrementArray[loopCounter].Item1 * multiplyUnit * increment;
                    finalLon += incrementDecrementArray[loopCounter].Item2 * multiplyUnit * increment;
                    latLonId = MapItem.GetPositionIdForLatAndLong(finalLat, finalLon);
                    collisionFreeLocation = !_trackedPositions.ContainsKey(latLonId);
                    loopCounter++;
                }

                multiplyUnit++;
            }

            return new Coordinate()
            {
                Latitude = finalLat,
                Longitude = finalLon
            };
        }
    }
}
