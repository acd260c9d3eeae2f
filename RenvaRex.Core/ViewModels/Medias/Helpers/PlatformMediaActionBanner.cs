namespace RenvaRex.Core.ViewModels.Medias.Helpers;

/// <summary>
/// The banner the platform builder may show above the media picker (e.g. about library access).
/// </summary>
public class PlatformMediaActionBanner
{
}
