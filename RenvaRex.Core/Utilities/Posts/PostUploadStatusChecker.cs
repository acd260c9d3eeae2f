/*
 * Reports whether an item is still pending in the media outbox, matched by id only. The type
 * argument is ignored, and a null or empty id returns false.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Services.MediaUploader;

namespace RenvaRex.Core.Utilities.Posts
{
    public class PostUploadStatusChecker : IPostUploadStatusChecker
    {
        IMediaOutbox _mediaOutbox;

        public PostUploadStatusChecker(IMediaOutbox mediaOutbox)
        {
            _mediaOutbox = mediaOutbox;
        }

        public bool IsPending(string id, EntityType type)
        {
            if (string.IsNullOrEmpty(id))
                return false;

            return _mediaOutbox.IsItemPending(id);
        }
    }
}
