/*
 * Receives a resource request or release for each PlayerWrapper, and a notice through
 * NoMoreResourcesAvailable that no more resources are available.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IPlayerResourceManager<TNativeVideo, TNativePlayer>
        where TNativeVideo : class, INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>
    {
        void RequestResource(PlayerWrapper<TNativeVideo, TNativePlayer> player);
        void ReleaseResource(PlayerWrapper<TNativeVideo, TNativePlayer> player);
        void NoMoreResourcesAvailable();
    }
}
