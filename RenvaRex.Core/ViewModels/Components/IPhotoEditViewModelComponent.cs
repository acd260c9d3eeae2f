/*
 * Photo changing for a model with an id, initialized with the model, its entity type and a blob
 * container. Both upload methods take a title, and HasPhotoChanged reports whether the photo
 * changed.
 */
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services.MediaUploader;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

public interface IPhotoEditViewModelComponent<T> where T : IId
{
    bool HasPhotoChanged { get; }

    IMvxAsyncCommand ChangePhotoCommand { get; }

    void Initialize(T model, EntityType entityType, BlobContainers blobContainer);

    Task SubmitImageToUploadAsync(string title);
    Task SubmitImageToUploadIfChangedAsync(string title);
}
