/*
 * A post media section that takes a media list, possibly for measuring only, and can be reset for
 * reuse, hidden, or autoplayed.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Droid.Controls.Post
{
    public interface IPostImageSection
    {
        void SetMedia(IList<Media> media, bool mesaureOnly);

        void PrepareForReuse();

        bool Hidden { get; set; }

        void AutoPlay();
    }
}
