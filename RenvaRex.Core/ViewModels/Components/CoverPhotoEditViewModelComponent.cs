/*
 * Specialises the generic photo editor for models with a cover photo. The overridden Photo reads
 * and writes the bindable CoverPhoto, so setting it notifies the view. The other overrides fix the
 * aspect ratio at 16 by 9 and copy the photo to and from the model's CoverPhoto.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// Changes the cover photo (16:9) of a model.
/// </summary>
public class CoverPhotoEditViewModelComponent : PhotoEditViewModelComponent<ICoverPhoto>, ICoverPhotoEditViewModelComponent
{
    private Media _coverPhoto;

    public CoverPhotoEditViewModelComponent(ICoreServices coreServices, IMediaOutbox mediaOutbox) : base(coreServices, mediaOutbox)
    {
    }

    public Media CoverPhoto
    {
        get => _coverPhoto;
        set => SetProperty(ref _coverPhoto, value);
    }

    protected override Media Photo
    {
        get => CoverPhoto;
        set => CoverPhoto = value;
    }

    protected override AspectRatio AspectRatio => new AspectRatio { X = 16, Y = 9 };

    protected override void ApplyToModel(Media photo) => _model.CoverPhoto = photo;

    protected override Media ReadFromModel() => _model.CoverPhoto;
}
