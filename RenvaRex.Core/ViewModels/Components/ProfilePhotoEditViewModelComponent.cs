/*
 * Supplies the square profile-photo case of the photo edit base: ProfilePhoto backs the base's
 * Photo, so Initialize and each pick raise change notifications on ProfilePhoto, while reads and
 * writes go to the model's ProfilePhoto.
 */
using RenvaRex.Core.Models;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.ViewModels.Medias;

namespace RenvaRex.Core.ViewModels.Components;

/// <summary>
/// Changes the profile photo (square) of a model.
/// </summary>
public class ProfilePhotoEditViewModelComponent : PhotoEditViewModelComponent<IProfilePhoto>, IProfilePhotoEditViewModelComponent
{
    private Media _profilePhoto;

    public ProfilePhotoEditViewModelComponent(ICoreServices coreServices, IMediaOutbox mediaOutbox) : base(coreServices, mediaOutbox)
    {
    }

    public Media ProfilePhoto
    {
        get => _profilePhoto;
        set => SetProperty(ref _profilePhoto, value);
    }

    protected override Media Photo
    {
        get => ProfilePhoto;
        set => ProfilePhoto = value;
    }

    /// <summary>
    /// The base passes this 1:1 ratio to the media picker as its crop.
    /// </summary>
    protected override AspectRatio AspectRatio => new AspectRatio { X = 1, Y = 1 };

    protected override void ApplyToModel(Media photo) => _model.ProfilePhoto = photo;

    protected override Media ReadFromModel() => _model.ProfilePhoto;
}
