/*
 * Shows or hides an upload indicator that holds a media item and a nullable progress value.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IUploadProgressIndicator
{
    void Show();

    void Hide();

    Media? Photo { get; set; }

    float? Progress { get; set; }
}
