/*
 * Implements IMediaFilterHelper. ShouldIncludeMedia returns true for every media item, so any
 * caller that filters with it keeps all items.
 */
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaMetadata;
namespace RenvaRex.Core.Utilities.Imaging
{
    public class MediaFilterHelper : IMediaFilterHelper
    {
        private readonly IPreferences _preferences;
        private readonly IMediaMetadataInspectorService _mediaMetadataInspectorService;

        /// <summary>
        /// Both dependencies are received through the constructor and kept in readonly fields.
        /// </summary>
        public MediaFilterHelper(IPreferences preferences, IMediaMetadataInspectorService mediaMetadataInspectorService)
        {
            _preferences = preferences;
            _mediaMetadataInspectorService = mediaMetadataInspectorService;
        }

        public async Task<bool> ShouldIncludeMedia(Media media)
        {
            return true;
        }
    }
}
