using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Droid.Services.MediaUploader
{
    /// <summary>
    /// The photos and videos other apps shared into this one, waiting to be picked up by the
    /// media picker. No screen of this version receives shared media, so there are none.
    /// </summary>
    public static class SharedMediaManager
    {
        public static Task<List<Media>> ConsumeSharedMedias(CancellationToken cancellationToken)
        {
            return Task.FromResult(new List<Media>());
        }
    }
}
