/*
 * Handles adding community photos to an entity. Initialize stores the entity id and type that
 * ChangeMediaAsync later uses. ChangeMediaAsync checks that the user is verified, opens the media
 * selector for up to five images, publishes an Add message, and submits the picks to the media
 * outbox with a callback that publishes a Remove message. While the upload is awaited,
 * IsUploadingMedia is true and UploadingMediaItem holds the first pick, and ViewDestroy cancels
 * the upload's token.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using RenvaRex.Core.CustomMvx.ViewModels;
using RenvaRex.Core.Enums;
using RenvaRex.Core.Models.Imaging;
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.MediaUploader;
using RenvaRex.Core.Utilities.Extensions;
using RenvaRex.Core.Utilities.Messages.CommunityFeedback;
using RenvaRex.Core.ViewModels.Medias;
using MvvmCross.Commands;

namespace RenvaRex.Core.ViewModels.Components.CommunityFeedback;

/// <summary>
/// Lets the user add community photos of an entity: ChangeMediaCommand picks up to five photos
/// and uploads them through the media outbox, showing the first one while the upload runs.
/// Other screens of the entity are told about the new photos (and about them going away again
/// when the upload fails).
/// </summary>
public class EntityMediaEditViewModelComponent : BaseViewModelComponent, IEntityMediaEditViewModelComponent
{
    /// <summary>
    /// The title sent with every upload submitted by this component.
    /// </summary>
    private const string UploadTitle = "Community Media";

    private readonly IMediaOutbox _mediaOutbox;
    private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

    private string _entityId;
    private EntityType _entityType;
    private bool _isUploadingMedia;
    private Media _uploadingMediaItem;

    public EntityMediaEditViewModelComponent(ICoreServices coreServices, IMediaOutbox mediaOutbox) : base(coreServices)
    {
        _mediaOutbox = mediaOutbox;
        ChangeMediaCommand = new FAMvxAsyncCommand(ChangeMediaAsync);
    }

    public bool IsUploadingMedia
    {
        get => _isUploadingMedia;
        private set => SetProperty(ref _isUploadingMedia, value);
    }

    public string UploadingMediaText => "Uploading your photos...";

    public Media UploadingMediaItem
    {
        get => _uploadingMediaItem;
        private set => SetProperty(ref _uploadingMediaItem, value);
    }

    public IMvxCommand ChangeMediaCommand { get; }

    public void Initialize(string entityId, EntityType entityType)
    {
        _entityId = entityId;
        _entityType = entityType;
    }

    public void ViewDestroy()
    {
        _cancellationTokenSource.Cancel();
    }

    private Task ChangeMediaAsync()
    {
        return ExecuteProtected(async () =>
        {
            if (!_coreServices.UnverifiedUserService.IsUserVerified())
            {
                await _coreServices.UnverifiedUserService.HandleUnverifiedUser();
                return;
            }

            // Videos are excluded, and at most five images can be picked.
            var picked = await _coreServices.NavigationService.Navigate<MediaSelectorViewModel, MediaPickerOptions, IReadOnlyList<Media>>(
                new MediaPickerOptions
                {
                    AllowImages = true,
                    AllowVideos = false,
                    MaxMedias = 5
                });
            // A closed picker or an empty selection ends here, with no message published and no
            // upload.
            if (picked == null || !picked.Any())
            {
                return;
            }

            try
            {
                // Only the first pick is shown while uploading; three picks show the first of the
                // three.
                UploadingMediaItem = picked.First();
                IsUploadingMedia = true;
                // Add is published before the upload is awaited, so listeners learn of the picks
                // right away.
                _coreServices.Messenger.Publish(new EntityMediaMessage(this, EntityMediaOperation.Add, _entityId, picked));
                // The final argument is the callback handed to the outbox. It publishes Remove for
                // the same picks, undoing the earlier Add.
                await _mediaOutbox.SubmitForUploadAndObserve(
                    picked,
                    _entityType.GetBlobContainer(),
                    UploadTitle,
                    _entityType,
                    _entityId,
                    _cancellationTokenSource.Token,
                    () => _coreServices.Messenger.Publish(new EntityMediaMessage(this, EntityMediaOperation.Remove, _entityId, picked)));
            }
            finally
            {
                // The finally block resets the upload state even when the outbox throws or is
                // cancelled, and the exception still reaches ExecuteProtected.
                IsUploadingMedia = false;
                UploadingMediaItem = null;
            }
        });
    }
}
