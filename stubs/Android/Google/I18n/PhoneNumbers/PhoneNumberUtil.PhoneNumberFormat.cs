// Stand-in for libphonenumber's Android binding (no Android workload here): Google.I18n.PhoneNumbers.PhoneNumberUtil.PhoneNumberFormat, valued as libphonenumber-csharp's PhoneNumberFormat.

namespace Google.I18n.PhoneNumbers;

public sealed partial class PhoneNumberUtil
{
    public enum PhoneNumberFormat
    {
        E164 = global::PhoneNumbers.PhoneNumberFormat.E164,
    }
}
