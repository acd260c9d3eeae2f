/*
 * Hands out a PlayerWrapper for a video id and takes it back on release. The new() constraint lets
 * a pool construct players itself.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public interface IPlayerPool<TNativeVideo, TNativePlayer>
        where TNativeVideo : class, INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>, new()
    {
        PlayerWrapper<TNativeVideo, TNativePlayer> GetPlayerForVideo(string id);
        void ReleasePlayer(PlayerWrapper<TNativeVideo, TNativePlayer> player);
    }
}
