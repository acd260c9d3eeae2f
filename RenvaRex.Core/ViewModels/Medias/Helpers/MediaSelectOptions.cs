using RenvaRex.Core.Models.Imaging;

namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// What the media picker lets the user choose: the kinds and length allowed (from the validation
/// options), how many, and the crop applied after choosing.
/// </summary>
public class MediaSelectOptions : MediaValidationOptions
{
    public int MaxMedias { get; set; }

    /// <summary>
    /// Opens the editor (crop) on each chosen media before returning it.
    /// </summary>
    public bool ForceEditAfterSelection { get; set; }

    public AspectRatio AspectRatio { get; set; }
}
