/*
 * The outcome of a media validation: whether it passed, can be dismissed, or passes with an
 * upgrade.
 */
namespace RenvaRex.Core.ViewModels.Medias.Helpers;

public interface IMediaValidation
{
    bool IsOk { get; }
    bool IsDismissable { get; }
    bool ProceedOnCancel { get; }
    bool IsOkWithUpgrade { get; }
    MediaValidationMessage Message { get; }
}
