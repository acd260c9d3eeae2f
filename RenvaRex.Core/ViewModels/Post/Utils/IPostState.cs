/*
 * The state of one post within a creation flow, with settable flags for metadata upload and
 * weather, and a reported location.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Post;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.ViewModels.Post.Utils;

public interface IPostState
{
    AddPostTypes PostType { get; }
    PostBase Post { get; }
    bool IsMetadataUploaded { get; set; }
    bool ShouldRequestWeather { get; set; }
    Coordinate ReportedLocation { get; set; }
}
