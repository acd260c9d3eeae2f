// Stand-in for libphonenumber's Android binding (no Android workload here): Google.I18n.PhoneNumbers.Phonenumber.PhoneNumber, a parsed number wrapping libphonenumber-csharp's.

namespace Google.I18n.PhoneNumbers;

public sealed partial class Phonenumber
{
    public sealed class PhoneNumber : Java.Lang.Object
    {
        internal PhoneNumber(global::PhoneNumbers.PhoneNumber number)
        {
            Number = number;
        }

        internal global::PhoneNumbers.PhoneNumber Number { get; }

        public int CountryCode => Number.CountryCode;

        public long NationalNumber => (long)Number.NationalNumber;
    }
}
