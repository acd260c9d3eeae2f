/*
 * Caches map points fetched tile by tile in a 361 by 181 grid of one-degree cells, and answers
 * taps by counting cached points near them. LoadPoints hands LoadPointsImpl to the injected
 * executor. LoadPointsImpl skips a tile whose own key, or a coarser ancestor's key, is already
 * recorded; otherwise it fetches points from the map service, files each under truncated longitude
 * plus 180 and latitude plus 90, and records the tile key. CountNearPoints reads that grid, and
 * Reset empties it. Outside the constructor, the grid, counters and tile set are touched only
 * under _lockObj.
 */
namespace RenvaRex.Core.ViewModels.Maps.Utils
{
    using RenvaRex.Core.Models;
    using RenvaRex.Core.Models.Maps;
    using RenvaRex.Core.Services;
    using RenvaRex.Core.Services.Maps;
    using RenvaRex.Core.Utilities.Extensions;
    using RenvaRex.Core.ViewModels.Components;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    public class TilesManager : ITilesManager
    {
        /// <summary>
        /// 361 and 181 leave room for indexes 0 to 360 and 0 to 180, which cover longitudes -180 to
        /// 180 and latitudes -90 to 90 once the offsets are added.
        /// </summary>
        private const int WORLD_COORDINATES_X_SIZE = 361;
        private const int WORLD_COORDINATES_Y_SIZE = 181;

        protected readonly IMapService _mapService;
        protected readonly ITDateTime _tDateTime;
        protected readonly ICoreServices _coreServices;
        protected readonly ILoadPointsTaskExecuter _loadPointsTaskExecuter;

        /// <summary>
        /// A cell stays null until a point lands in it.
        /// </summary>
        protected HashSet<MapPoint>[,] _worldCoordinates;
        /// <summary>
        /// Holds "x,y,z" keys of tiles whose points have been loaded.
        /// </summary>
        protected HashSet<string> _loadedTiles;
        protected int _worldCoordinatesClusterCount;
        protected int _worldCoordinatesIndividualPointsCount;
        protected bool _isMapDiagnosticsActive;

        protected object _lockObj = new object();

        public TilesManager(IMapService mapService, ILoadPointsTaskExecuter loadPointsTaskExecuter, ICoreServices coreServices)
        {
            _mapService = mapService;
            _coreServices = coreServices;
            _loadPointsTaskExecuter = loadPointsTaskExecuter;

            _worldCoordinates = new HashSet<MapPoint>[WORLD_COORDINATES_X_SIZE, WORLD_COORDINATES_Y_SIZE];
            _loadedTiles = new HashSet<string>();
        }

        public async Task LoadPoints(MapTilesCoordinates mapTilesCoordinates, CancellationToken cancellationToken)
        {
            _isMapDiagnosticsActive = _coreServices.Preferences.IsMapDiagnosticsActive;

            // The delegate forwards whatever token the executor hands it to LoadPointsImpl.
            Func<CancellationToken, Task> task = (c) => LoadPointsImpl(mapTilesCoordinates, c);
            await _loadPointsTaskExecuter.Execute(task, cancellationToken);
        }

        public CountNearPointsResult CountNearPoints(MapClick mapClick)
        {
            _isMapDiagnosticsActive = _coreServices.Preferences.IsMapDiagnosticsActive;

            // Truncation goes toward zero. For example, latitude 41.7 and longitude -3.7 give
            // indexes 41 and -3, so x = 177 and y = 131. Latitudes -0.5 and 0.5 share index 0.
            int latIndex = (int)Math.Truncate(mapClick.Coordinates.Latitude);
            int lonIndex = (int)Math.Truncate(mapClick.Coordinates.Longitude);

            Trace($"latIndex = {latIndex} lonIndex = {lonIndex}");

            int x = lonIndex + 180;
            int y = latIndex + 90;

            // Original point
            CountNearPointsResult result = CountNearPoints(mapClick, x, y);
            // Neighbours are tried clockwise from upper left, and each later check runs only while
            // no clusters have been found. The result therefore comes from the first cell with a
            // cluster, or from the last valid cell if all are empty. Columns do not wrap across
            // longitude 180.
            if (result.ClustersCount == 0 && AreXYValid(x - 1, y - 1))
            {
                // Upper left
                result = CountNearPoints(mapClick, x - 1, y - 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x, y - 1))
            {
                // Upper
                result = CountNearPoints(mapClick, x, y - 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x + 1, y - 1))
            {
                // Upper right
                result = CountNearPoints(mapClick, x + 1, y - 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x + 1, y))
            {
                // Right
                result = CountNearPoints(mapClick, x + 1, y);
            }

            if (result.ClustersCount == 0 && AreXYValid(x + 1, y + 1))
            {
                // Lower right
                result = CountNearPoints(mapClick, x + 1, y + 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x, y + 1))
            {
                // Lower 
                result = CountNearPoints(mapClick, x, y + 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x - 1, y + 1))
            {
                // Lower left
                result = CountNearPoints(mapClick, x - 1, y + 1);
            }

            if (result.ClustersCount == 0 && AreXYValid(x - 1, y))
            {
                // Left
                result = CountNearPoints(mapClick, x - 1, y);
            }

            return result;
        }

        private bool AreXYValid(int x, int y) =>
            x >= 0 && y >= 0 && x < WORLD_COORDINATES_X_SIZE && y < WORLD_COORDINATES_Y_SIZE;

        /// <summary>
        /// DistanceTo is called with the 'K' flag, and its result is compared against twice
        /// TouchAreaRadio. PointsCount sums each MapPoint's Count, ClustersCount counts MapPoints,
        /// and ClosestPoint is null when nothing is in range.
        /// </summary>
        private CountNearPointsResult CountNearPoints(MapClick mapClick, int x, int y)
        {
            MapPoint closestPoint = null;
            // Starting at int.MaxValue lets the first in-range point always become the closest.
            double minDistance = int.MaxValue;
            int nearTouchAreaPointsCount = 0;
            int nearTouchAreaClustersCount = 0;

            lock (_lockObj)
            {
                HashSet<MapPoint> degreeCoordinates = _worldCoordinates[x, y];
                float touchAreaDiameter = mapClick.TouchAreaRadio * 2;
                Trace($"degreeCoordinates is null? {degreeCoordinates == null}");

                // A null cell is treated as empty.
                foreach (MapPoint mapPoint in degreeCoordinates ?? Enumerable.Empty<MapPoint>())
                {
                    double distance = mapClick.Coordinates.DistanceTo(mapPoint.Latitude, mapPoint.Longitude, 'K');
                    if (distance < touchAreaDiameter)
                    {
                        Trace($"distance = {distance} touchAreaRadio = {mapClick.TouchAreaRadio}");

                        nearTouchAreaPointsCount += mapPoint.Count;
                        nearTouchAreaClustersCount++;

                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            closestPoint = mapPoint;
                        }
                    }
                }
                var countNearPointsResult = new CountNearPointsResult
                {
                    PointsCount = nearTouchAreaPointsCount,
                    ClustersCount = nearTouchAreaClustersCount,
                    ClosestPoint = closestPoint == null ? null : new Coordinate { Latitude = closestPoint.Latitude, Longitude = closestPoint.Longitude }
                };

                Trace($"X = {x} Y = {y} nearTouchAreaPointsCount = {nearTouchAreaPointsCount} nearTouchAreaClustersCount = {nearTouchAreaClustersCount}");

                return countNearPointsResult;
            }
        }

        public void Reset()
        {
            _isMapDiagnosticsActive = _coreServices.Preferences.IsMapDiagnosticsActive;

            lock (_lockObj)
            {
                // Allocating a new grid drops every cell at once instead of clearing each set.
                _worldCoordinates = new HashSet<MapPoint>[WORLD_COORDINATES_X_SIZE, WORLD_COORDINATES_Y_SIZE];
                _worldCoordinatesClusterCount = 0;
                _worldCoordinatesIndividualPointsCount = 0;
                _loadedTiles.Clear();
            }
        }

        /// <summary>
        /// Uses Web Mercator tile numbering. At zoom 1, longitude 0 gives X = 180/360 * 2 = 1.
        /// Latitude 0 gives log(tan 0 + 1/cos 0) = 0, so Y = (1 - 0)/2 * 2 = 1.
        /// </summary>
        public MapTilesCoordinates Coordinates2Tiles(Coordinate coordinate, int zoom)
        {
            return new MapTilesCoordinates
            {
                X = Long2TileX(coordinate.Longitude, zoom),
                Y = Lat2TileY(coordinate.Latitude, zoom),
                Z = zoom
            };
        }

        private bool IsTilePointsAlreadyLoaded(MapTilesCoordinates mapTilesCoordinates)
        {
            lock (_lockObj)
            {
                int tilesCoordinateX = mapTilesCoordinates.X;
                int tilesCoordinateY = mapTilesCoordinates.Y;
                int zoom = mapTilesCoordinates.Z;

                string tilesCoordinateStr = $"{tilesCoordinateX},{tilesCoordinateY},{zoom}";

                // Each round moves to the parent tile by halving X and Y and lowering zoom. For
                // example, (5,3,4) checks "5,3,4", then "2,1,3", then "1,0,2", then stops at zoom
                // 1 and returns false. A match on "2,1,3" would stop at zoom 3 and return true. A
                // match at zoom 1 is never reported as loaded.
                while (zoom > 1 && !_loadedTiles.Contains(tilesCoordinateStr))
                {
                    tilesCoordinateX = (int)Math.Floor(tilesCoordinateX / 2.0);
                    tilesCoordinateY = (int)Math.Floor(tilesCoordinateY / 2.0);
                    zoom -= 1;
                    tilesCoordinateStr = $"{tilesCoordinateX},{tilesCoordinateY},{zoom}";
                }

                Trace($"Tile {mapTilesCoordinates.X}, {mapTilesCoordinates.Y}, {mapTilesCoordinates.Z} already loaded = {zoom > 1}");
                return zoom > 1;
            }
        }

        private async Task LoadPointsImpl(MapTilesCoordinates mapTilesCoordinates, CancellationToken cancellationToken)
        {
            // This check and the later recording of the tile key are separate lock sections.
            if (this.IsTilePointsAlreadyLoaded(mapTilesCoordinates))
            {
                return;
            }

            // The fetch runs outside the lock because a C# lock statement cannot contain an await.
            IList<MapPoint> mapPoints = await _mapService.GetMapItemsByTilesCoordinates(mapTilesCoordinates, _coreServices.Preferences.MapSettings, cancellationToken);

            Trace($"Loaded Points = {mapPoints?.Count ?? 0} Map Tiles Coordinates X = {mapTilesCoordinates.X} Y = {mapTilesCoordinates.Y} Z = {mapTilesCoordinates.Z}");
            lock (_lockObj)
            {
                foreach (MapPoint mapPoint in mapPoints ?? Enumerable.Empty<MapPoint>())
                {
                    try
                    {
                        // This uses the same truncated mapping as CountNearPoints, so lookups
                        // reach the cell where the point was stored.
                        int xCoordinates = (int)Math.Truncate(mapPoint.Longitude) + 180;
                        int yCoordinates = (int)Math.Truncate(mapPoint.Latitude) + 90;

                        if (_worldCoordinates[xCoordinates, yCoordinates] == null)
                        {
                            _worldCoordinates[xCoordinates, yCoordinates] = new HashSet<MapPoint>();
                        }

                        // Add returns false for a point equal to one already stored (same latitude
                        // and longitude), so reloaded points are not counted twice.
                        if (_worldCoordinates[xCoordinates, yCoordinates].Add(mapPoint))
                        {
                            _worldCoordinatesClusterCount++;
                            _worldCoordinatesIndividualPointsCount += mapPoint.Count;
                        }
                    }
                    catch (Exception exp)
                    {
                        // A point outside the grid throws an index exception here and is only
                        // logged. The remaining points still load.
                        _coreServices.Log.Exception(exp);
                    }
                }

                // The tile is recorded even when it returned no points or some points failed. It
                // will not be fetched again until Reset.
                string tilesCoordinateStr = $"{mapTilesCoordinates.X},{mapTilesCoordinates.Y},{mapTilesCoordinates.Z}";
                _loadedTiles.Add(tilesCoordinateStr);

                Trace($"Cluster total = {_worldCoordinatesClusterCount} Points total = {_worldCoordinatesIndividualPointsCount}");
            }
        }

        /// <summary>
        /// Convert longitude to tile in degrees
        /// </summary>
        private int Long2TileX(double lon, int z)
        {
            return (int)(Math.Floor((lon + 180.0) / 360.0 * (1 << z)));
        }

        /// <summary>
        /// Convert latitude to tile in degrees
        /// </summary>
        private int Lat2TileY(double lat, int z)
        {
            return (int)(Math.Floor((1 - Math.Log(Math.Tan(lat.DegreesToRadians()) + 1 / Math.Cos(lat.DegreesToRadians())) / Math.PI) / 2 * (1 << z)));
        }

        /// <summary>
        /// Writes to the native log, tagged with the class name.
        /// </summary>
        private void Trace(string message)
        {
            _coreServices.Log.NativeInfo(nameof(TilesManager), message);
        }
    }

    /// <summary>
    /// Equality compares only latitude and longitude, so a second point at the same spot with a
    /// different Count is treated as a duplicate and the first one stays. The hash truncates the
    /// sum before multiplying: 41.5 + 2.25 = 43.75 gives 43 * 100000 = 4300000. Equal points have
    /// equal sums, so their hashes match.
    /// </summary>
    public class MapPoint
    {
        public double Latitude
        {
            get; set;
        }

        public double Longitude
        {
            get; set;
        }

        public int Count
        {
            get; set;
        }

        public override bool Equals(object obj)
        {
            if (obj is not MapPoint other)
            {
                return false;
            }

            return other.Latitude == this.Latitude && other.Longitude == this.Longitude;
        }

        public override int GetHashCode()
        {
            return (int)(Latitude + Longitude) * 100000;
        }
    }

    /// <summary>
    /// Holds the outcome of one cell search in CountNearPoints.
    /// </summary>
    public class CountNearPointsResult
    {
        public int PointsCount
        {
            get; set;
        }

        public int ClustersCount
        {
            get; set;
        }

        public Coordinate ClosestPoint
        {
            get; set;
        }
    }
}
