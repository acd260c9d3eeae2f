/*
 * Inspects a Media asynchronously and returns an IMediaMetadataInspectorResult; it takes no
 * cancellation token.
 */
using System.Threading.Tasks;
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.MediaMetadata;

public interface IMediaMetadataInspectorService
{
    Task<IMediaMetadataInspectorResult> GetMetadata(Media media);
}
