/*
 * Caps how many player wrappers hold native playback resources at once, and remembers resume
 * positions per video. RequestResource registers a wrapper and, when the cap is reached, first
 * evicts the earliest-added wrapper that is not playing. NoMoreResourcesAvailable stops every
 * registered wrapper and halves the cap. PlayerStartTimeCache keys positions by video id plus
 * start offset.
 */
namespace RenvaRex.Core.Utilities.Imaging
{
    public class PlayerResourceManager<TNativeVideo, TNativePlayer> : IPlayerResourceManager<TNativeVideo, TNativePlayer>
        where TNativeVideo : class, INativeVideo
        where TNativePlayer : INativePlayer<TNativeVideo>
    {
        private const int MAX_PLAYERS_IN_USE = 6;
        private int _maxPlayersInUse;

        private List<PlayerWrapper<TNativeVideo, TNativePlayer>> _players = new List<PlayerWrapper<TNativeVideo, TNativePlayer>>();

        public PlayerResourceManager(int maxPlayerInUse)
        {
            _maxPlayersInUse = maxPlayerInUse;
        }

        public PlayerResourceManager() : this(MAX_PLAYERS_IN_USE)
        {
        }

        private void ReleaseResourceIfNeeded()
        {
            if (_players.Count() < _maxPlayersInUse)
                return;

            // If every registered player is playing, nothing is evicted and the list grows past
            // the cap.
            var playerToRelease = _players.Where(c => !c.IsPlaying).FirstOrDefault();
            if (playerToRelease != null)
                ReleaseResource(playerToRelease);
        }

        private bool AlreadyOwnResource(PlayerWrapper<TNativeVideo, TNativePlayer> player)
        {
            return _players.Contains(player);
        }

        public void RequestResource(PlayerWrapper<TNativeVideo, TNativePlayer> player)
        {
            if (AlreadyOwnResource(player))
                return;

            ReleaseResourceIfNeeded();
            _players.Add(player);
        }

        public void ReleaseResource(PlayerWrapper<TNativeVideo, TNativePlayer> player)
        {
            // The native player is stopped even when the wrapper was not registered.
            player.ReleaseResources();
            _players.Remove(player);
        }

        public void NoMoreResourcesAvailable()
        {
            foreach (var player in _players)
                player.ReleaseResources();

            _players.Clear();
            // Example: 6 becomes 3, then 1, then stays 1; nothing here raises the cap again.
            _maxPlayersInUse = Math.Max(1, _maxPlayersInUse / 2);
        }
    }

    public class PlayerStartTimeCache
    {
        Dictionary<string, TimeSpan> _times = new Dictionary<string, TimeSpan>();

        private string BuildKey(string id, TimeSpan offset)
        {
            // Offsets of zero or less share the plain id; otherwise id "v" with a 1.5s offset
            // gives "v+1500".
            if (offset.TotalMilliseconds <= 0)
                return id;

            return $"{id}+{offset.TotalMilliseconds}";
        }

        public void SaveTime(string id, TimeSpan offset, TimeSpan time)
        {
            var key = BuildKey(id, offset);
            if (_times.ContainsKey(key))
                _times[key] = time;
            else
                _times.Add(key, time);
        }

        public TimeSpan GetTime(string id, TimeSpan offset)
        {
            var key = BuildKey(id, offset);
            var timeSpan = _times.ContainsKey(key) ? _times[key] : TimeSpan.Zero;
            // Stored times are relative to the offset, so the offset is added back; an unknown key
            // yields just the offset.
            return timeSpan + offset;
        }
    }
}
