/*
 * Shows or hides the attribution through a single boolean method.
 */
namespace RenvaRex.Droid.Utilities.Images
{
    public interface IGiphyAttribution
    {
        void SetVisibility(bool display);
    }
}
