// Stand-in for MvvmCross's Android platform (no Android workload here): MvxActivityPresentationAttribute, "show this view as an activity".
using Android.OS;
using MvvmCross.Presenters.Attributes;

namespace MvvmCross.Platforms.Android.Presenters.Attributes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
{
    /// <summary>
    /// Put into the intent's extras.
    /// </summary>
    public Bundle Extras { get; set; }
}
