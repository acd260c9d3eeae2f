// Stand-in for Mono.Android (no Android workload here): Android.Content.PM.Signature, a signing certificate (the program has none).
namespace Android.Content.PM;

public class Signature : Java.Lang.Object
{
    Signature()
    {
    }

    public string ToCharsString() => string.Empty;
}
