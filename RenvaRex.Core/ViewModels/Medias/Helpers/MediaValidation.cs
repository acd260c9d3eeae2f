/*
 * Result of checking one media; only MediaOk counts as passing, and the other flags and the
 * message are set by whoever builds it.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// Outcome of checking one media.
/// </summary>
public class MediaValidation : IMediaValidation
{
    public MediaValidationResult Result { get; set; }

    public bool IsOk => Result == MediaValidationResult.MediaOk;

    public bool IsDismissable { get; set; }

    public bool ProceedOnCancel { get; set; }

    public bool IsOkWithUpgrade { get; set; }

    public MediaValidationMessage Message { get; set; }
}
