/*
 * The result of validating one media; MediaOk is the first member, so it is the default value.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public enum MediaValidationResult
{
    MediaOk,
    AspectRatio,
    VideoLongDuration,
    Other
}
