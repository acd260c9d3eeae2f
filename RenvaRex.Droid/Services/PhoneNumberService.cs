/*
 * Wraps libphonenumber to format numbers as E.164, check validity and split a number into country,
 * call code and national digits. Every method catches any exception and returns null or false
 * instead. The one-argument Parse uses the device's country code as the region.
 */
using System.Linq;
using RenvaRex.Core.Models.Profile;
using RenvaRex.Core.Services;
using Google.I18n.PhoneNumbers;

namespace RenvaRex.Droid.Services
{
	public class PhoneNumberService : IPhoneNumberService
	{
		private readonly IDeviceInfoPlugin _deviceInfoPlugin;

		public PhoneNumberService(IDeviceInfoPlugin deviceInfoPlugin)
		{
			_deviceInfoPlugin = deviceInfoPlugin;
		}

		public string AsE164(string countryAbbreviation, string number)
		{
			try
			{
				var phoneNumberUtil = PhoneNumberUtil.Instance;
				// The region is only used for numbers written without a leading "+". An
				// international number keeps its own country.
				var phoneNumber = phoneNumberUtil.Parse(number, countryAbbreviation);

				return phoneNumberUtil.Format(phoneNumber, PhoneNumberUtil.PhoneNumberFormat.E164);
			}
			catch
			{
				return null;
			}
		}

		public bool IsValid(string countryAbbreviation, string number)
		{
			try
			{
				var phoneNumberUtil = PhoneNumberUtil.Instance;
				var phoneNumber = phoneNumberUtil.Parse(number, countryAbbreviation);

				return phoneNumberUtil.IsValidNumber(phoneNumber);
			}
			catch
			{
				return false;
			}
		}

		public (string? countryAbbreviation, string callCode, string number)? Parse(string? fullphoneNumber)
		{
			return Parse(_deviceInfoPlugin.CountryCode, fullphoneNumber);
		}

		public (string? countryAbbreviation, string callCode, string number)? Parse(string? countryAbbreviation, string? fullphoneNumber)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(fullphoneNumber))
					return null;


				// Parse throws on unparseable text, and the catch below turns that into null.
				var phoneNumber = PhoneNumberUtil.Instance.Parse(fullphoneNumber, countryAbbreviation);
				if (phoneNumber is null)
					return null;

				// For example, country code 1 becomes "+1".
				var callCode = $"+{phoneNumber.CountryCode}";

				// The abbreviation is the first entry in CountryCodeList with that call code, or
				// null if none matches. Where several countries share a code, it may differ from
				// the region passed in. The national number is a long, so it is returned as plain
				// digits.
				return ( CountryCodeList.AllCountries.Where(c => c.CallCode == callCode).FirstOrDefault()?.Id, callCode, phoneNumber.NationalNumber.ToString());
			}
			catch
			{
				return null;
			}
		}
	}
}
