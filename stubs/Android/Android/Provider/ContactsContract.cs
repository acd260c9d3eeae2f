// Stand-in for Mono.Android (no Android workload here): Android.Provider.ContactsContract; there is no contacts provider here (queries find nothing).
namespace Android.Provider;

public sealed partial class ContactsContract : Java.Lang.Object
{
}
