/*
 * Holds a map's recommended zoom, tile zoom range and tile URL template, and compares two
 * instances by value across all four properties.
 */
namespace RenvaRex.Core.Models.Maps
{
    public class MapMetadata
    {
        public float RecommendedZoomLevel { get; set; }
        public int MinTileZoomLevel { get; set; }
        public int MaxTileZoomLevel { get; set; }
        public string TilesUrlTemplate { get; set; }

        public override bool Equals(object obj)
        {
            if (!(obj is MapMetadata other))
                return false;

            return RecommendedZoomLevel == other.RecommendedZoomLevel
                && MinTileZoomLevel == other.MinTileZoomLevel
                && MaxTileZoomLevel == other.MaxTileZoomLevel
                && TilesUrlTemplate == other.TilesUrlTemplate;
        }

        public override int GetHashCode()
        {
            // Summing the four hashes keeps equal instances equal in hash, and a null template
            // adds zero instead of throwing.
            return RecommendedZoomLevel.GetHashCode()
                + MinTileZoomLevel.GetHashCode()
                + MaxTileZoomLevel.GetHashCode()
                + (TilesUrlTemplate?.GetHashCode() ?? 0);
        }
    }
}
