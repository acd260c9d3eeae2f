// Stand-in for libphonenumber's Android binding (no Android workload here): Google.I18n.PhoneNumbers.PhoneNumberUtil, handing the real work on to the libphonenumber-csharp package.

namespace Google.I18n.PhoneNumbers;

public sealed partial class PhoneNumberUtil : Java.Lang.Object
{
    readonly global::PhoneNumbers.PhoneNumberUtil _util;

    PhoneNumberUtil(global::PhoneNumbers.PhoneNumberUtil util)
    {
        _util = util;
    }

    public static PhoneNumberUtil Instance { get; } = new PhoneNumberUtil(global::PhoneNumbers.PhoneNumberUtil.GetInstance());

    public Phonenumber.PhoneNumber Parse(string numberToParse, string defaultRegion)
        => new Phonenumber.PhoneNumber(_util.Parse(numberToParse, defaultRegion));

    public string Format(Phonenumber.PhoneNumber number, PhoneNumberFormat numberFormat)
        => _util.Format(number.Number, (global::PhoneNumbers.PhoneNumberFormat)numberFormat);

    public bool IsValidNumber(Phonenumber.PhoneNumber number) => _util.IsValidNumber(number.Number);
}
