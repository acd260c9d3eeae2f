// Stand-in for Mono.Android (no Android workload here): Android.Content.ActivityNotFoundException.
namespace Android.Content;

public class ActivityNotFoundException : Java.Lang.RuntimeException
{
    public ActivityNotFoundException()
    {
    }

    public ActivityNotFoundException(string message)
        : base(message)
    {
    }
}
