// Stand-in for Mono.Android (no Android workload here): Android.Provider.ContactsContract.Data.
namespace Android.Provider;

public sealed partial class ContactsContract
{
    public sealed class Data : Java.Lang.Object
    {
        public static Android.Net.Uri ContentUri { get; } = Android.Net.Uri.Parse("content://com.android.contacts/data");

        public static class InterfaceConsts
        {
            public const string Data1 = "data1";
            public const string Data2 = "data2";
            public const string Data3 = "data3";
            public const string Data4 = "data4";
            public const string DisplayName = "display_name";
            public const string Mimetype = "mimetype";
        }
    }
}
