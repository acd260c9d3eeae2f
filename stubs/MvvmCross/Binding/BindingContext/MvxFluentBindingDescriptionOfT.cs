// Stand-in for MvvmCross (not served by NuGet here): a fluent binding description with an untyped source.
using System.Linq.Expressions;

namespace MvvmCross.Binding.BindingContext;

public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription<TTarget, MvxFluentBindingDescription<TTarget>>
    where TTarget : class
{
    public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
        : base(bindingContextOwner, target)
    {
    }

    /// <summary>
    /// (T x) => x binds to the whole data context.
    /// </summary>
    public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty) => ToPath(sourceProperty);
}
