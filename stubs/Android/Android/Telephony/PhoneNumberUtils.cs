// Stand-in for Mono.Android (no Android workload here): Android.Telephony.PhoneNumberUtils, formatting through libphonenumber.
using PhoneNumbers;

namespace Android.Telephony;

public class PhoneNumberUtils : Java.Lang.Object
{
    /// <summary>The number in E.164 form, or null when it is not a valid number for the country.</summary>
    public static string FormatNumberToE164(string phoneNumber, string defaultCountryIso)
    {
        try
        {
            var util = PhoneNumberUtil.GetInstance();
            var parsed = util.Parse(phoneNumber, defaultCountryIso?.ToUpperInvariant());
            return util.IsValidNumber(parsed) ? util.Format(parsed, PhoneNumberFormat.E164) : null;
        }
        catch (NumberParseException)
        {
            return null;
        }
    }
}
