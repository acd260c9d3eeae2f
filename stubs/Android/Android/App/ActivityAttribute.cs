// Stand-in for Mono.Android (no Android workload here): Android.App.ActivityAttribute, an activity's manifest entry.
using Android.Content.PM;
using Android.Views;

namespace Android.App;

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActivityAttribute : Attribute
{
    public string Label { get; set; }

    public string Theme { get; set; }

    public bool MainLauncher { get; set; }

    public bool NoHistory { get; set; }

    public ScreenOrientation ScreenOrientation { get; set; }

    public SoftInput WindowSoftInputMode { get; set; }
}
