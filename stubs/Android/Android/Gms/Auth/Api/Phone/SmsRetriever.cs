// Stand-in for Google Play services Auth (no Android workload here): Android.Gms.Auth.Api.Phone.SmsRetriever, the names of its broadcast; no SMS is ever retrieved here.

namespace Android.Gms.Auth.Api.Phone;

public sealed class SmsRetriever : Java.Lang.Object
{
    public const string SmsRetrievedAction = "com.google.android.gms.auth.api.phone.SMS_RETRIEVED";
    public const string ExtraStatus = "com.google.android.gms.auth.api.phone.EXTRA_STATUS";
    public const string ExtraSmsMessage = "com.google.android.gms.auth.api.phone.EXTRA_SMS_MESSAGE";
}
