using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// Changes one photo of a model (its cover or profile photo): ChangePhotoCommand picks an image,
/// cropped to the subclass's aspect ratio, and shows it at once; submitting hands the picked image
/// to the media outbox for upload to the blob container and stores it on the model.
/// </summary>
public abstract class PhotoEditViewModelComponent<T> : BaseViewModelComponent, IPhotoEditViewModelComponent<T> where T : IId
{
    private readonly IMediaOutbox _mediaOutbox;

    protected T _model;
    private EntityType _entityType;
    private BlobContainers _blobContainer;
    private bool _hasPhotoChanged;

    protected PhotoEditViewModelComponent(ICoreServices coreServices, IMediaOutbox mediaOutbox) : base(coreServices)
    {
        _mediaOutbox = mediaOutbox;
        ChangePhotoCommand = new FAMvxAsyncCommand(ChangePhotoAsync);
    }

    public bool HasPhotoChanged
    {
        get => _hasPhotoChanged;
        private set => SetProperty(ref _hasPhotoChanged, value);
    }

    public IMvxAsyncCommand ChangePhotoCommand { get; }

    /// <summary>
    /// The photo shown (the model's, or the one just picked).
    /// </summary>
    protected abstract Media Photo { get; set; }

    protected abstract AspectRatio AspectRatio { get; }

    /// <summary>
    /// Writes the photo to the model.
    /// </summary>
    protected abstract void ApplyToModel(Media photo);

    /// <summary>
    /// Reads the model's photo.
    /// </summary>
    protected abstract Media ReadFromModel();

    public void Initialize(T model, EntityType entityType, BlobContainers blobContainer)
    {
        _model = model;
        _entityType = entityType;
        _blobContainer = blobContainer;
        HasPhotoChanged = false;
        Photo = model == null ? null : ReadFromModel();
    }

    public async Task SubmitImageToUploadAsync(string title)
    {
        var photo = Photo;
        if (photo == null || _model == null)
        {
            return;
        }

        await _mediaOutbox.SubmitForUpload(new List<Media> { photo }, _blobContainer, title, _entityType, _model.Id);
        ApplyToModel(photo);
        HasPhotoChanged = false;
    }

    public Task SubmitImageToUploadIfChangedAsync(string title) =>
        HasPhotoChanged ? SubmitImageToUploadAsync(title) : Task.CompletedTask;

    private Task ChangePhotoAsync()
    {
        return ExecuteProtected(async () =>
        {
            var result = await _coreServices.NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(
                new MediaPickerOptions
                {
                    AllowImages = true,
                    AllowVideos = false,
                    MaxMedias = 1,
                    ForceEditAfterSelection = true,
                    AspectRatio = AspectRatio
                });

            var picked = result?.FirstOrDefault();
            if (picked != null)
            {
                Photo = picked;
                HasPhotoChanged = true;
            }
        });
    }
}
