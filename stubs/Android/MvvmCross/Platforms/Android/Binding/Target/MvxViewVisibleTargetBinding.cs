// Stand-in for MvvmCross's Android platform (no Android workload here): the "Visible" (and, inverted, "Hidden") bool binding of a View.
using Android.Views;

namespace MvvmCross.Platforms.Android.Binding.Target;

/// <summary>
/// Shows the view for true and makes it Gone for false; with inverted the other way round.
/// </summary>
public class MvxViewVisibleTargetBinding : MvxAndroidTargetBinding
{
    private readonly bool _inverted;

    public MvxViewVisibleTargetBinding(View view, bool inverted = false)
        : base(view)
    {
        _inverted = inverted;
    }

    public override Type TargetType => typeof(bool);

    protected override void SetValueImpl(object target, object value)
    {
        var visible = value is true;
        ((View)target).Visibility = visible != _inverted ? ViewStates.Visible : ViewStates.Gone;
    }
}
