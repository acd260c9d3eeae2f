/*
 * Declares one async call, named for tracking a pending install, that returns a bool.
 */
namespace RenvaRex.Core.Services;

public interface IInstallTrackService
{
    Task<bool> TrackInstallIfPending();
}
