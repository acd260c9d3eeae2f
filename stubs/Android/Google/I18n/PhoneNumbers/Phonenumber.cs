// Stand-in for libphonenumber's Android binding (no Android workload here): Google.I18n.PhoneNumbers.Phonenumber, the holder of the PhoneNumber class.

namespace Google.I18n.PhoneNumbers;

public sealed partial class Phonenumber : Java.Lang.Object
{
    Phonenumber()
    {
    }
}
