/*
 * Gives the shared localization service the device culture, turning Java locale text such as en_US
 * into en-US.
 */
using RenvaRex.Core.Services;
using RenvaRex.Core.Services.Localization;

namespace RenvaRex.Droid.Services
{
    public class LocalizationService : BaseLocalizationService
	{
		public LocalizationService(ILog logger, IPreferences preferences) : base(logger, preferences)
		{
		}

		protected override string GetCurrentNativeCulture() => Java.Util.Locale.Default.ToString().Replace("_", "-");
	}
}
