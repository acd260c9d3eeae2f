// Stand-in for Mono.Android (no Android workload here): Android.Provider.ContactsContract.CommonDataKinds.
namespace Android.Provider;

public sealed partial class ContactsContract
{
    public sealed class CommonDataKinds : Java.Lang.Object
    {
        public sealed class Email : Java.Lang.Object
        {
            public const string ContentItemType = "vnd.android.cursor.item/email_v2";
        }

        public sealed class Organization : Java.Lang.Object
        {
            public const string ContentItemType = "vnd.android.cursor.item/organization";
        }

        public sealed class Phone : Java.Lang.Object
        {
            public const string ContentItemType = "vnd.android.cursor.item/phone_v2";
            public const string Number = "data1";

            public static class InterfaceConsts
            {
                public const string NormalizedNumber = "data4";
            }
        }

        public sealed class StructuredName : Java.Lang.Object
        {
            public const string ContentItemType = "vnd.android.cursor.item/name";
            public const string FamilyName = "data3";
            public const string GivenName = "data2";
        }
    }
}
