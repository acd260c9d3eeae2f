/*
 * A carousel over an entity's media with a current Index that the view can set and a full-screen
 * command that takes an int. Initialize takes the entity and the action to run for viewing more
 * media.
 */
using System.Collections.Generic;
using RenvaRex.Core.Models.CommunityFeedback;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public interface IEntityMediaCarouselViewModelComponent
{
    IList<Media> Media { get; }
    bool HasMoreMedia { get; }
    string MediaGalleryActionText { get; }
    int Index { get; set; }

    IMvxAsyncCommand MediaGalleryActionCommand { get; }
    IMvxAsyncCommand<int> ShowFullScreenImageCommand { get; }
    void Initialize(ICommunityMediaEntity entity, Action viewMoreMediaAction);
    void ViewDestroy();
}
