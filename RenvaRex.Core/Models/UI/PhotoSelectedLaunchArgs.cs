using RenvaRex.Core.Models.Feed;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.ViewModels.Home.Feed.Utils;

namespace RenvaRex.Core.Models.UI;

/// <summary>
///   Container for passing launch parameters to the FullScreenImageViewModel
/// </summary>
public class PhotoSelectedLaunchArgs
{
  /// <summary>
  ///   The feed item that the photo being tapped on belongs to.  Content attached to this item is loaded for all photos in the
  ///   viewer.
  /// </summary>
  public FeedItem FeedItem { get; set; }

  /// <summary>
  ///   A FeedPostItem if the call is from one
  /// </summary>
  public FeedPostItem FeedPostItem { get; set; }

  /// <summary>
  ///   The media that belongs to the feed item.  This can be a subset of the media assigned to the FeedItem if some images
  ///   have been deleted (i.e. the DeletedFromServerUTCDateTime is populated)
  /// </summary>
  public Media Media { get; set; }

  /// <summary>
  ///   The index that this controller should display first from the media container above
  /// </summary>
  public int ImageIndex { get; set; }
}
