/*
 * Tracks use of a feature by main and sub feature name.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface IFeatureUsageTracker
    {
        void Track(string mainFeature, string subFeature);
    }
}
