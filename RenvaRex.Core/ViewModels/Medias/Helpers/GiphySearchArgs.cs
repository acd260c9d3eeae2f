/*
 * Search arguments that add a Giphy feed; equality needs base equality plus the same Feed, while
 * the hash stays the base one.
 */
using RenvaRex.Core.ViewModels.Components;

namespace RenvaRex.Core.ViewModels.Medias.Helpers
{
    public class GiphySearchArgs : SearchArgs
    {
        public GiphyFeed Feed { get; set; }

        public override bool Equals(object obj)
        {
            if (base.Equals(obj))
            {
                return (obj as GiphySearchArgs)?.Feed == this.Feed;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
