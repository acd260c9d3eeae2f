/*
 * Exposes one method that returns the current CultureInfo.
 */
using System.Globalization;

namespace RenvaRex.Core.Services.Localization;

public interface ILocalizationService
{
    CultureInfo GetCurrentCulture();
}
