using System.Globalization;

namespace RenvaRex.Core.Services.Localization;

/// <summary>
/// The culture of the running app, which the platform sets from the device's language and region.
/// </summary>
public class LocalizationService : ILocalizationService
{
    public CultureInfo GetCurrentCulture() => CultureInfo.CurrentCulture;
}
