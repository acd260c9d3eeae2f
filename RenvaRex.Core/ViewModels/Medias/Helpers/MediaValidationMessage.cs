namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// The text shown to the user when a media fails validation.
/// </summary>
public class MediaValidationMessage
{
    public string Body { get; set; }
}
