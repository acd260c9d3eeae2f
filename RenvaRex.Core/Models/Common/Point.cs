namespace RenvaRex.Core.Models.Common
{
    /// <summary>
    /// A map position whose parts may be missing.
    /// </summary>
    public class Point
    {
        public double? Latitude { get; set; }

        public double? Longitude { get; set; }

        /// <summary>
        /// Missing parts become 0.
        /// </summary>
        public Coordinate ToCoordinate() => new Coordinate(Latitude ?? 0, Longitude ?? 0);
    }
}
