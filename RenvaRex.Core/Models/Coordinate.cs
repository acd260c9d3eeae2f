namespace RenvaRex.Core.Models
{
    using System;

    /// <summary>
    /// A latitude/longitude pair in decimal degrees.
    /// </summary>
    public class Coordinate
    {
        public Coordinate()
        {
        }

        public Coordinate(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>
        /// Accuracy radius of a device fix; null for positions that are not fixes.
        /// </summary>
        public double? AccuracyInMeters { get; set; }

        /// <summary>
        /// When a device fix was taken.
        /// </summary>
        public DateTime? UtcDateTime { get; set; }

        /// <summary>
        /// True for the unset 0, 0 position.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsEmpty => Latitude == 0 && Longitude == 0;

        public Common.Point ToPoint() => new Common.Point { Latitude = Latitude, Longitude = Longitude };

        /// <summary>
        /// Great-circle distance to the given point: 'K' kilometres, 'N' nautical miles, 'M' statute miles.
        /// </summary>
        public double DistanceTo(double latitude, double longitude, char unit = 'K')
        {
            double theta = Longitude - longitude;
            double dist = Math.Sin(ToRadians(Latitude)) * Math.Sin(ToRadians(latitude))
                          + Math.Cos(ToRadians(Latitude)) * Math.Cos(ToRadians(latitude)) * Math.Cos(ToRadians(theta));
            dist = Math.Acos(Math.Min(1, Math.Max(-1, dist)));
            dist = dist * 180 / Math.PI * 60 * 1.1515;
            switch (unit)
            {
                case 'K':
                    return dist * 1.609344;
                case 'N':
                    return dist * 0.8684;
                default:
                    return dist;
            }
        }

        public override string ToString() => $"{Latitude}, {Longitude}";

        private static double ToRadians(double degrees) => degrees * Math.PI / 180;
    }
}
