// Stand-in for MvvmCross (not served by NuGet here): the binding helpers on views that own a binding context.
namespace MvvmCross.Binding.BindingContext;

public static class MvxBindingContextOwnerExtensions
{
    public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
        where TTarget : class, IMvxBindingContextOwner
    {
        return new MvxFluentBindingDescriptionSet<TTarget, TSource>(self);
    }

    public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner self, TTarget target)
        where TTarget : class
    {
        return new MvxFluentBindingDescription<TTarget>(self, target);
    }

    public static void DelayBind(this IMvxBindingContextOwner self, Action bindingAction)
    {
        self.BindingContext.DelayBind(bindingAction);
    }

    public static void ClearAllBindings(this IMvxBindingContextOwner self)
    {
        self.BindingContext?.ClearAllBindings();
    }
}
