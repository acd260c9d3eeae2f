// Stand-in for MvvmCross's Android platform (no Android workload here): MvxDialogFragmentPresentationAttribute, "show this view as a dialog fragment".
namespace MvvmCross.Platforms.Android.Presenters.Attributes;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
{
    public MvxDialogFragmentPresentationAttribute()
    {
    }

    public MvxDialogFragmentPresentationAttribute(Type activityHostViewModelType = null, bool cancelable = true)
        : base(activityHostViewModelType)
    {
        Cancelable = cancelable;
    }

    public bool Cancelable { get; set; } = true;
}
