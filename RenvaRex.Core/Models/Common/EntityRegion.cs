namespace RenvaRex.Core.Models.Common
{
    /// <summary>
    /// The area an entity (such as a group) covers: a center and a radius in meters.
    /// </summary>
    public class EntityRegion
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public int Radius { get; set; }

        public Point ToPoint() => new Point { Latitude = Latitude, Longitude = Longitude };
    }
}
