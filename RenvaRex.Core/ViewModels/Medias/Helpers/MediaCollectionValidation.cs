/*
 * Result of checking a media set; only the Ok result counts as passing, and the other flags and
 * the message are set by whoever builds it.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// Outcome of checking a whole media set.
/// </summary>
public class MediaCollectionValidation : IMediaValidation
{
    public MediaCollectionValidationResult Result { get; set; }

    public bool IsOk => Result == MediaCollectionValidationResult.Ok;

    public bool IsDismissable { get; set; }

    public bool ProceedOnCancel { get; set; }

    public bool IsOkWithUpgrade { get; set; }

    public MediaValidationMessage Message { get; set; }
}
