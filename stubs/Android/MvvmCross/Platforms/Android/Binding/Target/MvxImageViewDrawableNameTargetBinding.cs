// Stand-in for MvvmCross's Android platform (no Android workload here): MvxImageViewDrawableNameTargetBinding ("DrawableName"), which shows a drawable named by a string.
using System.Reflection;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.ResourceHelpers;

namespace MvvmCross.Platforms.Android.Binding.Target;

/// <summary>
/// The name is looked up as a field or property of the nested Drawable class of the app's
/// Resource class (IMvxAppResourceTypeFinder); an unknown name leaves the image unchanged.
/// </summary>
public class MvxImageViewDrawableNameTargetBinding : MvxImageViewDrawableTargetBinding
{
    public MvxImageViewDrawableNameTargetBinding(ImageView imageView)
        : base(imageView)
    {
    }

    public override Type TargetType => typeof(string);

    protected override void SetValueImpl(object target, object value)
    {
        if (value is not string name || string.IsNullOrEmpty(name))
        {
            return;
        }

        var id = FindDrawableId(name);
        if (id != 0)
        {
            base.SetValueImpl(target, id);
        }
    }

    private static int FindDrawableId(string name)
    {
        IMvxAppResourceTypeFinder finder = null;
        if (Mvx.IoCProvider?.TryResolve(out finder) != true)
        {
            return 0;
        }

        const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
        for (var type = finder.Find(); type != null; type = type.BaseType)
        {
            var drawable = type.GetNestedType("Drawable");
            var member = drawable?.GetField(name, flags)?.GetValue(null) ?? drawable?.GetProperty(name, flags)?.GetValue(null);
            if (member is int id)
            {
                return id;
            }
        }

        return 0;
    }
}
