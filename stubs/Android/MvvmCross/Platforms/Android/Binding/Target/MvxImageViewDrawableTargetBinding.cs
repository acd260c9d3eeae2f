// Stand-in for MvvmCross's Android platform (no Android workload here): MvxImageViewDrawableTargetBinding ("DrawableId"), which shows a drawable resource id in an ImageView.
using Android.Widget;

namespace MvvmCross.Platforms.Android.Binding.Target;

/// <summary>
/// Zero clears the image; anything but an int is ignored.
/// </summary>
public class MvxImageViewDrawableTargetBinding : MvxAndroidTargetBinding
{
    public MvxImageViewDrawableTargetBinding(ImageView imageView)
        : base(imageView)
    {
    }

    protected ImageView ImageView => (ImageView)Target;

    public override Type TargetType => typeof(int);

    protected override void SetValueImpl(object target, object value)
    {
        var imageView = (ImageView)target;
        if (value is not int id)
        {
            return;
        }

        if (id == 0)
        {
            imageView.SetImageDrawable(null);
        }
        else
        {
            SetImage(imageView, id);
        }
    }

    protected virtual void SetImage(ImageView imageView, int id)
    {
        imageView.SetImageResource(id);
    }
}
