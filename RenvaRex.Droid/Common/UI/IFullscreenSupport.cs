/*
 * Lets a screen or fragment report whether it cares about fullscreen mode.
 */
namespace RenvaRex.Droid.Common.UI
{
    public interface IFullscreenSupport
    {
        bool CaresAboutFullscreen { get; }

    }
}
