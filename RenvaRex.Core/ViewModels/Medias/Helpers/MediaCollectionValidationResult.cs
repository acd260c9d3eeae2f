/*
 * The result of validating a media collection; Ok is the first member, so it is the default.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public enum MediaCollectionValidationResult
{
    Ok,
    InvalidMediaPre,
    OptionalMinMedias,
    Other
}
