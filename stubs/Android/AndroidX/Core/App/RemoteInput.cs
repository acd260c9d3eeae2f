// Stand-in for the AndroidX bindings (no Android workload here): AndroidX.Core.App.RemoteInput; the text typed into a notification reply comes as a bundle in the intent's extra ExtraResultsData (a test puts it there).
using Android.Content;
using Android.OS;

namespace AndroidX.Core.App;

public sealed class RemoteInput : Java.Lang.Object
{
    public const string ExtraResultsData = "android.remoteinput.resultsData";

    RemoteInput()
    {
    }

    /// <summary>The typed replies by key, or null when the intent carries none.</summary>
    public static Bundle GetResultsFromIntent(Intent intent) => intent?.GetParcelableExtra(ExtraResultsData) as Bundle;
}
