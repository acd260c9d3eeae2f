/*
 * Holds a map feature's id with its source and layer ids, compared by value across all three.
 */
namespace RenvaRex.Core.NativeCores
{
    public record struct MapFeatureSource
    {
        public string FeatureId;
        public string SourceId;
        public string LayerId;
    }
}
