/*
 * View side of an upload indicator: show and hide, a nullable progress value, a media item and a
 * keep-screen-on flag.
 */
using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.Services.MediaUploader;

public interface IUploadProgressIndicatorView
{
    void Show();

    void Hide();

    float? Progress { get; set; }

    Media? Photo { get; set; } // used for thumnail
    bool KeepScreenOn { get; set; }
}
