/*
 * Plays an overlay help, with a separate clean-up call.
 */
namespace RenvaRex.Core.Utils;

public interface IOverlayHelpCore
{
    void Play();

    void CleanUp();
}
