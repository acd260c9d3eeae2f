// Stand-in for MvvmCross's Android platform (no Android workload here): the "Visibility" binding of a View, which takes MvxVisibility, ViewStates or bool.
using Android.Views;
using MvvmCross.UI;

namespace MvvmCross.Platforms.Android.Binding.Target;

/// <summary>
/// MvxVisibility.Visible and true show the view, MvxVisibility.Hidden makes it Invisible, and
/// MvxVisibility.Collapsed, false and null make it Gone.
/// </summary>
public class MvxViewVisibilityTargetBinding : MvxAndroidTargetBinding
{
    public MvxViewVisibilityTargetBinding(View view)
        : base(view)
    {
    }

    public override Type TargetType => typeof(object);

    protected override void SetValueImpl(object target, object value)
    {
        ((View)target).Visibility = value switch
        {
            ViewStates states => states,
            MvxVisibility.Visible => ViewStates.Visible,
            MvxVisibility.Hidden => ViewStates.Invisible,
            bool visible => visible ? ViewStates.Visible : ViewStates.Gone,
            _ => ViewStates.Gone
        };
    }
}
