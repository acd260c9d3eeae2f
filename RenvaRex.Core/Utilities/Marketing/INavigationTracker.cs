/*
 * Single-method contract that receives a URL string for navigation tracking.
 */
namespace RenvaRex.Core.Utilities.Marketing
{
    public interface INavigationTracker
    {
        void TrackNavigation(string url);
    }
}
