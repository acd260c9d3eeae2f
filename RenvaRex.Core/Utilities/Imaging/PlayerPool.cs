/*
 * Hands out player wrappers keyed by video id and tracks how many users each has through
 * UsageCount. A request for an id that is already mapped returns the same wrapper. Otherwise the
 * pool rebinds a mapped wrapper whose count is zero, then takes a pre-created clean player, and
 * only then creates a new one. Releasing lowers the count, and at zero the mapping is dropped, the
 * video is cleared, and the wrapper is either kept as a spare or disposed.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public class PlayerPool<TNativeVideo, TNativePlayer> : IPlayerPool<TNativeVideo, TNativePlayer>
        where TNativeVideo : class, INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>, new()
    {
        /// <summary>
        /// Sets both how many idle players are created up front and how many idle players are kept
        /// after release.
        /// </summary>
        const int UNUSED_LIMIT = 4;

        /// <summary>
        /// Counts only wrappers mapped to an id, not the idle clean ones.
        /// </summary>
        public int PlayerCount => _players.Count;

        List<PoolEntry> _players = new List<PoolEntry>();
        List<PlayerWrapper<TNativeVideo, TNativePlayer>> _cleanPlayers = new List<PlayerWrapper<TNativeVideo, TNativePlayer>>();

        public PlayerPool()
        {
            for (int i = 0; i < UNUSED_LIMIT; i++)
            {
                _cleanPlayers.Add(new PlayerWrapper<TNativeVideo, TNativePlayer>(new TNativePlayer()));
            }
        }

        public PlayerWrapper<TNativeVideo, TNativePlayer> GetPlayerForVideo(string id)
        {
            PlayerWrapper<TNativeVideo, TNativePlayer> player;

            var used = _players.FirstOrDefault(c => c.Key == id);
            if (used != null)
            {
                player = used.Player;
            }
            else
            {
                var recyclable = _players.FirstOrDefault(c => c.Player.UsageCount == 0);
                if (recyclable != null)
                {
                    _players.Remove(recyclable);
                    player = recyclable.Player;
                    // Default of a class type is null, so this unbinds the old video before the
                    // wrapper serves the new id.
                    player.SetVideo(default(TNativeVideo));
                    _players.Add(new PoolEntry { Key = id, Player = player });
                }
                else
                {
                    var clean = _cleanPlayers.FirstOrDefault();
                    if (clean != null)
                    {
                        _cleanPlayers.Remove(clean);
                        player = clean;
                        _players.Add(new PoolEntry { Key = id, Player = player });
                    }
                    else
                    {
                        player = new PlayerWrapper<TNativeVideo, TNativePlayer>(new TNativePlayer());
                        _players.Add(new PoolEntry { Key = id, Player = player });
                    }
                }
            }

            // Every call counts, including repeat requests for the same id, so each one needs a
            // matching ReleasePlayer; two requests for "a" give 2, and one release leaves it
            // mapped.
            player.UsageCount += 1;
            return player;
        }

        public void ReleasePlayer(PlayerWrapper<TNativeVideo, TNativePlayer> player)
        {
            player.UsageCount -= 1;
            if (player.UsageCount == 0)
            {
                var poolEntry = _players.FirstOrDefault(c => c.Player == player);
                if (poolEntry != null)
                {
                    _players.Remove(poolEntry);
                    player.SetVideo(default(TNativeVideo));
                    // With 4 spares already held, the next released wrapper is disposed instead of
                    // kept.
                    if (_cleanPlayers.Count < UNUSED_LIMIT)
                        _cleanPlayers.Add(player);
                    else
                        player.Dispose();
                }
            }
        }

        private class PoolEntry
        {
            public string Key { get; set; }

            public PlayerWrapper<TNativeVideo, TNativePlayer> Player { get; set; }
        }
    }
}
