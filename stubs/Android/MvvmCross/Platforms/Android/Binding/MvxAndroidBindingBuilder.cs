// Stand-in for MvvmCross's Android platform (no Android workload here): MvxAndroidBindingBuilder, which registers the Android view bindings and default binding names.
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding.ResourceHelpers;
using MvvmCross.Platforms.Android.Binding.Target;

namespace MvvmCross.Platforms.Android.Binding;

/// <summary>
/// Adds to the plain builder: the app's IMvxAppResourceTypeFinder (when CreateAppResourceTypeFinder
/// gives one); the bindings "Visibility" (MvxVisibility, ViewStates or bool), "Visible" and
/// "Hidden" on View, "DrawableId" and "DrawableName" on ImageView; and the names a binding
/// without For uses: Text for TextView, Click for Button and ImageButton, Checked for
/// CompoundButton, Progress for SeekBar and ItemsSource for MvxRecyclerView. Other names bind
/// to a view's property (two-way when it has a "Changed" event) or event.
/// </summary>
public class MvxAndroidBindingBuilder : MvxBindingBuilder
{
    public override void DoRegistration(IMvxIoCProvider iocProvider)
    {
        base.DoRegistration(iocProvider);
        var finder = CreateAppResourceTypeFinder();
        if (finder != null)
        {
            iocProvider.RegisterSingleton(finder);
        }
    }

    protected virtual IMvxAppResourceTypeFinder CreateAppResourceTypeFinder()
    {
        return null;
    }

    protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
    {
        base.FillTargetFactories(registry);
        registry.RegisterCustomBindingFactory<View>("Visibility", view => new MvxViewVisibilityTargetBinding(view));
        registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibleTargetBinding(view));
        registry.RegisterCustomBindingFactory<View>("Hidden", view => new MvxViewVisibleTargetBinding(view, true));
        registry.RegisterCustomBindingFactory<ImageView>("DrawableId", imageView => new MvxImageViewDrawableTargetBinding(imageView));
        registry.RegisterCustomBindingFactory<ImageView>("DrawableName", imageView => new MvxImageViewDrawableNameTargetBinding(imageView));
    }

    protected override void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
    {
        base.FillDefaultBindingNames(registry);
        registry.AddOrOverwrite(typeof(TextView), "Text");
        registry.AddOrOverwrite(typeof(Button), "Click");
        registry.AddOrOverwrite(typeof(ImageButton), "Click");
        registry.AddOrOverwrite(typeof(CompoundButton), "Checked");
        registry.AddOrOverwrite(typeof(SeekBar), "Progress");
        registry.AddOrOverwrite(typeof(MvxRecyclerView), "ItemsSource");
    }
}
