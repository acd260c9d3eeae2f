using System.Globalization;

namespace RenvaRex.Core.Services.Localization;

/// <summary>
/// The culture the platform reports for the device, as a .NET culture. A name .NET does not know
/// is logged and the culture the app runs with is used instead.
/// </summary>
public abstract class BaseLocalizationService : ILocalizationService
{
    protected readonly ILog _logger;

    protected BaseLocalizationService(ILog logger, IPreferences preferences)
    {
        _logger = logger;
    }

    /// <summary>
    /// The device culture name in .NET form, for example en-US.
    /// </summary>
    protected abstract string GetCurrentNativeCulture();

    public CultureInfo GetCurrentCulture()
    {
        var name = GetCurrentNativeCulture();
        try
        {
            return string.IsNullOrWhiteSpace(name) ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(name);
        }
        catch (CultureNotFoundException e)
        {
            _logger?.Exception(e, new Dictionary<string, string> { { "culture", name } });
            return CultureInfo.CurrentCulture;
        }
    }
}
