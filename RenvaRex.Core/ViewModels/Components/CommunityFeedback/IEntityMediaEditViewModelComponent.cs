/*
 * Media changing for an entity, exposing an upload flag, an upload text and the uploading item for
 * binding. Initialize takes the entity id and type.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

public interface IEntityMediaEditViewModelComponent
{
    bool IsUploadingMedia { get; }
    string UploadingMediaText { get; }
    Media UploadingMediaItem { get; }
    IMvxCommand ChangeMediaCommand { get; }

    void Initialize(string entityId, EntityType entityType);
    void ViewDestroy();
}
